// Stand-in for Syncfusion.Maui.Core.Internals, a namespace the Syncfusion controls import; the data form
// names it in its usings and takes nothing from it. This attribute is what makes the namespace exist.
namespace Syncfusion.Maui.Core.Internals;

[AttributeUsage(AttributeTargets.All)]
public sealed class PreserveAttribute : Attribute
{
    /// <summary>Keep the member only when its type is kept (the scheduler's bindable properties).</summary>
    public bool Conditional { get; set; }
}
