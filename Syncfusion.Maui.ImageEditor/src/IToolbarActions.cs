/*
 * Command surface of the editor: saving, flipping, rotating, cropping, zooming, z-ordering, adding
 * shapes, text and custom views, effects, undo/redo, selection and serialization. The two internal
 * settable flags record unsaved drawn annotations and unsaved edits. GetUndoStackStatus and
 * GetRedoStackStatus expose the undo and redo state as bools. ToolbarAction names the edit kinds
 * passed to the toolbar layout's save and cancel calls.
 */
using System.IO;
using System.Threading.Tasks;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.ImageEditor
{
    internal interface IToolbarActions
    {
        internal bool HasUnsavedDrawnAnnotations { get; set; }

        internal bool HasUnsavedEdits { get; set; }

        public ImageSource Source { get; }

        public ImageFileType ImageFileType { get; }

        /// <summary>
        /// All parameters are optional; a null value leaves that choice to the implementation.
        /// </summary>
        public Task Save(ImageFileType? fileType = null, string? filePath = null, string? fileName = null, Size? imageSize = null);

        public void FlipImage(ImageFlipDirection? direction = null);

        public void Undo();

        public void Redo();

        public void RotateImage();

        public void Reset(bool isSourceReset = false);

        /// <summary>
        /// Every parameter has a default, so Crop() with no arguments is a valid call.
        /// </summary>
        public void Crop(ImageCropType? cropType = null, Rect? rect = null, Point? cropRatio = null, bool isEllipse = false);

        public void SaveEdit();

        public void CancelEdit();

        public void AddShape(AnnotationShape shapeType, ImageEditorShapeSettings? shapeSettings = null);

        public void AddCustomView(View customView, ImageEditorAnnotationSettings? annotationSettings = null);

        public void ZoomTo(double zoomFactor);

        public void UpdateZIndex(bool isForward, bool isOneStep = false);

        public void EnableOrDisableZoom(bool isEnabled);

        public void SetMaximumZoomLevel(double maximumZoomLevel);

        public double GetCurrentZoomLevel();

        public void AddText(string text, ImageEditorTextSettings? textSettings = null);

        public void ApplyEffect(ImageEffect editorEffect, double? value);

        public void PushUndoStack(EditorAction editorAction, bool fromRedo = false);

        public void DeleteAnnotaion();

        public void ClearAnnotations();

        public void UpdateImageSizeChange();

        public Size GetOriginalImageSize();

        public Size GetImageRenderedSize();

        public Task<Stream> GetImageStream();

        public void ClearSelection();

        public void UpdateShapeSettings(IAnnotationView? selectedAnnotation, ImageEditorAnnotationSettings annotationSettings);

        public void StartEffect();

        public bool GetUndoStackStatus();

        public bool GetRedoStackStatus();

        public void ShowSavePopup();

        public void ShowImagePicker();

        public void InvalidateImageLayout();

        /// <summary>
        /// Serialize and Deserialize both work on a Stream the caller supplies.
        /// </summary>
        public void Serialize(Stream stream);

        public void Deserialize(Stream stream);

        /// <summary>
        /// Takes an object, matching the object-typed IAnnotationView.AnnotationId.
        /// </summary>
        public void SelectAnnotation(object annotationID);
    }

    /// <summary>
    /// Passed, as a nullable value, to IToolbarLayoutActions.SaveEditActions and CancelEditActions.
    /// </summary>
    internal enum ToolbarAction
    {
        Flip,
        Rotate,
        Shape,
        Effect,
        Crop,
        Text,
        CustomView,
        Serialize
    }
}
