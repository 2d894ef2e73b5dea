/*
 * Holds the values of a sign-up form as plain settable strings. Each Display attribute gives a
 * field its label (Name) and its placeholder text (Prompt), and DataType marks the password and
 * multi-line fields. The class has no validation attributes, so it sets no required or format
 * rules.
 */
using System.ComponentModel.DataAnnotations;

namespace Common.Maui.Data
{
    public class SignUpFormModel
    {
        [Display(Prompt = "Enter your first name", Name = "First name")]
        public string FirstName { get; set; }

        [Display(Prompt = "Enter your last name", Name = "Last name")]
        public string LastName { get; set; }

        [Display(Prompt = "Enter your email", Name = "Email")]
        public string Email { get; set; }

        [Display(Prompt = "Enter your mobile number", Name = "Mobile number")]
        public string MobileNumber { get; set; }

        /// <summary>
        /// DataType.Password is only a display hint, and the value is still held as an ordinary
        /// string.
        /// </summary>
        [Display(Prompt = "Enter your password", Name = "Password")]
        [DataType(DataType.Password)]
        public string Password { get; set; }

        /// <summary>
        /// No attribute here links this value to Password.
        /// </summary>
        [Display(Prompt = "Confirm password", Name = "Re-enter Password")]
        [DataType(DataType.Password)]
        public string RetypePassword { get; set; }

        /// <summary>
        /// MultilineText asks for a multi-line editor instead of a single-line entry.
        /// </summary>
        [DataType(DataType.MultilineText)]
        [Display(Prompt = "Enter your address", Name = "Address")]
        public string Address { get; set; }

        [Display(Prompt = "Enter your city", Name = "City")]
        public string City { get; set; }

        [Display(Prompt = "Enter your state", Name = "State")]
        public string State { get; set; }

        [Display(Prompt = "Enter your country", Name = "Country")]
        public string Country { get; set; }

        [Display(Prompt = "Enter zip code", Name = "Zip code")]
        public string ZipCode { get; set; }
    }
}
