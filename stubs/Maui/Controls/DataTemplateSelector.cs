// Stand-in for Microsoft.Maui.Controls.DataTemplateSelector: a template that picks the real template per item.
namespace Microsoft.Maui.Controls;

public abstract class DataTemplateSelector : DataTemplate
{
    public DataTemplate SelectTemplate(object item, BindableObject container)
    {
        var template = this.OnSelectTemplate(item, container);
        return template is DataTemplateSelector selector ? selector.SelectTemplate(item, container) : template;
    }

    protected abstract DataTemplate OnSelectTemplate(object item, BindableObject container);
}
