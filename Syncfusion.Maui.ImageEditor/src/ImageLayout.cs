using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Threading.Tasks;
using Android.Graphics;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Platform;
using Microsoft.Maui.Layouts;
using Syncfusion.Maui.Core.Internals;

using Point = Microsoft.Maui.Graphics.Point;
using Rect = Microsoft.Maui.Graphics.Rect;
using Size = Microsoft.Maui.Graphics.Size;

namespace Syncfusion.Maui.ImageEditor
{
    internal class ImageLayout : ImageEditorLayoutBase, ITouchListener, IDoubleTapGestureListener
    {
        private IImageEditor imageEditorInfo;
        private IToolbarActions toolbarActions;
        private ImageViewExt? imageView;
        private AnnotationsLayout? annotationsLayout;
        private Size availableSize;
        private Size contentSize;

        /// <summary>
        /// Initializes a new instance of the <see cref="ImageLayout"/> class.
        /// </summary>
        /// <param name="imageEditorInfo">The image editor info.</param>
        /// <param name="toolbarActions">The toolbar actions.</param>
        internal ImageLayout(IImageEditor imageEditorInfo, IToolbarActions toolbarActions)
        {
            this.toolbarActions = toolbarActions;
            this.imageEditorInfo = imageEditorInfo;
            AddImageView(this.imageEditorInfo.Source);

            SizeChanged += OnImageLayoutSizeChanged;
        }

        void IDoubleTapGestureListener.OnDoubleTap(TapEventArgs e)
        {
            if (annotationsLayout == null)
            {
                return;
            }

            // Transform the touch point coordinates.
            Point point = GetTouchPoint(e.TapPoint);
            if (point.X < 0 || point.X > Width || point.Y < 0 || point.Y > Height)
            {
                return;
            }

            TapEventArgs args = new TapEventArgs(point, e.TapCount);
            annotationsLayout.OnDoubleTap(args);
        }

        /// <inheritdoc/>
        void ITouchListener.OnTouch(PointerEventArgs e)
        {
            if (annotationsLayout == null)
            {
                return;
            }

            // Transform the touch point coordinates.
            Point point = GetTouchPoint(e.TouchPoint);
            if (point.X < 0 || point.X > Width || point.Y < 0 || point.Y > Height)
            {
                return;
            }

            PointerEventArgs args = new PointerEventArgs(e.Id, e.Action, point);
            annotationsLayout.OnTouch(args);
        }

        /// <summary>
        /// Gets the serialization data.
        /// </summary>
        /// <param name="stream">The stream.</param>
        internal void GetSerializeData(Stream stream)
        {
            var annotations = annotationsLayout?.GetAnnotationsDetails();
            if (annotations != null)
            {
                AnnotationsData data = new();
                if (data.Annotations == null)
                {
                    data.Annotations = new List<AnnotationDetails>();
                }

                foreach (var annotation in annotations)
                {
                    if (annotation.CustomView != null)
                    {
                        continue;
                    }

                    data.Annotations?.Add(SerializationHelper.GetAnnotationData(annotation));
                }

                var serializer = new DataContractSerializer(typeof(AnnotationsData));
                if (stream != null)
                {
                    serializer.WriteObject(stream, data);
                }
            }
        }

        /// <summary>
        /// Deserializes the data.
        /// </summary>
        /// <param name="stream">The stream.</param>
        internal void DeserializeData(Stream stream)
        {
            object? data = null;
            DataContractSerializer serializer = new DataContractSerializer(typeof(AnnotationsData));
            if (stream != null && stream.Length > 0)
            {
                stream.Position = 0;
                data = serializer.ReadObject(stream);
            }

            if (data is AnnotationsData annotationsData)
            {
                var annotations = GenerateAnnotations(annotationsData);
                var resetLayout = ToolbarHelper.GetToolbarLayout(imageEditorInfo.Toolbars, "Reset");
                resetLayout?.EnableReset(true);

                // Push the annotation layout into undo stack
                EditorAction action = new EditorAction();
                action.Action = ToolbarAction.Serialize;
                action.Annotations = annotations;
                toolbarActions.PushUndoStack(action, false);
            }
        }

