// Example of Syncfusion.Maui.DataForm: the form is generated from the model Member, shown with a layout pass,
// filled with the values given as "Label=value" arguments (or lines of a file given as the only argument) the
// way a user types them, validated, committed, and the model printed. "readonly" as an argument makes the whole
// form read-only. Example: dotnet run --project examples/DataForm -- "Name=Anna Muster" Age=34 Password=Sonne-42
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using DataForm.Example;
using Syncfusion.Maui.DataForm;

// A single argument that names an existing file is read as lines. Otherwise the arguments
// themselves are the inputs.
var input = args.Length == 1 && File.Exists(args[0]) ? File.ReadAllLines(args[0]) : args;
// Splitting at the first '=' only lets a value contain '='. Arguments without '=', such as
// readonly, are not values.
var values = input.Where(a => a.Contains('=')).Select(a => a.Split('=', 2)).ToList();

var member = new Member();
var form = new SfDataForm { DataObject = member, IsReadOnly = input.Contains("readonly") };
form.RegisterEditor(nameof(Member.Membership), DataFormEditorType.Picker);
form.RegisterEditor(nameof(Member.Rating), new RatingEditor(form));
form.ValidateProperty += (_, e) =>
    Console.WriteLine($"  validated {e.PropertyName}: {(e.IsValid ? "valid " + e.ValidMessage : "invalid " + e.ErrorMessage)}".TrimEnd());
// Items and their views exist only after the layout pass, so every lookup below comes after it.
Show(form);

Console.WriteLine("Items:");
// An item's view is taken to be a layout whose first child is its label and whose second is its
// editor.
var views = Views(form).OfType<Layout>().Where(l => l.Count > 1 && l[0] is Label).ToList();
// Rows and columns are numbered by distinct form-relative positions, so items on one line share a
// row.
var rows = views.Select(v => Top(v)).Distinct().Order().ToList();
var columns = views.Select(v => Left(v)).Distinct().Order().ToList();
// Group items are flattened so each item inside a group is listed.
foreach (var item in form.Items.SelectMany(i => i is DataFormGroupItem group ? group.Items : [(DataFormItem)i]))
{
    // Views match by label text, so two items with the same label both resolve to the first view.
    var view = views.FirstOrDefault(v => ((Label)v[0]).Text == item.LabelText);
    var place = view == null ? "not shown" : $"row {rows.IndexOf(Top(view))}, column {columns.IndexOf(Left(view))}";
    Console.WriteLine($"  {item.LabelText,-14} {item.GetType().Name,-22} {view?[1].GetType().Name,-14} group '{item.GroupName}', {place}{(ReadOnly(view?[1]) ? ", read-only" : "")}");
}

Console.WriteLine("Typing:");
// The label is trimmed but the value is not, so spaces in a value are kept.
foreach (var (label, text) in values.Select(v => (v[0].Trim(), v[1])))
{
    var editor = views.FirstOrDefault(v => ((Label)v[0]).Text == label)?[1] as View;
    var readOnly = ReadOnly(editor);
    Console.WriteLine($"  {label} <- '{text}'{(editor == null ? ": no such field" : readOnly ? ": read-only" : string.Empty)}");
    if (editor != null && !readOnly)
    {
        Enter(editor, text);
    }
}

Console.WriteLine("Validate:");
Console.WriteLine($"  form is {(form.Validate() ? "valid" : "invalid")}");
Console.WriteLine("Commit:");
form.Commit();
Console.WriteLine("Model:");
foreach (var property in typeof(Member).GetProperties().Where(p => p.GetIndexParameters().Length == 0))
{
    Console.WriteLine($"  {property.Name,-12} = {Convert.ToString(property.GetValue(member), CultureInfo.InvariantCulture)}");
}

// The form gets its size, makes its items and lays them out.
static void Show(SfDataForm view)
{
    view.Measure(600, 2000);
    view.Arrange(new Rect(0, 0, 600, 2000));
}

// A user cannot type into a read-only or disabled editor.
static bool ReadOnly(IView? editor) =>
    editor is InputView { IsReadOnly: true } or Syncfusion.Maui.Inputs.SfNumericEntry { IsEditable: false } or VisualElement { IsEnabled: false };

static IEnumerable<Element> Views(Element element) => new[] { element }.Concat(element.LogicalChildren.SelectMany(Views));

// Offsets are summed up to the form, so positions are in form coordinates.
static double Top(VisualElement view) => view.Parent is VisualElement parent && parent is not SfDataForm ? view.Y + Top(parent) : view.Y;

static double Left(VisualElement view) => view.Parent is VisualElement parent && parent is not SfDataForm ? view.X + Left(parent) : view.X;

// Enters a value into an editor as a user does: focus, the value, leave (the form commits and validates on leaving).
static void Enter(View editor, string text)
{
    editor.Focus();
    switch (editor)
    {
        case InputView input:
            input.Text = text;
            break;
        case DatePicker date:
            // Date and time texts are parsed in the invariant culture, and malformed text throws.
            date.Date = DateTime.Parse(text, CultureInfo.InvariantCulture);
            break;
        case TimePicker time:
            time.Time = TimeSpan.Parse(text, CultureInfo.InvariantCulture);
            break;
        case CheckBox check:
            check.IsChecked = bool.Parse(text);
            break;
        case Picker picker:
            // The picker item is matched by its ToString text. No match clears the selection.
            picker.SelectedItem = picker.ItemsSource?.Cast<object>().FirstOrDefault(i => i.ToString() == text);
            break;
        case Syncfusion.Maui.Inputs.SfNumericEntry numeric:
            // Text that does not parse clears the value to null instead of throwing.
            numeric.Value = double.TryParse(text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out var number) ? number : null;
            break;
    }

    editor.Unfocus();
}
