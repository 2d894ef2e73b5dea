/*
 * Builds an SfDataForm over an Order whose attributes shape the form: a group, a range rule, a
 * multiline text, a locked field and a hidden one. Show registers a Picker for the Size enum and a
 * custom editor for Stars. It then lays the form out and maps each item's label text to the view
 * that follows the label in the same layout. The tests read and set those views directly.
 */
using System.ComponentModel.DataAnnotations;
using Syncfusion.Maui.DataForm;

namespace meinhaushalt.Tests;

/// <summary> The data form's jobs that the app's popups do not use: editors by type, groups, custom editors, read-only, commit. </summary>
public class DataFormTests
{
    public enum Size
    {
        Small,
        Large
    }

    public class Order
    {
        [Display(GroupName = "Delivery")]
        public DateTime Date { get; set; } = new(2026, 1, 1);

        [Display(GroupName = "Delivery")]
        public TimeSpan Time { get; set; }

        /// <summary>
        /// 12 lies outside this range, so the edit test expects validation to fail with this
        /// message.
        /// </summary>
        [Range(1, 10, ErrorMessage = "1 to 10 pieces.")]
        public int Count { get; set; } = 1;

        public bool Gift { get; set; }

        public Size Size { get; set; }

        [DataType(DataType.MultilineText)]
        public string Note { get; set; } = string.Empty;

        [Editable(false)]
        public string Number { get; set; } = "A-1";

        public int Stars { get; set; }

        /// <summary>
        /// Kept out of the form, which is why eight items appear and not nine.
        /// </summary>
        [Display(AutoGenerateField = false)]
        public string Internal { get; set; } = string.Empty;
    }

    private class StarsEditor : IDataFormEditor
    {
        public View CreateEditorView(DataFormItem dataFormItem) => new Entry { Placeholder = "stars" };

        /// <summary>
        /// Stores the length of the typed text, so "***" commits 3.
        /// </summary>
        public void CommitValue(DataFormItem dataFormItem, View view) => dataFormItem.SetValue(((Entry)view).Text.Length);

        public void UpdateReadyOnly(DataFormItem dataFormItem)
        {
        }
    }

    private static (SfDataForm Form, Dictionary<string, View> Editors) Show(Order order, bool readOnly = false)
    {
        Device.Start();
        var form = new SfDataForm { DataObject = order, IsReadOnly = readOnly };
        form.RegisterEditor(typeof(Size), DataFormEditorType.Picker);
        form.RegisterEditor(nameof(Order.Stars), new StarsEditor());
        form.Measure(600, 2000);
        form.Arrange(new Rect(0, 0, 600, 2000));
        var labels = form.Items.SelectMany(i => i is DataFormGroupItem group ? group.Items : [(DataFormItem)i]).Select(i => i.LabelText).ToList();
        // An editor row is a layout whose first child is the item's label and whose second child
        // is its editor.
        var editors = Elements(form).OfType<Layout>().Where(l => l.Count > 1 && l[0] is Label label && labels.Contains(label.Text))
            .ToDictionary(l => ((Label)l[0]).Text, l => (View)l[1]);
        return (form, editors);
    }

    private static IEnumerable<Element> Elements(Element element) => new[] { element }.Concat(element.LogicalChildren.SelectMany(Elements));

    [Fact]
    public void ItemsGetTheEditorOfTheirTypeAndGroup()
    {
        var (form, editors) = Show(new Order());
        Assert.Equal(["Date", "Time", "Count", "Gift", "Size", "Note", "Number", "Stars"], editors.Keys);
        // Size gets a Picker from RegisterEditor; Stars and the locked Number both show an Entry.
        Assert.Equal(["DatePicker", "TimePicker", "SfNumericEntry", "CheckBox", "Picker", "Editor", "Entry", "Entry"],
            editors.Values.Select(e => e.GetType().Name));
        Assert.Equal(["Date", "Time"], form.GetDataFormGroupItem("Delivery").Items.Select(i => i.FieldName));
        Assert.True(((InputView)editors["Number"]).IsReadOnly);
        Assert.False(((InputView)editors["Note"]).IsReadOnly);
    }

    [Fact]
    public void TypedValuesAreValidatedAndCommittedIntoTheModel()
    {
        var order = new Order();
        var (form, editors) = Show(order);
        var results = new List<string>();
        // Trim drops the trailing space left when there is no error message.
        form.ValidateProperty += (_, e) => results.Add($"{e.PropertyName} {e.IsValid} {e.ErrorMessage}".Trim());

        ((DatePicker)editors["Date"]).Date = new DateTime(2026, 12, 24);
        ((Syncfusion.Maui.Inputs.SfNumericEntry)editors["Count"]).Value = 12;
        ((CheckBox)editors["Gift"]).IsChecked = true;
        var size = (Picker)editors["Size"];
        size.SelectedItem = size.ItemsSource!.Cast<object>().Single(i => i.ToString() == "Large");
        ((Entry)editors["Stars"]).Text = "***";
        foreach (var editor in editors.Values)
        {
            editor.Unfocus();
        }

        // Validate fails on Count, yet Commit still writes every edited value, the invalid 12
        // included, and Stars gets 3 from StarsEditor.
        Assert.False(form.Validate());
        Assert.Contains("Count False 1 to 10 pieces.", results);
        form.Commit();
        Assert.Equal((new DateTime(2026, 12, 24), 12, true, Size.Large, 3), (order.Date, order.Count, order.Gift, order.Size, order.Stars));
    }

    [Fact]
    public void ReadOnlyFormLocksItsEditors()
    {
        // Each editor kind shows the lock its own way: IsReadOnly, IsEditable or IsEnabled.
        var (_, editors) = Show(new Order(), readOnly: true);
        Assert.True(((InputView)editors["Note"]).IsReadOnly);
        Assert.False(((Syncfusion.Maui.Inputs.SfNumericEntry)editors["Count"]).IsEditable);
        Assert.False(editors["Gift"].IsEnabled);
    }
}
