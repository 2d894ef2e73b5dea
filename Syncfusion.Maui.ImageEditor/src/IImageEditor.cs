/*
 * Read-only view of the editor control, exposing its settings, event raisers, and requests for
 * layout, focus, tooltip and zoom updates. Most Raise methods return their event args or a bool,
 * so the caller can inspect the outcome after handlers have run.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.ImageEditor
{
    internal interface IImageEditor
    {
        public ImageSource Source { get; }

        public ImageEditorToolbarSettings ToolbarSettings { get; }

        public Brush SelectionStroke { get; }

        public Brush EditorBackground { get; }

        public bool AllowZoom { get; }

        public double MaximumZoomLevel { get; }

        public double ZoomLevel { get; }

        public bool IsRTL { get; }

        public Size ImageRenderedSize { get; }

        public List<ImageEditorToolbar> Toolbars { get; }

        public ImageSavingEventArgs RaiseImageSaving(ImageSavingEventArgs eventArgs);

        public void RaiseImageSaved(ImageSavedEventArgs eventArgs);

        /// <summary>
        /// The returned CancelEventArgs carries any Cancel value a handler set, for the caller to
        /// check.
        /// </summary>
        public CancelEventArgs RaiseBeginReset(CancelEventArgs cancelEventArgs);

        public CancelEventArgs RaiseImageBrowse(CancelEventArgs cancelEventArgs);

        public void RaiseImageLoaded();

        public AnnotationSelectedEventArgs RaiseAnnotationSelectedEvent(AnnotationSelectedEventArgs eventArgs);

        public AnnotationUnselectedEventArgs RaiseAnnotationUnselectedEvent(AnnotationUnselectedEventArgs eventArgs);

        public bool RaiseToolbarItemSelectedEvent(ToolbarItemSelectedEventArgs eventArgs);

        public void ShowTooltip(string toolbarItem, Rect targetRect, Core.TooltipPosition position);

        public void HideTooltip();

        public void InvalidateMeasure();

        public void UpdateImageSource(ImageSource source);

        public bool RaiseSavePickerOpening();

        public void SetKeyboardFocus(bool isFocus);

        /// <summary>
        /// Async, unlike SetKeyboardFocus, and yields a bool result to await.
        /// </summary>
        public Task<bool> SetFocus();

        public void UpdateZoomLevel(double zoomLevel);
    }
}