        /// <summary>
        /// Gets the image stream.
        /// </summary>
        /// <returns>The image as stream.</returns>
        internal async Task<Stream> GetImageStream()
        {
            ImageFileType fileType = toolbarActions.ImageFileType;
            ClearSelection();
            Bitmap? bitmap = imageView?.GetImageBitmap();
            Stream stream = NativeHelper.GetMergedStream(bitmap, annotationsLayout, fileType);
                
            // To avoid the issue(500 millisecond delay happen while click save button)
            await Task.Delay(1);
            return stream;
        }

        /// <summary>
        /// Gets the original image size.
        /// </summary>
        /// <returns>Returns the original image size.</returns>
        internal Size GetOriginalImageSize()
        {
           return imageView?.ComputeDesiredSize(double.PositiveInfinity, double.PositiveInfinity) ?? default;
        }

        /// <summary>
        /// Gets the image rendered size.
        /// </summary>
        /// <returns>Returns the image rendered size.</returns>
        internal Size GetImageRenderedSize()
        {
            // This check is applied to avoid crash when rotation operation is continuously performed.
            if (this.imageView == null)
            {
                return default;
            }

            return new Size(this.imageView.Width, this.imageView.Height);
        }

        /// <summary>
        /// Flip the image view.
        /// </summary>
        /// <param name="flipDirection">Define the flip direction</param>
        internal async void FlipImage(ImageFlipDirection flipDirection)
        {
            FlipAnimation(flipDirection);
            ClearSelection();

            if (imageView != null)
            {
                await imageView.FlipImage(flipDirection == ImageFlipDirection.Horizontal);
            }
        }

        /// <summary>
        /// Rotate the image.
        /// </summary>
        /// <param name="rotation">The rotation angle.</param>
        /// <param name="availableWidth">The available width for measuring the layout.</param>
        /// <param name="availabelHeight">The available height for measuring the layout.</param>
        internal async void RotateImage(double rotation, double availableWidth, double availabelHeight)
        {
            annotationsLayout?.TransformView(rotation, null);
            InvalidateMeasureContent();

            if (imageView == null)
            {
                return;
            }

            // Update Rotation angle
            double actualRotation = rotation;
            if ((imageView.RotationX == 180 || imageView.RotationY == 180) && !(imageView.RotationX == 180 && imageView.RotationY == 180))
            {
                actualRotation = actualRotation * -1;
            }

            imageView.Rotation = imageView.Rotation + actualRotation;
            LayoutMeasure(availableWidth, availabelHeight);

            await imageView.RotateImage(rotation);
        }

        /// <summary>
        /// Saves the image.
        /// </summary>
        /// <returns>Returns the save status of the image.</returns>
        internal async Task Save(ImageFileType fileType, string filePath, string fileName, Size? imageSize)
        {
            ClearSelection();
            Bitmap? bitmap = imageView?.GetImageBitmap();
            Stream stream = NativeHelper.GetMergedStream(bitmap, annotationsLayout, fileType, imageSize);
            await NativeHelper.SaveImage(stream, bitmap, annotationsLayout, imageEditorInfo, fileType, filePath, fileName, imageSize);

            // To avoid the issue(500 millisecond delay happen while click save button)
            await Task.Delay(1);
        }

        /// <summary>
        /// Reset the image view.
        /// </summary>
        internal void ResetView(bool isSourceChange)
        {
            if(annotationsLayout != null)
            {
                RemoveAnnotationLayout();
            }
            
            InvalidateMeasure();
            if (imageView != null)
            {
                if (imageEditorInfo.Source == null)
                {
                    RemoveImageView();
                    RemoveAnnotationLayout();
                    return;
                }

                imageView.RotationX = 0;
                imageView.RotationY = 0;
                imageView.Rotation = 0;

                if (imageView.Source != imageEditorInfo.Source)
                {
                    imageView.Source = imageEditorInfo.Source;
                }

                imageView.ResetImage(isSourceChange);

                if (isSourceChange)
                {
                    WireImageLoadedEvent();
                }
            }
            else if (imageEditorInfo.Source != null)
            {
                AddImageView(imageEditorInfo.Source);
                RemoveAnnotationLayout();
            }
        }

