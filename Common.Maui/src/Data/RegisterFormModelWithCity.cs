/*
 * Registration form model like the one without a city, with a required City field added.
 * Attributes drive the Syncfusion data form: labels, two-column spans, password masking and
 * per-field messages. IDataErrorInfo adds only the check that RetypePassword matches Password.
 */
using Syncfusion.Maui.DataForm;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Common.Maui.Data
{
    public class RegisterFormModelWithCity : IDataErrorInfo
    {
        /// <summary>
        /// A null user name passes because there is no Required and StringLength accepts null. A
        /// given name must be 6 to 15 characters long.
        /// </summary>
        [DataFormDisplayOptions(ColumnSpan = 2, ValidMessage = "Benutzername ist ok.")]
        [StringLength(15, MinimumLength = 6, ErrorMessage = "Benutzername muss mindestens 6 bis maximal 15 Zeichen lang sein.")]
        [Display(Prompt = "Benutzername", Name = "Benutzername")]
        public string UserName { get; set; }

        [DataFormDisplayOptions(ValidMessage = "Vorname ist ok.")]
        [Required(AllowEmptyStrings = false, ErrorMessage = "Vorname darf nicht leer sein.")]
        [StringLength(15, ErrorMessage = "Vorname darf maximal 15 Zeichen lang sein.")]
        [Display(Prompt = "Vorname", Name = "Vorname")]
        public string FirstName { get; set; }

        [DataFormDisplayOptions(ValidMessage = "Name ist ok.")]
        [Required(AllowEmptyStrings = false, ErrorMessage = "Name darf nicht leer sein.")]
        [StringLength(15, ErrorMessage = "Name darf maximal 15 Zeichen lang sein.")]
        [Display(Prompt = "Name", Name = "Name")]
        public string LastName { get; set; }

        /// <summary>
        /// City must be non-empty and at most 15 characters, and it spans both columns. A
        /// 16-character name fails with the length message.
        /// </summary>
        [DataFormDisplayOptions(ColumnSpan = 2, ValidMessage = "Ort ist ok.")]
        [Required(AllowEmptyStrings = false, ErrorMessage = "Ort darf nicht leer sein.")]
        [StringLength(15, ErrorMessage = "Ort darf maximal 15 Zeichen lang sein.")]
        [Display(Prompt = "Ort", Name = "Ort")]
        public string City { get; set; }

        [DataFormDisplayOptions(ColumnSpan = 2, ValidMessage = "E-Mail ist ok.")]
        [Display(Prompt = "E-Mail", Name = "E-Mail")]
        [EmailAddress(ErrorMessage = "Bitte korrekte E-Mail angeben.")]
        [DataType(DataType.EmailAddress)]
        public string Email { get; set; }

        /// <summary>
        /// The pattern demands 8 or more characters, an uppercase and a lowercase letter, a digit
        /// or non-word character, and no leading period. Sommer2024 passes; SOMMER2024 fails with
        /// no lowercase letter.
        /// </summary>
        [DataFormDisplayOptions(ValidMessage = "Passwort ist ok.")]
        [Required(ErrorMessage = "Passwort darf nicht leer sein.")]
        [RegularExpression("(?=^.{8,}$)((?=.*\\d)|(?=.*\\W+))(?![.\\n])(?=.*[A-Z])(?=.*[a-z]).*$", ErrorMessage = "Das Passwort muss mindestens 8 Zeichen lang sein und Gross- und Kleinbuchstaben sowie Sonderzeichen enthalten.")]
        [Display(Prompt = "Passwort", Name = "Passwort")]
        [DataType(DataType.Password)]
        public string Password { get; set; }

        [DataFormDisplayOptions(ValidMessage = "Das Passwort ist korrekt.")]
        [Required(ErrorMessage = "Passwort darf nicht leer sein.")]
        [Display(Prompt = "Passwort bestätigen", Name = "Password bestätigen")]
        [DataType(DataType.Password)]
        public string RetypePassword { get; set; }

        /// <summary>
        /// Not shown in the form and always empty, so IDataErrorInfo never reports an error for the
        /// whole object.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public string Error
        {
            get { return string.Empty; }
        }

        [Display(AutoGenerateField = false)]
        public string this[string name]
        {
            get
            {
                string result = string.Empty;

                // Only RetypePassword is checked. Abcdefg1 against Abcdefg2 gives the message,
                // while an empty or null retype gives empty text so Required reports it instead.
                // Identical values, including two nulls, give no error.
                if (name == "RetypePassword" && (Password != RetypePassword))
                {
                    result = string.IsNullOrEmpty(RetypePassword) ? string.Empty : "Das Passwort ist nicht korrekt.";
                }

                return result;
            }
        }
    }
}
