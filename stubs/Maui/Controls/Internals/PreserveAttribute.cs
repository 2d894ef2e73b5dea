// Stand-in for Microsoft.Maui.Controls.Internals, a namespace the Syncfusion controls import; the data form
// names it in its usings and takes nothing from it. PreserveAttribute (keep a member from trimming) makes it exist.
namespace Microsoft.Maui.Controls.Internals;

[AttributeUsage(AttributeTargets.All)]
public sealed class PreserveAttribute : Attribute
{
}