        internal async void ApplyEffects(ImageEffect editorEffects, double value, ImageFileType format)
        {
            if (imageView == null)
            {
                await Task.Delay(1);
                return;
            }

            string effect = editorEffects.ToString() ?? string.Empty;
            imageView.ApplyEffect(effect, value);
        }

        internal async void StartEffect()
        {
            if (imageView == null)
            {
                await Task.Delay(1);
                return;
            }

            imageView.StartEffect();
        }

        internal async void EndEffect(bool isSave)
        {
            if (imageView == null)
            {
                await Task.Delay(1);
                return;
            }

            var imageCache = imageView.EndEffect(isSave);
            if (isSave)
            {
                EditorAction action = new EditorAction();
                action.Action = ToolbarAction.Effect;
                action.CachedImage = imageCache;
                toolbarActions.PushUndoStack(action, false);
            }
        }

        internal void AddShape(AnnotationShape shapeType, ImageEditorShapeSettings? shapeSettings, AnnotationCache? cacheDetails = null)
        {
              if (annotationsLayout == null)
              {
                  AddAnnotationLayout();
              }

              annotationsLayout?.AddShape(shapeType, shapeSettings, cacheDetails);
        }

        /// <summary>
        /// Add custom view to the editor.
        /// </summary>
        /// <param name="customView">The custom view to be added in the editor</param>
        /// <param name="annotationSettings">The custom view settings</param>
        internal void AddCustomView(Controls.View customView, ImageEditorAnnotationSettings? annotationSettings, AnnotationCache? annotationCache = null)
        {
            if (annotationsLayout == null)
            {
                AddAnnotationLayout();
            }

            annotationsLayout?.AddCustomView(customView, annotationSettings, toolbarActions, annotationCache);
        }

        /// <summary>
        /// Delete the selected annotation.
        /// </summary>
        /// <param name="isDelete">The boolean value that indicates whether the annotation is deleted.</param>
        internal void DeleteAnnotation(bool isDelete, object? shapeId = null, EditorAction? editorAction = null)
        {
            if (annotationsLayout == null)
            {
                return;
            }

            toolbarActions.HasUnsavedEdits = false;
            toolbarActions.HasUnsavedDrawnAnnotations = false;
            annotationsLayout.DeleteAnnotation(isDelete, shapeId, editorAction);

            if (annotationsLayout.Children.Count == 0)
            {
                RemoveAnnotationLayout();
            }
        }

        /// <summary>
        /// Clear All annotations.
        /// </summary>
        internal void ClearAnnotations()
        {
            RemoveAnnotationLayout();
        }

        /// <summary>
        /// Reset the selected annotation.
        /// </summary>
        internal void ClearSelection(bool isSaveEdit = false)
        {
            annotationsLayout?.ClearSelection(isSaveEdit);
        }

        /// <summary>
        /// Ruset the editing of selected annotation.
        /// </summary>
        internal void ResetAnnotation()
        {
            if (annotationsLayout == null)
            {
                return;
            }

            if (annotationsLayout.ResetAnnotation())
            {
                if (annotationsLayout.Children.Count == 0)
                {
                    RemoveAnnotationLayout();
                }
            }
        }

        /// <summary>
        /// Undo or redo the shape into native shape view.
        /// </summary>
        internal void UndoRedoShape(EditorAction editorAction, bool isUndo)
        {
            if (editorAction.AnnotationCache == null)
            {
                return;
            }

            var action = editorAction.AnnotationCache.CacheAction;
            if (action == AnnotationCacheAction.AddNew || action == AnnotationCacheAction.Remove)
            {
                if ((isUndo && action == AnnotationCacheAction.AddNew) || (!isUndo && action == AnnotationCacheAction.Remove)) //remove
                {
                    DeleteAnnotation(false, editorAction.AnnotationCache.AnnotationId, editorAction);
                }
                else //add
                {
                    if (editorAction.Action == ToolbarAction.Text)
                    {
                        AddText(null, null, editorAction.AnnotationCache);
                    }
                    else if (editorAction.Action == ToolbarAction.Shape)
                    {
                        AddShape(editorAction.AnnotationCache.ShapeType, null, editorAction.AnnotationCache);
                    }
                    else if (editorAction.AnnotationCache.CustomView != null)
                    {
                        AddCustomView(editorAction.AnnotationCache.CustomView!, null, editorAction.AnnotationCache);
                    }
                }
            }
            else //edit
            {
                annotationsLayout?.UndoRedoShape(editorAction, isUndo);
            }           
        }

