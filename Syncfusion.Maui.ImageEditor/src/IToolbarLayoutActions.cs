/*
 * Contract a toolbar layout implements so it can be told to enable items, save or cancel toolbar
 * edits, move keyboard focus and selection, and apply settings or annotation changes.
 * SetDependentInterfaces supplies the IToolbarActions and IHeaderToolbarActions instances it works
 * with.
 */
namespace Syncfusion.Maui.ImageEditor
{
    internal interface IToolbarLayoutActions
    {
        public void EnableReset(bool isEnabled);

        public void EnableUndoRedo(bool isEnabled, string name);

        public void EnableDisableHeaderZoomIcons();

        public void Reset();

        public void SaveEditActions(ToolbarAction? editorAction);

        public void CancelEditActions(ToolbarAction? editorAction);

        public void SetKeyboardFocus(bool isFocus);

        public bool HandleEnter();

        public void ResetFocus();

        public bool SetKeyboardSelectedItem(bool isShiftKeyPressed);

        public double GetToolbarSize();

        /// <summary>
        /// name defaults to null, so callers can signal a change without naming a setting.
        /// </summary>
        public void UpdateToolbarSettingsChange(string? name = null);

        public void UpdateSelectedAnnotation(IAnnotationView? selectedAnnotation, ImageEditorAnnotationSettings annotationSettings);

        public void SetDependentInterfaces(IToolbarActions toolbarActions, IHeaderToolbarActions headerToolbarActions);

        public ImageEditorToolbar GetImageEditorToolbar();

        public bool ContainsToolbarItem(string name);
    }
}
