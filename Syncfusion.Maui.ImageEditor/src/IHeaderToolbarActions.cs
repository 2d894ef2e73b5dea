/*
 * Header toolbar contract for showing the tick view and enabling reset, undo/redo and zoom icons.
 */
namespace Syncfusion.Maui.ImageEditor
{
    internal interface IHeaderToolbarActions
    {
        public void ShowTickView(bool isEnabled);

        public void EnableReset(bool isEnabled);

        public void EnableUndoRedo(bool isEnabled, string name);

        public void EnableDisableZoomIcons();
    }
}