      /// <summary>
      /// Crop the image view based on the selection.
      /// </summary>
      /// <param name="rect">Provides the cropped selection size</param>
      /// <param name="cropType">Provides the cropping contents</param>
      /// <param name="width">Represents the editor view width</param>
      /// <param name="height">Represents the editor view height</param>
      internal async Task CropImageView(Rect rect, ImageCropType cropType, double width, double height)
      {
        ImageSource? imageSource = null;
        if (imageView == null && annotationsLayout == null)
        {
            await Task.Delay(1);
            return;
        }

        EditorAction action = new EditorAction();
        action.Action = ToolbarAction.Crop;

        if (imageView != null)
        {
            action.CachedImage = imageView.GetImageBitmap();
            imageSource = imageView.GetCroppedImageSource(annotationsLayout, rect, cropType.ToString(), toolbarActions.ImageFileType.ToString());
        }
        else
        {
            // Restrict cropping for normal annotation layout
            if (annotationsLayout == null)
            {
                await Task.Delay(1);
                return;
            }

            var imageSize = Math.Abs(Rotation / 90 % 2) == 1 ? new Size(DesiredSize.Height, DesiredSize.Width) : annotationsLayout.DesiredSize;
            using var stream = NativeHelper.GetCroppedImageStream(annotationsLayout, rect, imageSize, cropType.ToString(), toolbarActions.ImageFileType.ToString());
            var bytes = ImageEditorHelper.GetImageStreamAsBytes(stream);
            if (stream != null && stream != Stream.Null)
            {
                imageSource = ImageSource.FromStream(() => new MemoryStream(bytes));
            }
        }

        if (annotationsLayout != null)
        {
            action.Annotations = this.annotationsLayout.GetAnnotationsDetails();
            RemoveAnnotationLayout();
        }

        // Update the cache and image

        toolbarActions.PushUndoStack(action, false);
        UpdateImageSoure(imageSource);
        LayoutMeasure(width, height);
    }

        /// <summary>
        /// Apply undo and redo cropping process.
        /// </summary>
        /// <param name="editorAction">Action containing cache details (image, annotations)</param>
        /// <param name="isUndo">Define undo or redo action</param>
        internal async void UndoRedoCrop(EditorAction editorAction, bool isUndo)
        {
            // Update the empty image if annotation are added before applying crop.
            await SetImageSourceFromCache(editorAction, isUndo);

            // To measure the view properly while cropped and rotated image view undo the action.
            InvalidateMeasureContent();

            if (editorAction.Annotations != null & isUndo)
            {
                // To avoid crop resizing issue or avoid stuck while performing undo/redo operation continuously.
                await Task.Delay(50);

                if (annotationsLayout != null)
                {
                    annotationsLayout.Children.Clear();
                }

                foreach (var annotation in editorAction.Annotations)
                {
                    if (annotation.AnnotationSettings is ImageEditorTextSettings)
                    {
                        AddText(null, null, annotation);
                    }
                    else if (annotation.AnnotationSettings is ImageEditorShapeSettings)
                    {
                        AddShape(annotation.ShapeType, null, annotation);
                    }
                    else if (annotation.CustomView != null)
                    {
                        // A custom view added again first leaves its old handler.
                        var customView = annotation.CustomView;
                        if (customView != null)
                        {
                            bool isRemoved = customView?.Handler != null && customView.Handler.PlatformView != null;
                            if (isRemoved)
                            {
                                customView?.Handler?.DisconnectHandler();
                            }
                        }

                        AddCustomView(annotation.CustomView, null, annotation);
                    }
                }
            }
            else if (annotationsLayout != null)
            {
                // Remove the annotation layout if it was applied before cropping
                RemoveAnnotationLayout();
            }
        }

