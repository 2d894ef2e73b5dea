/*
 * Defines the member model a Syncfusion data form builds its fields from. Display attributes
 * supply labels, prompts and the Person or Account groups. Validation attributes give per-field
 * rules, and the IDataErrorInfo indexer adds a rule spanning Password and Name.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Syncfusion.Maui.DataForm;

namespace DataForm.Example;

public enum Membership
{
    Basic,
    Premium,
    Gold
}

/// <summary>The model the form is generated from.</summary>
public class Member : IDataErrorInfo
{
    [Display(Name = "Name", Prompt = "First and last name", GroupName = "Person")]
    [Required(ErrorMessage = "Name is required.")]
    [StringLength(20, MinimumLength = 2, ErrorMessage = "Name must have 2 to 20 characters.")]
    public string Name { get; set; } = string.Empty;

    [Display(Name = "Birth date", GroupName = "Person")]
    [DataType(DataType.Date)]
    public DateTime BirthDate { get; set; } = new(1990, 1, 1);

    /// <summary>
    /// Age starts at 0, outside 18 to 120, so a new member fails this rule until an age is entered.
    /// </summary>
    [Display(Name = "Age", GroupName = "Person")]
    [Range(18, 120, ErrorMessage = "Age must be between 18 and 120.")]
    public int Age { get; set; }

    [Display(Name = "Password", GroupName = "Account")]
    [DataType(DataType.Password)]
    [Required(ErrorMessage = "Password is required.")]
    [DataFormDisplayOptions(ValidMessage = "Password is ok.")]
    public string Password { get; set; } = string.Empty;

    [Display(Name = "Membership", GroupName = "Account")]
    public Membership Membership { get; set; }

    [Display(Name = "Call time", GroupName = "Account")]
    public TimeSpan CallTime { get; set; } = new(9, 0, 0);

    [Display(Name = "Newsletter", GroupName = "Account")]
    public bool Newsletter { get; set; }

    [Display(Name = "Rating", GroupName = "Account")]
    public int Rating { get; set; }

    [Display(Name = "Notes")]
    [DataType(DataType.MultilineText)]
    public string Notes { get; set; } = string.Empty;

    /// <summary>
    /// Editable(false) marks the number as not editable.
    /// </summary>
    [Display(Name = "Member number")]
    [Editable(false)]
    public string Number { get; set; } = "M-0001";

    /// <summary>
    /// AutoGenerateField = false keeps this member off the generated form.
    /// </summary>
    [Display(AutoGenerateField = false)]
    public string Hidden { get; set; } = "not on the form";

    /// <summary>
    /// No object-level error is ever reported; only the indexer yields a message. For example, Name
    /// "Ann" with Password "xANNx" matches ignoring case and fails, while an empty Name never
    /// fails.
    /// </summary>
    [Display(AutoGenerateField = false)]
    public string Error => string.Empty;

    /// <summary>Rule across properties: the password must not contain the name.</summary>
    [Display(AutoGenerateField = false)]
    public string this[string propertyName] =>
        propertyName == nameof(Password) && Name.Length > 0 && Password.Contains(Name, StringComparison.OrdinalIgnoreCase)
            ? "The password must not contain the name."
            : string.Empty;
}
