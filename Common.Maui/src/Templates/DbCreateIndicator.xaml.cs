/*
 * A StackLayout whose children come from its paired XAML, loaded when the constructor calls
 * InitializeComponent.
 */
namespace Common.Maui.Templates;

public partial class DbCreateIndicator : StackLayout
{
    public DbCreateIndicator()
    {
        InitializeComponent();
    }
}
