namespace Syncfusion.Maui.ImageEditor
{
    internal enum AnnotationCacheAction
    {
        Add,
        Remove,
        PropertyChange
    }
}
