/*
 * Defines a three-field password change form for the Syncfusion data form. Its attributes set
 * labels, prompts, masking, layout and validation messages, and only the two new-password fields
 * carry Required checks.
 */
using Syncfusion.Maui.DataForm;
using System.ComponentModel.DataAnnotations;

namespace Common.Maui.Data
{
    public class ChangePasswordFormModel
    {
        [DataFormDisplayOptions(ColumnSpan = 2)]
        [Display(Prompt = "Aktuelles Passwort", Name = "Aktuelles Passwort")]
        [DataType(DataType.Password)]
        public string CurrentPassword { get; set; }


        /// <summary>
        /// The pattern needs at least 8 characters on one line, an uppercase and a lowercase
        /// letter, a digit or non-word character, and no period at the start. Passwort1 passes, and
        /// passwort! fails for lack of an uppercase letter. Empty input is left to Required.
        /// </summary>
        [DataFormDisplayOptions(ValidMessage = "Passwort ist ok.")]
        [Required(ErrorMessage = "Passwort darf nicht leer sein.")]
        [RegularExpression("(?=^.{8,}$)((?=.*\\d)|(?=.*\\W+))(?![.\\n])(?=.*[A-Z])(?=.*[a-z]).*$", ErrorMessage = "Das Passwort muss mindestens 8 Zeichen lang sein und Gross- und Kleinbuchstaben sowie Sonderzeichen enthalten.")]
        [Display(Prompt = "Neues Passwort", Name = "Neues Passwort")]
        [DataType(DataType.Password)]
        public string NewPassword { get; set; }

        [DataFormDisplayOptions(ValidMessage = "Das Passwort ist korrekt.")]
        [Required(ErrorMessage = "Passwort darf nicht leer sein.")]
        [Display(Prompt = "Neues Passwort bestätigen", Name = "Neues Password bestätigen")]
        [DataType(DataType.Password)]
        public string RetypeNewPassword { get; set; }
    }
}
