/*
 * Kinds of change recorded for an annotation: added, removed, or property changed.
 */
namespace Syncfusion.Maui.ImageEditor
{
    internal enum AnnotationCacheAction
    {
        AddNew,
        Remove,
        PropertyChange
    }
}