        /// <summary>
        /// Undo and redo serializing option.
        /// </summary>
        internal async void UndoRedoSerialize(EditorAction editorAction, bool isUndo)
        {
            if (editorAction.Annotations == null)
            {
                return;
            }

            if (isUndo)
            {
                // To avoid crop resizing issue or avoid stuck while performing undo/redo operation continuously.
                await Task.Delay(50);
                if (annotationsLayout != null)
                {
                    foreach (var annotation in editorAction.Annotations)
                    {
                        this.DeleteAnnotation(false, annotation.AnnotationId, editorAction);
                    }
                }
            }
            else
            {
                foreach (var annotation in editorAction.Annotations)
                {
                    if (annotation.AnnotationSettings is ImageEditorTextSettings)
                    {
                        this.AddText(null, null, annotation);
                    }
                    else
                    {
                        AddShape(annotation.ShapeType, null, annotation);
                        if (annotation.ShapeType == AnnotationShape.Pen)
                        {
                            // To fix the issue when add annotations from json to editor that contains ispen as 'true'. 
                            annotationsLayout?.ResetPathSelection();
                        }

                    }
                }
            }
        }

        internal void UpdateAvailableSize(Size availableSize)
        {
            if (this.availableSize != availableSize)
            {
                this.ComputeDesiredSize(availableSize.Width, availableSize.Height);
            }

            this.availableSize = availableSize;
        }

        internal Size GetContentSize()
        {
            return contentSize;
        }

        /// <summary>
        /// Apply undo and redo image effect.
        /// </summary>
        /// <param name="editorAction">Action containing cache details (image, blur, pixelize, brightness)</param>
        /// <param name="isUndo">Define undo or redo action</param>
        internal async void UndoRedoEffect(EditorAction editorAction, bool isUndo)
        {
            await SetImageSourceFromCache(editorAction, isUndo);

            // To measure the view properly while cropped and rotated image view undo the action.
            InvalidateMeasureContent();
        }

        /// <summary>
        /// Invalidate the measure content.
        /// </summary>
        internal void InvalidateMeasureContent()
        {
            InvalidateMeasure();
            LayoutMeasure(availableSize.Width, availableSize.Height);

            // Calculates the position and size of the container and its children.
            if (imageView is IView view)
            {
                view.InvalidateMeasure();
                view.InvalidateArrange();
            }
        }

        internal void AddText(string? text, ImageEditorTextSettings? textSettings, AnnotationCache? annotationCache = null)
        {
            if (annotationsLayout == null)
            {
                AddAnnotationLayout();
            }

            annotationsLayout?.AddText(text, textSettings, toolbarActions, annotationCache);
        }

        /// <summary>
        /// Update the z-index of the selected annotation.
        /// </summary>
        /// <param name="isForward">Defines forward or backward</param>
        /// <param name="isOneStep">Move the one step or last</param>
        internal void UpdateZIndex(bool isForward, bool isOneStep)
        {
            annotationsLayout?.UpdateZIndex(isForward, isOneStep);
        }

        internal void SelectAnnotation(object? annotationID)
        {
            annotationsLayout?.SelectAnnotation(annotationID);
        }

