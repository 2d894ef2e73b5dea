/*
 * Carries out the editor's commands on the picture and keeps their history. Each public action is
 * handed to the single ImageLayout child. Every committed change pushes an EditorAction onto the
 * undo stack, and that push empties the redo stack. Undo pops an action, replays it in reverse
 * through UndoRedo and pushes it onto the redo stack; Redo does the reverse. A crop or an effect
 * stays pending in cropRect or currentEffect until SaveEdit applies it or EndModes drops it. The
 * toolbars are told about saved and cancelled edits and about the state of the undo, redo and
 * reset buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Media;
using Syncfusion.Maui.Core.Internals;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// The editing area of the image editor: it holds the image layout and carries out the editor's actions (rotate,
    /// flip, crop, effects, annotations, zoom, undo and redo, reset, save). Crops and effects are pending edits until
    /// they are saved or cancelled.
    /// </summary>
    internal class ImageEditLayout : ImageEditorLayoutBase, IToolbarActions
    {
        /// <summary>The strength of an effect applied without a value.</summary>
        private const double DefaultEffectValue = 0.5;

        private readonly IImageEditor imageEditorInfo;
        private readonly ImageLayout imageLayout;
        /// <summary>
        /// Committed actions, newest on top; UndoRedo replays them in reverse.
        /// </summary>
        private readonly Stack<EditorAction> undoStack = new();
        /// <summary>
        /// Undone actions waiting to be redone; emptied by any new action that does not come from a
        /// redo.
        /// </summary>
        private readonly Stack<EditorAction> redoStack = new();
        /// <summary>
        /// Mirrors imageLayout.Scale; ZoomTo keeps it between 1 and the larger of 1 and
        /// MaximumZoomLevel.
        /// </summary>
        private double zoomLevel = 1;
        /// <summary>
        /// Sum, in degrees, of the rotations since the last reset or crop; GetImagePixelSize uses
        /// it to swap width and height.
        /// </summary>
        private double viewRotation;
        /// <summary>
        /// Pending crop in pixels of the picture as edited; null when no crop is pending. SaveEdit
        /// applies it, and EndModes drops it.
        /// </summary>
        private Rect? cropRect;
        private ImageCropType cropType;
        /// <summary>
        /// Effect being previewed; null when none is pending. It is kept only until SaveEdit or
        /// EndModes.
        /// </summary>
        private ImageEffect? currentEffect;
        /// <summary>
        /// Created on the first ShowSavePopup and kept as a child from then on.
        /// </summary>
        private SavePopup? savePopup;
        /// <summary>
        /// Crop started by SaveEdit that may still be running; Save awaits it before writing the
        /// file.
        /// </summary>
        private Task? cropTask;

        /// <summary>The size of the undo stack when the selected annotation was selected (null when none is selected).</summary>
        private int? annotationEditStart;

        /// <summary>
        /// The image layout is created here and added as the first child, so it is measured and
        /// arranged before the save popup.
        /// </summary>
        internal ImageEditLayout(IImageEditor imageEditorInfo)
        {
            this.imageEditorInfo = imageEditorInfo;
            this.imageLayout = new ImageLayout(imageEditorInfo, this);
            this.Add(this.imageLayout);

            // the picture's layer takes the touches on the editing area, in the area's coordinates
            this.AddTouchListener(this.imageLayout);
            this.AddGestureListener(this.imageLayout);
            // The starting zoom level is applied only when zooming is allowed; otherwise the level
            // stays at 1.
            if (imageEditorInfo.AllowZoom)
            {
                this.ZoomTo(imageEditorInfo.ZoomLevel);
            }
        }

        /// <summary>
        /// Set to false wherever edits are saved, cancelled or dropped.
        /// </summary>
        bool IToolbarActions.HasUnsavedDrawnAnnotations { get; set; }

        /// <summary>
        /// Set to true by Crop and ApplyEffect; Save commits the pending edit first while this is
        /// true.
        /// </summary>
        bool IToolbarActions.HasUnsavedEdits { get; set; }

        /// <summary>Gets the source of the picture.</summary>
        public ImageSource Source => this.imageEditorInfo.Source;

        /// <summary>Gets the file type of the picture's source (by its file name; PNG otherwise).</summary>
        public ImageFileType ImageFileType
        {
            get
            {
                // Only file and URI sources give a name. For any other source the name is null,
                // Path.GetExtension returns null, and the switch falls to PNG. For example,
                // "photo.JPG" gives ".jpg" and so Jpeg.
                var file = (this.Source as FileImageSource)?.File ?? (this.Source as UriImageSource)?.Uri?.LocalPath;
                return Path.GetExtension(file)?.ToLowerInvariant() switch
                {
                    ".jpg" or ".jpeg" => ImageFileType.Jpeg,
                    ".bmp" => ImageFileType.Bmp,
                    _ => ImageFileType.Png,
                };
            }
        }

        /// <summary>
        /// The flags are implemented explicitly, so they are reached through this interface view of
        /// the object.
        /// </summary>
        private IToolbarActions Actions => this;

        /// <summary>Gets the layouts of the editor's toolbars.</summary>
        private IEnumerable<IToolbarLayoutActions> ToolbarLayouts =>
            (this.imageEditorInfo.Toolbars ?? new List<ImageEditorToolbar>()).Select(toolbar => toolbar.ToolbarView).OfType<IToolbarLayoutActions>();

        /// <inheritdoc/>
        public async Task Save(ImageFileType? fileType = null, string? filePath = null, string? fileName = null, Size? imageSize = null)
        {
            // A pending crop or effect is committed first, so that it is part of the saved
            // picture.
            if (this.Actions.HasUnsavedEdits)
            {
                this.SaveEdit();
            }

            // The task is taken out and cleared before it is awaited, so a later save does not
            // wait on the same crop again.
            var pendingCrop = this.cropTask;
            this.cropTask = null;
            if (pendingCrop != null)
            {
                await pendingCrop;
            }

            // File path and name are passed on as they came, and may be null.
            await this.imageLayout.Save(fileType ?? this.ImageFileType, filePath!, fileName!, imageSize);
        }

        /// <inheritdoc/>
        public void FlipImage(ImageFlipDirection? direction = null)
        {
            // With no direction given, the picture is flipped horizontally.
            var flipDirection = direction ?? ImageFlipDirection.Horizontal;
            // A pending crop is dropped, a previewed effect is taken back and the selection is
            // cleared before the flip.
            this.EndPendingEdits();
            this.imageLayout.FlipImage(flipDirection);
            // Only the direction is stored, because UndoRedo flips the same way again for both
            // undo and redo.
            this.PushUndoStack(new EditorAction { Action = ToolbarAction.Flip, FlipDirection = flipDirection });
            this.SaveToolbarEdit(ToolbarAction.Flip);
        }

        /// <inheritdoc/>
        public void Undo()
        {
            if (this.undoStack.Count == 0)
            {
                return;
            }

            // A pending crop or effect is ended first, so that the replayed action works on the
            // committed picture.
            this.EndPendingEdits();
            var action = this.undoStack.Pop();
            this.UndoRedo(action, true);
            // The undone action moves to the redo stack, and the buttons are refreshed afterwards.
            this.redoStack.Push(action);
            this.UpdateUndoRedoItems();
        }

        /// <inheritdoc/>
        public void Redo()
        {
            if (this.redoStack.Count == 0)
            {
                return;
            }

            this.EndPendingEdits();
            var action = this.redoStack.Pop();
            this.UndoRedo(action, false);
            // fromRedo keeps the rest of the redo stack; PushUndoStack also refreshes the buttons.
            this.PushUndoStack(action, true);
        }

        /// <inheritdoc/>
        public void RotateImage()
        {
            this.EndPendingEdits();
            // Always a quarter turn; undoing it turns by -90.
            this.Rotate(90);
            this.PushUndoStack(new EditorAction { Action = ToolbarAction.Rotate, Rotation = 90 });
            this.SaveToolbarEdit(ToolbarAction.Rotate);
        }

        /// <inheritdoc/>
        public void Reset(bool isSourceReset = false)
        {
            // A user reset can be cancelled through the begin-reset event; a reset caused by a new
            // source skips the event.
            if (!isSourceReset && this.imageEditorInfo.RaiseBeginReset(new CancelEventArgs()).Cancel)
            {
                return;
            }

            // Pending crop and effect end, both histories are emptied, and rotation and zoom
            // return to their start values.
            this.EndModes();
            this.Actions.HasUnsavedEdits = false;
            this.Actions.HasUnsavedDrawnAnnotations = false;
            this.undoStack.Clear();
            this.redoStack.Clear();
            this.viewRotation = 0;
            this.imageLayout.ResetView(isSourceReset);
            this.ZoomTo(1);
            this.UpdateUndoRedoItems();
            this.InvalidateImageLayout();
        }

        /// <inheritdoc/>
        public void Crop(ImageCropType? cropType = null, Rect? rect = null, Point? cropRatio = null, bool isEllipse = false)
        {
            // The crop is measured in the pixel size of the picture as turned; a picture without
            // size leaves everything unchanged.
            var size = this.GetImagePixelSize();
            if (size.Width <= 0 || size.Height <= 0)
            {
                return;
            }

            // A crop or effect already pending is replaced by this one.
            this.EndModes();
            var full = new Rect(0, 0, size.Width, size.Height);
            if (rect is Rect bounds)
            {
                this.cropType = isEllipse ? ImageCropType.Ellipse : ImageCropType.Free;
                // The given rectangle is clipped to the picture. For example, on 400x300 the
                // rectangle (350, 250, 100, 100) becomes (350, 250, 50, 50).
                this.cropRect = full.Intersect(bounds);
            }
            else if (cropRatio is Point ratio && ratio.X > 0 && ratio.Y > 0)
            {
                this.cropType = ImageCropType.Ratio;
                // The ratio is width over height. For example, 16:9 on 400x300 gives width 400 and
                // height 225, placed at (0, 37.5).
                this.cropRect = CenteredRect(size, ratio.X / ratio.Y);
            }
            else
            {
                this.cropType = cropType ?? ImageCropType.Free;
                // Square and circle start as the largest centred square, for example 300x300 at
                // (50, 0) on 400x300; other types start with the whole picture.
                this.cropRect = this.cropType is ImageCropType.Square or ImageCropType.Circle ? CenteredRect(size, 1) : full;
            }

            this.Actions.HasUnsavedEdits = true;
        }

        /// <inheritdoc/>
        public void SaveEdit()
        {
            ToolbarAction? action = null;
            // A pending crop takes precedence over a pending effect, so one save commits at most
            // one of them.
            if (this.cropRect is Rect rect)
            {
                action = ToolbarAction.Crop;
                this.cropRect = null;
                // Square and ratio crops are already shaped by their rectangle, so they are cut as
                // free crops; only circle and ellipse keep their type.
                var type = this.cropType is ImageCropType.Circle or ImageCropType.Ellipse ? this.cropType : ImageCropType.Free;
                this.cropTask = this.imageLayout.CropImageView(rect, type, this.Width, this.Height);
                // After the crop, GetImagePixelSize no longer swaps width and height for the
                // earlier rotations.
                this.viewRotation = 0;
            }
            else if (this.currentEffect != null)
            {
                action = ToolbarAction.Effect;
                this.currentEffect = null;
                // true keeps the previewed effect in the picture, unlike EndModes.
                this.imageLayout.EndEffect(true);
            }

            // The selected annotation is unselected with its edits kept.
            this.imageLayout.ClearSelection(true);
            this.Actions.HasUnsavedEdits = false;
            this.Actions.HasUnsavedDrawnAnnotations = false;
            this.InvalidateImageLayout();
            // The action is null when no crop or effect was pending, for example when only an
            // annotation was saved.
            this.SaveToolbarEdit(action);
        }

        /// <inheritdoc/>
        public void CancelEdit()
        {
            // Read first, because UpdateShapeSettings sets the field to null once no annotation is
            // selected. When it is null, the comparison below is false and nothing is popped; for
            // example, a start of 3 with 5 entries pops two.
            var editStart = this.annotationEditStart;
            this.EndModes();
            this.imageLayout.ResetAnnotation();

            // the undo entries of the selected annotation's edits that were taken back go too
            while (editStart < this.undoStack.Count)
            {
                this.undoStack.Pop();
            }

            this.UpdateUndoRedoItems();
            this.Actions.HasUnsavedEdits = false;
            this.Actions.HasUnsavedDrawnAnnotations = false;
            foreach (var layout in this.ToolbarLayouts)
            {
                // Every toolbar takes back its own pending state, such as a shown tick.
                layout.CancelEditActions(null);
            }
        }

        /// <inheritdoc/>
        public void AddShape(AnnotationShape shapeType, ImageEditorShapeSettings? shapeSettings = null)
        {
            this.imageLayout.AddShape(shapeType, shapeSettings);
        }

        /// <inheritdoc/>
        public void AddCustomView(View customView, ImageEditorAnnotationSettings? annotationSettings = null)
        {
            this.imageLayout.AddCustomView(customView, annotationSettings);
        }

        /// <inheritdoc/>
        public void ZoomTo(double zoomFactor)
        {
            // For example, with a maximum of 4, a factor of 6 gives 4 and a factor of 0.5 gives 1;
            // a maximum below 1 allows only 1.
            var level = Math.Clamp(zoomFactor, 1, Math.Max(1, this.imageEditorInfo.MaximumZoomLevel));
            this.zoomLevel = level;
            this.imageLayout.Scale = level;
            // At zoom level 1 any panning offset is cleared, so the picture sits back in its
            // centred place.
            if (level == 1)
            {
                this.imageLayout.TranslationX = 0;
                this.imageLayout.TranslationY = 0;
            }

            this.imageEditorInfo.UpdateZoomLevel(level);
            foreach (var layout in this.ToolbarLayouts)
            {
                // The zoom icons in the headers are enabled or disabled from the new level.
                layout.EnableDisableHeaderZoomIcons();
            }
        }

        /// <inheritdoc/>
        public void UpdateZIndex(bool isForward, bool isOneStep = false)
        {
            this.imageLayout.UpdateZIndex(isForward, isOneStep);
        }

        /// <inheritdoc/>
        public void EnableOrDisableZoom(bool isEnabled)
        {
            // Disabling zoom returns to level 1; enabling it changes nothing until the next zoom.
            if (!isEnabled)
            {
                this.ZoomTo(1);
            }
        }

        /// <inheritdoc/>
        public void SetMaximumZoomLevel(double maximumZoomLevel)
        {
            // The level is lowered only when it is above the new maximum.
            if (this.zoomLevel > maximumZoomLevel)
            {
                this.ZoomTo(maximumZoomLevel);
            }
        }

        /// <inheritdoc/>
        public double GetCurrentZoomLevel()
        {
            return this.zoomLevel;
        }

        /// <inheritdoc/>
        public void AddText(string text, ImageEditorTextSettings? textSettings = null)
        {
            this.imageLayout.AddText(text, textSettings);
        }

        /// <inheritdoc/>
        public void ApplyEffect(ImageEffect editorEffect, double? value)
        {
            if (this.cropRect != null)
            {
                // A pending crop is cancelled first; that cancel also ends a previewed effect, so
                // a new effect session starts below.
                this.CancelEdit();
            }

            // Choosing the same effect again only changes its value; another effect starts a new
            // preview.
            if (this.currentEffect != editorEffect)
            {
                this.StartEffect();
                this.currentEffect = editorEffect;
            }

            this.Actions.HasUnsavedEdits = true;
            // With no value given, the effect is applied at DefaultEffectValue.
            this.imageLayout.ApplyEffects(editorEffect, value ?? DefaultEffectValue, this.ImageFileType);
        }

        /// <inheritdoc/>
        public void PushUndoStack(EditorAction editorAction, bool fromRedo = false)
        {
            this.undoStack.Push(editorAction);
            if (!fromRedo)
            {
                // A new action makes the redo history invalid, so it is emptied; redone actions
                // keep the rest of it.
                this.redoStack.Clear();
            }

            this.UpdateUndoRedoItems();
        }

        /// <inheritdoc/>
        public void DeleteAnnotaion()
        {
            this.imageLayout.DeleteAnnotation(true);
        }

        /// <inheritdoc/>
        public void ClearAnnotations()
        {
            this.imageLayout.ClearAnnotations();
        }

        /// <inheritdoc/>
        public void UpdateImageSizeChange()
        {
            this.imageLayout.InvalidateMeasureContent();
        }

        /// <inheritdoc/>
        public Size GetOriginalImageSize()
        {
            return this.imageLayout.GetOriginalImageSize();
        }

        /// <inheritdoc/>
        public Size GetImageRenderedSize()
        {
            return this.imageLayout.GetImageRenderedSize();
        }

        /// <inheritdoc/>
        public Task<Stream> GetImageStream()
        {
            return this.imageLayout.GetImageStream();
        }

        /// <inheritdoc/>
        public void ClearSelection()
        {
            this.imageLayout.ClearSelection();
        }

        /// <inheritdoc/>
        public void UpdateShapeSettings(IAnnotationView? selectedAnnotation, ImageEditorAnnotationSettings annotationSettings)
        {
            // The undo count when an annotation is selected marks where its edits begin, for
            // CancelEdit; it is null when none is selected.
            this.annotationEditStart = selectedAnnotation == null ? null : this.undoStack.Count;

            // the toolbars of the annotation tools show the annotation's settings (the header shows its tick through them)
            foreach (var layout in this.ToolbarLayouts.Where(layout => new[] { "Shape", "Text", "Pen" }.Any(layout.ContainsToolbarItem)))
            {
                // Only toolbars that hold a Shape, Text or Pen item are updated.
                layout.UpdateSelectedAnnotation(selectedAnnotation, annotationSettings);
            }
        }

        /// <inheritdoc/>
        public void StartEffect()
        {
            this.imageLayout.StartEffect();
        }

        /// <inheritdoc/>
        public bool GetUndoStackStatus()
        {
            return this.undoStack.Count > 0;
        }

        /// <inheritdoc/>
        public bool GetRedoStackStatus()
        {
            return this.redoStack.Count > 0;
        }

        /// <summary>Shows the popup that tells the picture was saved, at the bottom of the editing area; it hides itself a moment later.</summary>
        public void ShowSavePopup()
        {
            if (this.savePopup == null)
            {
                this.savePopup = new SavePopup();
                this.Add(this.savePopup);
            }

            this.savePopup.ShowPopup();
            // The layout is measured again, so the popup gets its size and place at the bottom.
            this.InvalidateMeasure();
        }

        /// <inheritdoc/>
        public async void ShowImagePicker()
        {
            // Browsing can be cancelled through the image-browse event before the picker opens.
            if (this.imageEditorInfo.RaiseImageBrowse(new CancelEventArgs()).Cancel)
            {
                return;
            }

            // The result is null when no photo was picked, and the source then stays as it was.
            var result = await MediaPicker.Default.PickPhotoAsync();
            if (result != null)
            {
                this.imageEditorInfo.UpdateImageSource(ImageSource.FromFile(result.FullPath));
            }
        }

        /// <inheritdoc/>
        public void InvalidateImageLayout()
        {
            this.imageLayout.InvalidateMeasureContent();
        }

        /// <inheritdoc/>
        public void Serialize(Stream stream)
        {
            this.imageLayout.GetSerializeData(stream);
        }

        /// <inheritdoc/>
        public void Deserialize(Stream stream)
        {
            this.imageLayout.DeserializeData(stream);
        }

        /// <inheritdoc/>
        public void SelectAnnotation(object annotationID)
        {
            this.imageLayout.SelectAnnotation(annotationID);
        }

        /// <inheritdoc/>
        internal override Size LayoutMeasure(double widthConstraint, double heightConstraint)
        {
            // Infinite constraints become 0; the area otherwise takes the whole size it is given.
            var width = double.IsFinite(widthConstraint) ? widthConstraint : 0;
            var height = double.IsFinite(heightConstraint) ? heightConstraint : 0;
            // The image layout is given the available size before it is measured.
            this.imageLayout.UpdateAvailableSize(new Size(width, height));
            this.imageLayout.Measure(width, height);
            (this.savePopup as IView)?.Measure(width, height);
            return new Size(width, height);
        }

        /// <inheritdoc/>
        internal override Size LayoutArrangeChildren(Rect bounds)
        {
            var size = this.imageLayout.DesiredSize;
            // The picture is centred. For example, a 400x300 picture in 400x600 bounds is placed
            // at (0, 150).
            this.imageLayout.Arrange(new Rect((bounds.Width - size.Width) / 2, (bounds.Height - size.Height) / 2, size.Width, size.Height));
            if (this.savePopup is IView popup)
            {
                var popupSize = popup.DesiredSize;
                // The popup is centred horizontally and rests on the bottom edge.
                popup.Arrange(new Rect((bounds.Width - popupSize.Width) / 2, bounds.Height - popupSize.Height, popupSize.Width, popupSize.Height));
            }

            return bounds.Size;
        }

        /// <summary>
        /// Gives the largest rectangle of the given width-to-height ratio that is centred in the
        /// size. Width is tried first, and height decides when the rectangle would be too tall.
        /// </summary>
        private static Rect CenteredRect(Size size, double ratio)
        {
            double width = size.Width;
            double height = width / ratio;
            if (height > size.Height)
            {
                height = size.Height;
                width = height * ratio;
            }

            return new Rect((size.Width - width) / 2, (size.Height - height) / 2, width, height);
        }

        /// <summary>Gets the size, in pixels, of the picture as it is edited (turned with the view's rotation).</summary>
        private Size GetImagePixelSize()
        {
            var size = this.imageLayout.GetOriginalImageSize();
            // Width and height are swapped for odd quarter turns: 90 and 270 give 1, -90 gives -1
            // (hence Abs), and 180 gives 0.
            return Math.Abs(this.viewRotation / 90 % 2) == 1 ? new Size(size.Height, size.Width) : size;
        }

        private void Rotate(double rotation)
        {
            // Rotations add up, so undoing by -90 brings the sum back.
            this.viewRotation += rotation;
            this.imageLayout.RotateImage(rotation, this.Width, this.Height);
            this.InvalidateImageLayout();
        }

        private void UndoRedo(EditorAction action, bool isUndo)
        {
            switch (action.Action)
            {
                case ToolbarAction.Rotate:
                    // Undo turns back by the stored angle; redo turns by it again.
                    this.Rotate(isUndo ? -action.Rotation : action.Rotation);
                    break;
                case ToolbarAction.Flip:
                    this.imageLayout.FlipImage(action.FlipDirection);
                    break;
                case ToolbarAction.Crop:
                    this.imageLayout.UndoRedoCrop(action, isUndo);
                    // A crop, undone or redone, resets the rotation sum in the same way SaveEdit
                    // does.
                    this.viewRotation = 0;
                    break;
                case ToolbarAction.Effect:
                    this.imageLayout.UndoRedoEffect(action, isUndo);
                    break;
                case ToolbarAction.Serialize:
                    this.imageLayout.UndoRedoSerialize(action, isUndo);
                    break;
                default:
                    // Any other action, such as an annotation change, goes to the annotation undo
                    // and redo.
                    this.imageLayout.UndoRedoShape(action, isUndo);
                    break;
            }

            // Every replayed action makes the image layout measure again.
            this.InvalidateImageLayout();
        }

        /// <summary>Before an undo, redo, rotate or flip: a pending crop or effect is dropped, the selected annotation is left as it is.</summary>
        private void EndPendingEdits()
        {
            this.EndModes();
            // The selection is cleared without saving, unlike the clearing in SaveEdit.
            this.imageLayout.ClearSelection();
            this.Actions.HasUnsavedEdits = false;
            this.Actions.HasUnsavedDrawnAnnotations = false;
        }

        /// <summary>Ends a pending crop (dropped) or effect (taken back).</summary>
        private void EndModes()
        {
            // Nothing of a pending crop has touched the picture yet, so clearing the rectangle is
            // enough to drop it.
            this.cropRect = null;
            if (this.currentEffect != null)
            {
                this.currentEffect = null;
                // false takes the previewed effect back out of the picture.
                this.imageLayout.EndEffect(false);
            }
        }

        /// <summary>Hands a saved edit on to the toolbars: the tick goes, and after a rotate or flip the main toolbar comes back.</summary>
        private void SaveToolbarEdit(ToolbarAction? action)
        {
            foreach (var layout in this.ToolbarLayouts)
            {
                layout.SaveEditActions(action);
            }
        }

        private void UpdateUndoRedoItems()
        {
            var toolbars = this.imageEditorInfo.Toolbars ?? new List<ImageEditorToolbar>();
            // Each button is enabled only while its stack has entries.
            ToolbarHelper.GetToolbarLayout(toolbars, "Undo")?.EnableUndoRedo(this.undoStack.Count > 0, "Undo");
            ToolbarHelper.GetToolbarLayout(toolbars, "Redo")?.EnableUndoRedo(this.redoStack.Count > 0, "Redo");
            // Reset is enabled only while there is something to undo.
            ToolbarHelper.GetToolbarLayout(toolbars, "Reset")?.EnableReset(this.undoStack.Count > 0);
        }
    }
}
