/*
 * Profile edit form model for the Syncfusion data form. First and last name are required, may not
 * be empty and take at most 15 characters each. Email is optional, since EmailAddress accepts
 * null, but a given value must have address form, and the field spans both columns.
 */
using Syncfusion.Maui.DataForm;
using System.ComponentModel.DataAnnotations;

namespace Common.Maui.Data
{
    public class UpdateUserDataFormModel
    {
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

        [DataFormDisplayOptions(ColumnSpan = 2, ValidMessage = "E-Mail ist ok.")]
        [Display(Prompt = "E-Mail", Name = "E-Mail")]
        [EmailAddress(ErrorMessage = "Bitte korrekte E-Mail angeben.")]
        [DataType(DataType.EmailAddress)]
        public string Email { get; set; }
    }
}