        internal override Size LayoutMeasure(double widthConstraint, double heightConstraint)
        {
            double desiredWidth = double.IsFinite(widthConstraint) ? widthConstraint : availableSize.Width;
            double desiredHeight = double.IsFinite(heightConstraint) ? heightConstraint : availableSize.Height;

            desiredWidth = desiredWidth > 0 ? desiredWidth : 0;
            desiredHeight = desiredHeight > 0 ? desiredHeight : 0;

            // Perform the Width and Height swap for View when rotating image and taking the availableSize with respect to Layout.
            if (imageView != null && imageView.Rotation != 0 && Math.Abs(imageView.Rotation / 90 % 2) == 1)
            {
                var temp = desiredHeight;
                desiredHeight = desiredWidth;
                desiredWidth = temp;
            }

            Size measureSize = new(desiredWidth, desiredHeight);
            foreach (IView child in Children)
            {
                if (child is ImageViewExt view)
                {
                    contentSize = measureSize = child.Measure(desiredWidth, desiredHeight);

                    //'measureSize' is re-calculated while rotating image. 
                    // This is done to perform the containerSize Height and Width swap during Rotation while sending measureSize to Children.
                    if (imageView != null && imageView.Rotation != 0 && Math.Abs(imageView.Rotation / 90 % 2) == 1)
                    {
                        var measuredHeight = measureSize.Height;
                        measureSize.Height = measureSize.Width;
                        measureSize.Width = measuredHeight;
                        contentSize = measureSize;
                    }
                }
                else
                {
                    child.Measure(measureSize.Width, measureSize.Height);
                }
            }

            return measureSize;
        }

        internal override Size LayoutArrangeChildren(Rect bounds)
        {
            foreach(IView child in Children)
            {
                child.Arrange(new Rect(0, 0, bounds.Width, bounds.Height));
            }

            return bounds.Size;
        }

        protected override ILayoutManager CreateLayoutManager()
        {
            return new ImageEditorLayoutManager(this);
        }

        /// <summary>
        /// Wire up the image loaded event.
        /// </summary>
        private void WireImageLoadedEvent()
        {
            if (imageView == null)
            {
                return;
            }

#if ANDROID
            imageView.ImageLoaded -= OnImageLoaded;
            imageView.ImageLoaded += OnImageLoaded;
#endif
        }

        /// <summary>
        /// Add the image view to the layout.
        /// </summary>
        /// <param name="imageSource">The image source to be added in the layout</param>
        private void AddImageView(ImageSource? imageSource)
        {
            if (imageSource != null)
            {
                this.imageView = new ImageViewExt
                {
                    Source = imageSource,
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center
                };

                WireImageLoadedEvent();
                Add(imageView);
            }
        }

        /// <summary>
        /// Post the image loaded event.
        /// </summary>
        private void OnImageLoaded(object? sender, EventArgs e)
        {
            if (imageView != null)
            {
#if ANDROID
                this.imageView.ImageLoaded -= OnImageLoaded;
#endif
                this.imageEditorInfo.RaiseImageLoaded();
            }
        }

        /// <summary>
        /// Giving the flip action.
        /// </summary>
        private void FlipAnimation(ImageFlipDirection flipDirection)
        {
            ImageFlipDirection imageFlip = flipDirection;

            bool isImageUpdated = false;
            double originalScaleX = ScaleX;
            double originalScaleY = ScaleY;

            // Flip animation
            this.Animate("FlipAnimation", (value) =>
            {
                double mainValue;
                if (value < 1)
                {
                    mainValue = 1 - value;
                }
                else
                {
                    if (!isImageUpdated) //to modify while complete the first flip operation
                    {
                        if (imageView != null)
                        {
                            if (imageFlip == ImageFlipDirection.Vertical)
                            {
                                imageView.RotationX = (imageView.RotationX == 0 ? 180 : 0);
                            }
                            else
                            {
                                imageView.RotationY = (imageView.RotationY == 0 ? 180 : 0);
                            }
                        }

                        annotationsLayout?.TransformView(0, flipDirection);

                        isImageUpdated = true;
                    }

                    mainValue = value - 1;
                }
               
                if (flipDirection == ImageFlipDirection.Vertical)
                {
                    ScaleY = mainValue;
                }
                else
                {
                    ScaleX = mainValue;
                }
            }, 0, 2, 16, 250, easing: null, (value, finished) =>
                {
                    ScaleX = originalScaleX;
                    ScaleY = originalScaleY;
                });
        }

