using Syncfusion.Maui.DataForm;

namespace DataForm.Example;

/// <summary>A custom editor: the rating is typed as a number of stars from 0 to 5, kept within that range.</summary>
public class RatingEditor(SfDataForm dataForm) : IDataFormEditor
{
    private readonly Dictionary<DataFormItem, Entry> _entries = [];

    public View CreateEditorView(DataFormItem dataFormItem)
    {
        var entry = new Entry { Placeholder = "0 to 5 stars", Text = Convert.ToString(dataFormItem.GetValue()) };
        entry.Unfocused += (_, _) => CommitValue(dataFormItem, entry);
        _entries[dataFormItem] = entry;
        return entry;
    }

    public void CommitValue(DataFormItem dataFormItem, View view) =>
        dataFormItem.SetValue(int.TryParse(((Entry)view).Text, out var stars) ? Math.Clamp(stars, 0, 5) : 0);

    // The stars cannot be typed while the item or the whole form is read-only, as with the library's own editors.
    public void UpdateReadyOnly(DataFormItem dataFormItem)
    {
        if (_entries.TryGetValue(dataFormItem, out var entry))
        {
            entry.IsReadOnly = dataFormItem.IsReadOnly || dataForm.IsReadOnly;
        }
    }
}