        /// <summary>
        /// Update the image source of the image view.
        /// </summary>
        /// <param name="imageSource">The image source.</param>
        private void UpdateImageSoure(ImageSource? imageSource)
        {
            if (imageSource == null)
            {
                return;
            }

            if (imageView == null)
            {
                AddImageView(imageSource);
            }
            else
            {
                imageView.Source = imageSource;
            }


            if (imageView != null)
            {
                imageView.Rotation = 0;
                imageView.RotationX = 0;
                imageView.RotationY = 0;
            }
        }

        /// <summary>
        /// Set image source from cache for undo and redo.
        /// </summary>
        private async Task SetImageSourceFromCache(EditorAction editorAction, bool isUndo)
        {
            if (imageView == null)
            {
                await Task.Delay(1);
                return;
            }

            Bitmap oldImage = imageView.GetImageBitmap();
            if (editorAction.CachedImage != null)
            {
                imageView.SetNativeImage(editorAction.CachedImage);
            }
            else
            {
                UpdateImageView();
            }

            //Update cache for undo or redo action other than crop;
            editorAction.CachedImage = oldImage;
        }

        private void OnImageLayoutSizeChanged(object? sender, EventArgs e)
        {
            if(this.IsLoaded)
            {
                this.toolbarActions.UpdateImageSizeChange();
            }
        }

        /// <summary>
        /// Remove the annotation layout.
        /// </summary>
        private void RemoveAnnotationLayout()
        {
            if (Children.Contains(annotationsLayout))
            {
                Remove(annotationsLayout);
            }

            annotationsLayout?.ClearSelection();
            annotationsLayout = null;
        }

        /// <summary>
        /// Remove the image view.
        /// </summary>
        private void RemoveImageView()
        {
            if (Children.Contains(imageView))
            {
                Remove(imageView);
            }

            this.imageView = null;
        }

        /// <summary>
        /// Update the source for the image view.
        /// </summary>
        private void UpdateImageView()
        {
            if (imageView == null)
            {
                return;
            }

            if (imageEditorInfo.Source != null)
            {
                imageView.Source = imageEditorInfo.Source;
            }
            else
            {
                RemoveImageView();
            }
        }

        /// <summary>
        /// Add the annotation layout.
        /// </summary>
        private void AddAnnotationLayout()
        {
            annotationsLayout = new AnnotationsLayout(imageEditorInfo, toolbarActions);
            Add(annotationsLayout);
        }
       
        /// <summary>
        /// Transform the touch point coordinates to image layout coordinates.
        /// </summary>
        /// <param name="originalPoint">Represents the original touch point.</param>
        /// <returns>Returns transformed Point.</returns>
        private Point GetTouchPoint(Point originalPoint)
        {
            Point point = new Point();
            var zoomLevel = toolbarActions.GetCurrentZoomLevel();
            point.X = originalPoint.X / zoomLevel;
            point.Y = originalPoint.Y / zoomLevel;

            var xOffset = zoomLevel == 1 ? Frame.X : TranslationX != 0 ? 0 : (availableSize.Width - (Width * zoomLevel)) / 2;
            var yOffset = zoomLevel == 1 ? Frame.Y : TranslationY != 0 ? 0 : (availableSize.Height - (Height * zoomLevel)) / 2;
            point.X -= xOffset;
            point.Y -= yOffset;
            return point;
        }

        /// <summary>
        /// Generate the annotation from the serialized data.
        /// </summary>
        /// <param name="data">Represents the serialized details</param>
        private List<AnnotationCache>? GenerateAnnotations(AnnotationsData data)
        {
            if (data == null || data.Annotations == null)
            {
                return null;
            }

            var cache = new List<AnnotationCache>();
            foreach (var annotation in data.Annotations)
            {
                var annotationCache = SerializationHelper.GetAnnotationCache(annotation);

                if (annotation.AnnotationType == AnnotationShape.Text)
                {
                    AddText(null, null, annotationCache);
                }
                else
                {
                    AddShape(annotationCache.ShapeType, null, annotationCache);
                    if (annotation.AnnotationType == AnnotationShape.Pen)
                    {
                        // To fix the issue when add annotations from json to editor that contains ispen as 'true'. 
                        annotationsLayout?.ResetPathSelection();
                    }
                }

                cache.Add(annotationCache);
            }

            return cache;
        }
    }
}
