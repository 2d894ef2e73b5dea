using Microsoft.Maui;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Core.Internals;
using Syncfusion.Maui.Core.Localization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Syncfusion.Maui.Themes;
using Microsoft.Maui.Platform;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// The SfImageEditor allows users to crop and annotate images and also save the edited image to the specified folder or stream.
    /// </summary>
    public class SfImageEditor : SfView, IImageEditor, IKeyboardListener, IParentThemeElement
    {
        /// <summary>
        /// Bindable property for <see cref="Source"/> property.
        /// </summary>
        public static readonly BindableProperty SourceProperty =
            BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(SfImageEditor), null, BindingMode.TwoWay, null, OnSourceChanged);

        /// <summary>
        /// Bindable property for <see cref="AllowZoom"/> property.
        /// </summary>
        public static readonly BindableProperty AllowZoomProperty =
            BindableProperty.Create(nameof(AllowZoom), typeof(bool), typeof(SfImageEditor), true, BindingMode.TwoWay, null, OnAllowZoomPropertyChanged);

        /// <summary>
        /// Bindable property for <see cref="MaximumZoomLevel"/> property.
        /// </summary>
        public static readonly BindableProperty MaximumZoomLevelProperty =
            BindableProperty.Create(nameof(MaximumZoomLevel), typeof(double), typeof(SfImageEditor), 4.0, BindingMode.TwoWay, null, OnMaximumZoomLevelPropertyChanged);

        /// <summary>
        /// Bindable property for <see cref="ZoomLevel"/> property.
        /// </summary>
        public static readonly BindableProperty ZoomLevelProperty =
            BindableProperty.Create(nameof(ZoomLevel), typeof(double), typeof(SfImageEditor), 1.0, BindingMode.TwoWay, null, OnZoomLevelPropertyChanged);

        /// <summary>
        /// Bindable property for <see cref="ShowToolbar"/> property.
        /// </summary>
        public static readonly BindableProperty ShowToolbarProperty =
            BindableProperty.Create(nameof(ShowToolbar), typeof(bool), typeof(SfImageEditor), true, BindingMode.TwoWay, null, OnShowToolbarPropertyChanged);

        /// <summary>
        /// Bindable property for <see cref="SelectionStroke"/> property.
        /// </summary>
        public static readonly BindableProperty SelectionStrokeProperty =
            BindableProperty.Create(nameof(SelectionStroke), typeof(Brush), typeof(SfImageEditor), Brush.White, BindingMode.TwoWay);

        /// <summary>
        /// Bindable property for <see cref="Toolbars"/> property.
        /// </summary>
        public static readonly BindableProperty ToolbarsProperty =
            BindableProperty.Create(nameof(Toolbars), typeof(List<ImageEditorToolbar>), typeof(SfImageEditor), null, BindingMode.TwoWay, null, null, null, null, (bindable) => ToolbarHelper.InitializeToolbarItems());

        /// <summary>
        /// Bindable property for <see cref="ToolbarSettings"/> property.
        /// </summary>
        public static readonly BindableProperty ToolbarSettingsProperty =
            BindableProperty.Create(nameof(ToolbarSettings), typeof(ImageEditorToolbarSettings), typeof(SfImageEditor), null, BindingMode.TwoWay, null, OnToolbarSettingsPropertyChanged, null, null, (bindable) => new ImageEditorToolbarSettings());

        /// <summary>
        /// Bindable property for <see cref="AutoGenerateToolbarItems"/> property.
        /// </summary>
        public static readonly BindableProperty AutoGenerateToolbarItemsProperty =
            BindableProperty.Create(nameof(AutoGenerateToolbarItems), typeof(bool), typeof(SfImageEditor), null, BindingMode.TwoWay, null, null, null, null, (bindable) => true);

        /// <summary>
        /// Bindable property for <see cref="ImageEditorBackground"/> property.
        /// </summary>
        internal static readonly BindableProperty ImageEditorBackgroundProperty =
            BindableProperty.Create(nameof(ImageEditorBackground), typeof(Color), typeof(SfImageEditor), null, BindingMode.TwoWay, null, OnImageEditorBackgroundChanged, defaultValueCreator: (bindable) => Color.FromArgb("#E7E0EC"));

        /// <summary>
        /// Bindable property for <see cref="TooltipBackground"/> property.
        /// </summary>
        internal static readonly BindableProperty TooltipBackgroundProperty =
        BindableProperty.Create(nameof(TooltipBackground), typeof(Color), typeof(SfImageEditor), null, BindingMode.TwoWay, null, OnTooltipPropertyChanged, null, null, (bindable) => Colors.Black);

        /// <summary>
        /// Bindable property for <see cref="TooltipTextColor"/> property.
        /// </summary>
        internal static readonly BindableProperty TooltipTextColorProperty =
            BindableProperty.Create(nameof(TooltipTextColor), typeof(Color), typeof(SfImageEditor), null, BindingMode.TwoWay, null, OnTooltipPropertyChanged, null, null, (bindable) => Colors.White);

        /// <summary>
        /// Bindable property for <see cref="TooltipTextSize"/> property.
        /// </summary>
        internal static readonly BindableProperty TooltipTextSizeProperty =
            BindableProperty.Create(nameof(TooltipTextSize), typeof(double), typeof(SfImageEditor), null, BindingMode.TwoWay, null, OnTooltipPropertyChanged, null, null, (bindable) => 12d);

        private IToolbarActions? toolbarActions;

        private TooltipHelper? tooltipHelper;

        private bool isTabCycleRetried;

        /// <summary>
        /// Initializes a new instance of the <see cref="SfImageEditor" /> class.
        /// </summary>
        public SfImageEditor()
        { 
            LicenseHelper.ValidateLicense(this);
            ThemeElement.InitializeThemeResources(this, "SfImageEditorTheme");
            LocalizationResourceAccessor.InitializeDefaultResource("Syncfusion.Maui.ImageEditor.Resources.SfImageEditor");
            this.SetDynamicResources();
            this.BackgroundColor = this.ImageEditorBackground;
            this.ToolbarSettings.Parent = this; 
            this.MinimumHeightRequest = 100;
            this.MinimumWidthRequest = 100;            
            this.AddKeyboardListener(this);
        }

        /// <summary>
        /// Occurs when the image saving.
        /// </summary>
        public event EventHandler<ImageSavingEventArgs>? ImageSaving;

        /// <summary>
        /// Occurs when the image saved.
        /// </summary>
        public event EventHandler<ImageSavedEventArgs>? ImageSaved;

        /// <summary>
        /// Occurs before reset the edited image in the editor.
        /// </summary>
        public event EventHandler<CancelEventArgs>? BeginReset;

        /// <summary>
        /// Occurs when the internal image loaded.
        /// </summary>
        public event EventHandler<EventArgs>? ImageLoaded;

        /// <summary>
        /// Occurs when an annotation has been selected.
        /// </summary>
        public event EventHandler<AnnotationSelectedEventArgs>? AnnotationSelected;

        /// <summary>
        /// Occurs when an annotation has been unselected.
        /// </summary>
        public event EventHandler<AnnotationUnselectedEventArgs>? AnnotationUnselected;

        /// <summary>
        /// Occurs when load new image.
        /// </summary>
        public event EventHandler<CancelEventArgs>? BrowseImage;

        /// <summary>
        /// Occurs when the toolbar items has been selected.
        /// </summary>
        public event EventHandler<ToolbarItemSelectedEventArgs>? ToolbarItemSelected;

        /// <summary>
        /// Occurs when the save picker is opening.
        /// </summary>
        public event EventHandler<CancelEventArgs>? SavePickerOpening;

        /// <summary>
        /// Gets or sets the image/source to load and edit in the image editor.
        /// Supports several image formats: Png, Jpg, Jpeg, Bmp, Gif, Tif, Tiff, and Ico.
        /// </summary>
        /// <value>
        /// A <see cref="ImageSource"/> value representing the image to load and edit.
        /// This property supports both binding and directly setting the image.
        /// </value>
        public ImageSource? Source
        {
            get
            {
                return (ImageSource)this.GetValue(SourceProperty);
            }

            set
            {
                this.SetValue(SourceProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether zooming is enabled for image.
        /// </summary>
        /// <value><c>true</c> if zooming is enabled for image; otherwise <c>false</c>, Default value is <c>true</c>, </value>
        /// <remarks>To enable or disable user interaction.</remarks>
        public bool AllowZoom
        {
            get
            {
                return (bool)this.GetValue(AllowZoomProperty);
            }

            set
            {
                this.SetValue(AllowZoomProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the maximum scale to which an image can be zoomed.The range of values is 0.9 to infinity.
        /// </summary>
        /// <value>The default value is 4.0.</value>
        public double MaximumZoomLevel
        {
            get
            {
                return (double)this.GetValue(MaximumZoomLevelProperty);
            }

            set
            {
                this.SetValue(MaximumZoomLevelProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the current zoom level value.
        /// </summary>
        /// <value>The default value is 1.0.</value>
        public double ZoomLevel
        {
            get
            {
                return (double)this.GetValue(ZoomLevelProperty);
            }

            set
            {
                this.SetValue(ZoomLevelProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the toolbar should be shown or hidden.
        /// </summary>
        /// <value>
        /// <c>true</c> if toolbar is displayed; <c>false</c> if toolbar is hidden.
        /// The default value is <c>true</c>.
        /// </value>
        public bool ShowToolbar
        {
            get
            {
                return (bool)this.GetValue(ShowToolbarProperty);
            }

            set
            {
                this.SetValue(ShowToolbarProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the brush to use when drawing the selection stroke of the entire editing window.
        /// </summary>
        public Brush? SelectionStroke
        {
            get
            {
                return (Brush)this.GetValue(SelectionStrokeProperty);
            }

            set
            {
                this.SetValue(SelectionStrokeProperty, value);
            }
        }

        /// <summary>
        /// Gets the rendered size of the original image within the image editor.
        /// </summary>
        public Size ImageRenderedSize => this.toolbarActions?.GetImageRenderedSize() ?? new Size();

        /// <summary>
        /// Gets the original size of the image in the image editor.
        /// </summary>
        public Size OriginalImageSize => this.toolbarActions?.GetOriginalImageSize() ?? new Size();

        /// <summary>
        /// Gets a value indicating whether the image is edited, which means, the image taken is different from the original one or not.
        /// </summary>
        public bool IsImageEdited
        {
            get
            {
                if (this.toolbarActions != null)
                    return this.toolbarActions.GetUndoStackStatus();
                return false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether there are drawing annotations that have not been saved.
        /// </summary>
        /// <value>
        /// <c>true</c> if there are unsaved drawing annotations; otherwise, <c>false</c>.
        /// </value>
        public bool HasUnsavedDrawnAnnotations
        {
            get
            {
                return this.toolbarActions?.HasUnsavedDrawnAnnotations ?? false;
            }
        }

        /// <summary>
        /// Gets a value indicating whether the image has unsaved edits.
        /// </summary>
        /// <value>
        /// <c>true</c> if there are unsaved image edits; otherwise, <c>false</c>.
        /// </value>
        public bool HasUnsavedEdits
        {
            get
            {
                return this.toolbarActions?.HasUnsavedEdits ?? false;
            }
        }

        /// <summary>
        /// Gets or sets the toolbar items, it's used to generate the toolbar items.
        /// </summary>
        public List<ImageEditorToolbar>? Toolbars
        {
            get
            {
                return (List<ImageEditorToolbar>)this.GetValue(ToolbarsProperty);
            }

            set
            {
                this.SetValue(ToolbarsProperty, value);
            }
        }

        /// <summary>
        /// Gets the Toolbar Settings is used to customize the toolbar UI.
        /// </summary>
        public ImageEditorToolbarSettings? ToolbarSettings
        {
            get
            {
                return (ImageEditorToolbarSettings)this.GetValue(ToolbarSettingsProperty);
            }

            set
            {
                this.SetValue(ToolbarSettingsProperty, value);
            }
        }


        /// <summary>
        /// Gets or sets a value indicating whether the editor should display the default toolbar.
        /// </summary>
        /// <value><c>true</c> to display default toolbar; otherwise, <c>false</c>. The default value is <c>true</c>.</value>
        public bool AutoGenerateToolbarItems
        {
            get
            {
                return (bool)this.GetValue(AutoGenerateToolbarItemsProperty);
            }

            set
            {
                this.SetValue(AutoGenerateToolbarItemsProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the background of the image editor.
        /// </summary>
        internal Color ImageEditorBackground
        {
            get
            {
                return (Color)this.GetValue(ImageEditorBackgroundProperty);
            }
            set
            {
                this.SetValue(ImageEditorBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the background of the tooltip.
        /// </summary>
        internal Color TooltipBackground
        {
            get
            {
                return (Color)this.GetValue(TooltipBackgroundProperty);
            }
            set
            {
                this.SetValue(TooltipBackgroundProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the text color of the tooltip.
        /// </summary>
        internal Color TooltipTextColor
        {
            get
            {
                return (Color)this.GetValue(TooltipTextColorProperty);
            }
            set
            {
                this.SetValue(TooltipTextColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the font size of the tooltip text.
        /// </summary>
        internal double TooltipTextSize
        {
            get
            {
                return (double)this.GetValue(TooltipTextSizeProperty);
            }
            set
            {
                this.SetValue(TooltipTextSizeProperty, value);
            }
        }

        /// <summary>
        /// Gets the background brush of the image editor.
        /// </summary>
        Brush IImageEditor.EditorBackground => this.Background == Brush.Default ? this.BackgroundColor : this.Background;

        /// <summary>
        /// Gets a value indicating whether the effective flow direction is right to left.
        /// </summary>
        bool IImageEditor.IsRTL => ImageHelper.GetEffectiveFlowDirection(this) == FlowDirection.RightToLeft;

        /// <summary>
        /// Saves the edited image to the device. The image will be saved with the default format, file name, and file path.
        /// </summary>
        public async void Save(ImageFileType? fileType = null, string? filePath = null, string? fileName = null, Size? imageSize = null)
        {
            // Can't save when the toolbar actions is null.
            if (this.toolbarActions == null)
                return;

            // Storage write permission is requested only below Android API level 33.
#if ANDROID
            if ((int)Android.OS.Build.VERSION.SdkInt < 33)
            {
                var status = await Permissions.RequestAsync<Permissions.StorageWrite>();
                if (status == PermissionStatus.Granted)
                {
                    await this.toolbarActions.Save(fileType, filePath, fileName, imageSize);
                }
            }
            else
#endif
            {
                await this.toolbarActions.Save(fileType, filePath, fileName, imageSize);
            }
        }

        /// <summary>
        /// Flips the image based on the provided flip direction, which is determined by combining the <see cref="ImageFlipDirection.Horizontal"/>
        /// and <see cref="ImageFlipDirection.Vertical"/> flip directions.
        /// </summary>
        /// <param name="flipDirection">The flip direction, which can be a combination of <see cref="ImageFlipDirection.Horizontal"/> and <see cref="ImageFlipDirection.Vertical"/>.</param>
        public void Flip(ImageFlipDirection flipDirection)
        {
            this.toolbarActions?.FlipImage(flipDirection);
        }

        /// <summary>
        /// Rotates the image editor's image 90 degree in clockwise.
        /// </summary>
        public void Rotate()
        {
            this.toolbarActions?.RotateImage();
        }

        /// <summary>
        /// Resets all edited elements.
        /// </summary>
        public void Reset()
        {
            this.toolbarActions?.Reset(false);
        }

        /// <summary>
        /// Undo the recent operation done to the image.
        /// </summary>
        public void Undo()
        {
            this.toolbarActions?.Undo();
        }

        /// <summary>
        /// Redo the recent operation undone from the image.
        /// </summary>
        public void Redo()
        {
            this.toolbarActions?.Redo();
        }
        /// <summary>
        /// Adds the shape as an annotation.
        /// </summary>
        /// <param name="shapeType">Specified the <see cref="AnnotationShape"/> value.</param>
        /// <param name="shapeSettings">The <see cref="ImageEditorShapeSettings"/> settings for the annotation.</param>
        public void AddShape(AnnotationShape shapeType, ImageEditorShapeSettings? shapeSettings = null)
        {
            this.toolbarActions?.AddShape(shapeType, shapeSettings);
        }

        /// <summary>
        /// Adds the custom view as an annotation.
        /// </summary>
        /// <param name="view">The view to be added as an annotation.</param>
        /// <param name="annotationSettings">The <see cref="ImageEditorAnnotationSettings"/> settings for the custom view.</param>
        public void AddCustomAnnotationView(View view, ImageEditorAnnotationSettings? annotationSettings = null)
        {
            this.toolbarActions?.AddCustomView(view, annotationSettings);
        }

        /// <summary>
        /// Clears all the annotations.
        /// </summary>
        public void ClearAnnotations()
        {
            this.toolbarActions?.ClearAnnotations();
        }

        /// <summary>
        /// Deletes the current selected annotation.
        /// </summary>    
        public void DeleteAnnotation()
        {
            this.toolbarActions?.DeleteAnnotaion();
        }

        /// <summary>
        /// Crops the editor image based on <see cref="ImageCropType"/>.
        /// </summary>
        /// <param name="cropType">The <see cref="ImageCropType"/> is crop type.</param>
        public void Crop(ImageCropType cropType = ImageCropType.Free)
        {
            this.toolbarActions?.Crop(cropType);
        }

        /// <summary>
        /// Crops the editor image based on the specified aspect ratio.
        /// </summary>
        /// <param name="xRatio">The width aspect ratio.</param>
        /// <param name="yRatio">The height aspect ratio.</param>
        public void Crop(double xRatio, double yRatio)
        {
            this.toolbarActions?.Crop(null, null, new Point(xRatio, yRatio), false);
        }

        /// <summary>
        /// Crops the editor image based on the specified bounds.
        /// </summary>
        /// <param name="cropBounds">The crop bounds that has to be cropped.</param>
        /// <param name="isEllipse">The bool value to indicate whether the image has to be cropped as ellipse.</param>
        public void Crop(Rect cropBounds, bool isEllipse = false)
        {
            this.toolbarActions?.Crop(null, cropBounds, null, isEllipse);
        }

        /// <summary>
        /// Save the editing actions that has done just before this.
        /// </summary>
        public void SaveEdits()
        {
            this.toolbarActions?.SaveEdit();
        }

        /// <summary>
        /// Cancel the editing actions that has done just before this.
        /// </summary>
        public void CancelEdits()
        {
            this.toolbarActions?.CancelEdit();
        }

        /// <summary>
        ///  Applies a given effect to the editor image.
        /// </summary>
        /// <param name="imageEffect">The effect type.</param>
        /// <param name="effectValue">The effect values</param>
        public void ImageEffect(ImageEffect imageEffect, double? effectValue = null)
        {
            this.toolbarActions?.ApplyEffect(imageEffect, effectValue);
        }

        /// <summary>
        /// Adds a text annotation to the image editor, allowing customization only through the properties provided by <see cref="ImageEditorTextSettings"/> property.
        /// </summary>
        /// <param name="text">The text of the annotation.</param>
        /// <param name="textSettings">The settings to customize the text annotation.</param>
        public void AddText(string text = "", ImageEditorTextSettings? textSettings = null)
        {
            this.toolbarActions?.AddText(text, textSettings);
        }

        /// <summary>
        /// Gets the image edited stream, which will provide the image that has been edited for the actions that were performed after the image was loaded.
        /// </summary>
        /// <returns>The edited image stream.</returns>
        public async Task<Stream> GetImageStream()
        {
            if (this.toolbarActions == null)
            {
                return Stream.Null;
            }

            return await this.toolbarActions.GetImageStream();
        }

        /// <summary>
        /// Sets the visibility of the toolbar item.
        /// </summary>
        /// <param name="name">The name of the toolbar item.</param>
        /// <param name="isVisible">The visibility of the toolbar item.</param>
        public void SetToolbarItemVisibility(string name, bool isVisible = true)
        {
            if (string.IsNullOrEmpty(name) || this.Toolbars == null)
            {
                return;
            }

            foreach (ImageEditorToolbar imageEditorToolbar in this.Toolbars)
            {
                if (imageEditorToolbar.ToolbarItems == null)
                {
                    continue;
                }

                ToolbarHelper.SetToolbarItemVisibility(name, isVisible, imageEditorToolbar);
            }
        }

        /// <summary>
        /// Brings the selected annotation to the front of the z-axis.
        /// </summary>
        public void BringToFront()
        {
            this.toolbarActions?.UpdateZIndex(true);
        }

        /// <summary>
        /// Sends the selected annotation to the Back of the z-axis.
        /// </summary>
        public void SendToBack()
        {
            this.toolbarActions?.UpdateZIndex(false);
        }

        /// <summary>
        /// Brings the selected annotation one step forward in the z-axis.
        /// </summary>
        public void BringForward()
        {
            this.toolbarActions?.UpdateZIndex(true, true);
        }

        /// <summary>
        /// Sends the selected annotation one step backward in the z-axis.
        /// </summary>
        public void SendBackward()
        {
            this.toolbarActions?.UpdateZIndex(false, true);
        }

        /// <summary>
        /// Serializes the current state of the <see cref="SfImageEditor"/> to the provided stream, including the image and its annotations.
        /// </summary>
        /// <param name="stream">The stream to which the serialized data will be written.</param>
        public void Serialize(Stream stream)
        {
            this.toolbarActions?.Serialize(stream);
        }

        /// <summary>
        /// Deserializes the state of the <see cref="SfImageEditor"/> from the provided stream, including the image and its annotations.
        /// </summary>
        /// <param name="stream">The stream from which the serialized data will be read.</param>
        public void Deserialize(Stream stream)
        {
            this.toolbarActions?.Deserialize(stream);
        }

        /// <summary>
        /// Method to select an annotation.
        /// </summary>
        /// <param name="annotationId">The annotationId of the annotation to be selected.</param>
        /// <remarks>
        /// If the annotationId is null, clear any current selection.
        /// </remarks>
        public void SelectAnnotation(object? annotationId = null)
        {
            this.toolbarActions?.SelectAnnotation(annotationId);
        }

        /// <summary>
        /// Handles the event that is raised when the binding context of an object changes.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();

            if (this.ToolbarSettings != null)
            {
                this.ToolbarSettings.BindingContext = this.BindingContext;
            }

            if (this.Toolbars != null && Toolbars.Count > 0)
            {
                foreach (ImageEditorToolbar toolbar in Toolbars)
                {
                    toolbar.BindingContext = this.BindingContext;
                }
            }
        }

        /// <summary>
        /// Invoked when the source property is changed.
        /// </summary>
        private static void OnSourceChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SfImageEditor imageEditor && imageEditor.toolbarActions != null)
            {
                imageEditor.toolbarActions?.Reset(isSourceReset: true);
            }
        }

        /// <summary>
        /// Invokes while the <see cref="ZoomLevel"/> is changed.
        /// </summary>
        private static void OnZoomLevelPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfImageEditor imageEditor || imageEditor.toolbarActions == null ||
                !imageEditor.AllowZoom)
            {
                return;
            }

            double newZoomLevel = (double)newValue;
            imageEditor.toolbarActions.ZoomTo(newZoomLevel);
        }

        /// <summary>
        /// Invokes while the <see cref="AllowZoom"/> is changed.
        /// </summary>
        private static void OnAllowZoomPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfImageEditor imageEditor || imageEditor.toolbarActions == null)
                return;

            imageEditor.toolbarActions.EnableOrDisableZoom((bool)newValue);
        }

        /// <summary>
        /// Invokes while the <see cref="MaximumZoomLevel"/> is changed.
        /// </summary>
        private static void OnMaximumZoomLevelPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfImageEditor imageEditor || imageEditor.toolbarActions == null)
                return;

            imageEditor.toolbarActions.SetMaximumZoomLevel((double)newValue);
        }

        /// <summary>
        /// Invokes when <see cref="ShowToolbarProperty"/> is changed.
        /// </summary>
        private static void OnShowToolbarPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfImageEditor imageEditor || imageEditor.toolbarActions == null)
                return;

            if (!(bool)newValue)
            {
                var toolbarLayouts = imageEditor.Children.OfType<ToolbarLayout>().ToList();
                if (toolbarLayouts != null)
                {
                    foreach (var toolbarLayout in toolbarLayouts)
                    {
                        // Remove the toolbar layout from children collection.
                        imageEditor.Children.Remove(toolbarLayout);
                    }
                }

                // Release the tooltip helper.
                if (imageEditor.tooltipHelper != null)
                {
                    imageEditor.tooltipHelper = null;
                }
            }
            else
            {
                // Initialize the toolbar and tooltip again.
                imageEditor.InitializeToolbars(imageEditor.toolbarActions!);
            }
        }

        /// <summary>
        /// Invokes when <see cref="ImageEditorBackground"/> property is changed.
        /// </summary>
        private static void OnImageEditorBackgroundChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SfImageEditor imageEditor)
            {
                imageEditor.BackgroundColor = imageEditor.ImageEditorBackground;
            }
        }

        /// <summary>
        /// Invokes when the <see cref="TooltipBackground"/>, <see cref="TooltipTextColor"/> or <see cref="TooltipTextSize"/> property is changed.
        /// </summary>
        private static void OnTooltipPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is SfImageEditor imageEditor)
            {
                imageEditor.InitializeTooltip();
            }
        }

        /// <summary>
        /// Invokes when the <see cref="ToolbarSettings"/> property is changed.
        /// </summary>
        private static void OnToolbarSettingsPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (bindable is not SfImageEditor editor || editor.toolbarActions == null)
                return;

            // Unwire old settings
            if (oldValue is ImageEditorToolbarSettings oldSettings)
            {
                oldSettings.PropertyChanged -= editor.OnToolbarSettingsPropertyChanged;
                oldSettings.TextStyle.PropertyChanged -= editor.OnToolbarSettingsPropertyChanged;
                oldSettings.Parent = null;
            }

            // Wire new settings
            if (newValue is ImageEditorToolbarSettings newSettings)
            {
                newSettings.Parent = editor;
                newSettings.PropertyChanged += editor.OnToolbarSettingsPropertyChanged;
                newSettings.TextStyle.PropertyChanged += editor.OnToolbarSettingsPropertyChanged;
                SetInheritedBindingContext(newSettings, editor.BindingContext);
                editor.UpdateToolbarSettingsChange();
                editor.WireToolbarPropertyChange();
            }
        }

        /// <summary>
        /// Occurs when the image saving.
        /// </summary>
        /// <param name="eventArgs">The arguments of the event.</param>
        ImageSavingEventArgs IImageEditor.RaiseImageSaving(ImageSavingEventArgs eventArgs)
        {
            ImageSaving?.Invoke(this, eventArgs);
            return eventArgs;
        }

        /// <summary>
        /// Occurs when the image saved.
        /// </summary>
        /// <param name="eventArgs">The arguments of the event.</param>
        void IImageEditor.RaiseImageSaved(ImageSavedEventArgs eventArgs)
        {
            this.toolbarActions?.ShowSavePopup();
            ImageSaved?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Occurs before reset the image.
        /// </summary>
        /// <param name="cancelEventArgs">The arguments of the event.</param>
        CancelEventArgs IImageEditor.RaiseBeginReset(CancelEventArgs cancelEventArgs)
        {
            BeginReset?.Invoke(this, cancelEventArgs);
            return cancelEventArgs;
        }

        /// <summary>
        /// Occurs when load new image in image editor.
        /// </summary>
        /// <param name="cancelEventArgs">The arguments of the event.</param>
        CancelEventArgs IImageEditor.RaiseImageBrowse(CancelEventArgs cancelEventArgs)
        {
            BrowseImage?.Invoke(this, cancelEventArgs);
            return cancelEventArgs;
        }

        /// <summary>
        /// Occurs when saving picker is opening.
        /// </summary>
        /// <returns>Returns <c>true</c> if the save picker should not open.</returns>
        bool IImageEditor.RaiseSavePickerOpening()
        {
            if (SavePickerOpening != null)
            {
                var eventArgs = new CancelEventArgs();
                SavePickerOpening?.Invoke(this, eventArgs);
                return eventArgs.Cancel;
            }

            return false;
        }

        /// <summary>
        /// Occurs when the image loaded.
        /// </summary>
        void IImageEditor.RaiseImageLoaded()
        {
            ImageLoaded?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Occurs when an annotation has been selected.
        /// </summary>
        /// <param name="eventArgs">The arguments of the event.</param>
        AnnotationSelectedEventArgs IImageEditor.RaiseAnnotationSelectedEvent(AnnotationSelectedEventArgs eventArgs)
        {
            AnnotationSelected?.Invoke(this, eventArgs);
            return eventArgs;
        }

        /// <summary>
        /// Occurs when an annotation has been unselected.
        /// </summary>
        /// <param name="eventArgs">The arguments of the event.</param>
        AnnotationUnselectedEventArgs IImageEditor.RaiseAnnotationUnselectedEvent(AnnotationUnselectedEventArgs eventArgs)
        {
            AnnotationUnselected?.Invoke(this, eventArgs);
            return eventArgs;
        }

        /// <summary>
        /// Occurs when the toolbar items has been selected.
        /// </summary>
        /// <param name="eventArgs">The arguments of the event.</param>
        /// <returns>Returns <c>true</c> if the event is cancelled.</returns>
        bool IImageEditor.RaiseToolbarItemSelectedEvent(ToolbarItemSelectedEventArgs eventArgs)
        {
            ToolbarItemSelected?.Invoke(this, eventArgs);
            return eventArgs.Cancel;
        }

        /// <summary>
        /// Shows the tooltip for the specified toolbar item.
        /// </summary>
        void IImageEditor.ShowTooltip(string toolbarItem, Rect targetRect, TooltipPosition position)
        {
            if (this.tooltipHelper == null)
            {
                return;
            }

            this.tooltipHelper.Position = position;
            if (this.FlowDirection == FlowDirection.RightToLeft)
            {
                targetRect.X = this.Frame.Width - (targetRect.X + targetRect.Width);
            }

            this.tooltipHelper.Text = toolbarItem;
            this.tooltipHelper.Show(this.Frame, targetRect);
        }

        /// <summary>
        /// Hides the tooltip.
        /// </summary>
        void IImageEditor.HideTooltip()
        {
            this.tooltipHelper?.Hide();
        }

        /// <summary>
        /// Invalidates the measurement of the image editor and triggers a redraw if necessary.
        /// </summary>
        /// <remarks>
        /// This method extends the base control's InvalidateMeasure behavior by also invalidating the image layout.
        /// </remarks>
        void IImageEditor.InvalidateMeasure()
        {
            this.InvalidateMeasure();
            this.toolbarActions?.InvalidateImageLayout();
        }

        /// <summary>
        /// Updates the image source of the image editor.
        /// </summary>
        void IImageEditor.UpdateImageSource(ImageSource source)
        {
            this.Source = source;
        }

        /// <summary>
        /// Handles the key down event for the image editor.
        /// </summary>
        void IKeyboardListener.OnKeyDown(KeyEventArgs args)
        {
            if (args.Handled)
            {
                return;
            }

            if (args.IsCtrlKeyPressed)
            {
                if (args.Key == KeyboardKey.Z)
                {
                    this.Undo();
                    args.Handled = true;
                }
                else if (args.Key == KeyboardKey.Y)
                {
                    this.Redo();
                    args.Handled = true;
                }
                else if (args.Key == KeyboardKey.O)
                {
                    this.toolbarActions?.ShowImagePicker();
                    args.Handled = true;
                }
                else if (args.Key == KeyboardKey.S)
                {
                    this.Save();
                    args.Handled = true;
                }
            }

            if (args.Key == KeyboardKey.Tab)
            {
                this.HandleTabAction(args);
            }
            else if (args.Key == KeyboardKey.Enter)
            {
                foreach (var toolbar in this.Toolbars!)
                {
                    if (toolbar.ToolbarView is IToolbarLayoutActions iToolbarLayoutActions)
                    {
                        if (iToolbarLayoutActions.HandleEnter())
                        {
                            args.Handled = true;
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the key up event for a control.
        /// </summary>
        void IKeyboardListener.OnKeyUp(KeyEventArgs args)
        {
        }

        /// <summary>
        /// Called  when the focus state of a control is changed.
        /// </summary>
        void IImageEditor.SetKeyboardFocus(bool isFocus)
        {
            foreach (var toolbar in this.Toolbars!)
            {
                if (toolbar.ToolbarView is IToolbarLayoutActions iToolbarLayout)
                {
                    iToolbarLayout.SetKeyboardFocus(isFocus);
                }
            }
        }

        /// <summary>
        /// Represents the method that will handle the FocusRequested event raised by a control with a keyboard focus request
        /// <returns><see langword="true"/> if focus was set to this element; otherwise <see langword="false"/>.</returns>
        /// </summary>
        async Task<bool> IImageEditor.SetFocus()
        {
            await Task.Delay(100);
            return this.Focus();
        }

        /// <summary>
        /// Updates the zoom level of the image editor.
        /// </summary>
        void IImageEditor.UpdateZoomLevel(double zoomLevel)
        {
            if (zoomLevel != this.ZoomLevel)
            {
                this.ZoomLevel = zoomLevel;
            }
        }

        /// <summary>
        /// Open the theme dictionary and returns the resource dictionary.
        /// </summary>
        /// <returns>The resource dictionary for the image editor.</returns>
        ResourceDictionary IParentThemeElement.GetThemeDictionary()
        {
            return new SfImageEditorStyles();
        }

        /// <summary>
        /// Called when the theme changes for a control with base <see cref="IThemeElement"/>.
        /// </summary>
        /// <param name="oldTheme">The old theme name.</param>
        /// <param name="newTheme">The new theme name.</param> 
        void IThemeElement.OnControlThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <summary>
        /// Called when theme changes for styles with base <see cref="IThemeElement"/>.
        /// </summary>
        /// <param name="oldTheme">The old theme name.</param>
        /// <param name="newTheme">The new theme name.</param> 
        void IThemeElement.OnCommonThemeChanged(string oldTheme, string newTheme)
        {
        }

        /// <summary>
        /// Measures the content of this view.
        /// </summary>
        /// <param name="widthConstraint">The width constraint.</param>
        /// <param name="heightConstraint">The height constraint.</param>
        /// <returns>The size of the content.</returns>
        protected override Size MeasureContent(double widthConstraint, double heightConstraint)
        {
            if (widthConstraint < this.MinimumWidthRequest || heightConstraint < this.MinimumHeightRequest)
            {
                return new Size(widthConstraint, heightConstraint);
            }

            var width = double.IsFinite(widthConstraint) ? widthConstraint : this.MinimumWidthRequest;
            var height = double.IsFinite(heightConstraint) ? heightConstraint : this.MinimumHeightRequest;

            foreach (var child in this.Children)
            {
                if (child is ImageEditLayout)
                {
                    var imageSize = ToolbarHelper.GetImageBounds(this.Toolbars!, width, height).Size;
                    child.Measure(imageSize.Width, imageSize.Height);
                }
                else if (child is ToolbarLayout)
                {
                    child.Measure(width, height);
                }
            }

            return new Size(width, height);
        }

        /// <summary>
        /// Arranges the content of this view.
        /// </summary>
        /// <param name="bounds">The bounds.</param>
        /// <returns>The arranged size.</returns>
        protected override Size ArrangeContent(Rect bounds)
        {
            var width = double.IsFinite(bounds.Width) ? bounds.Width : this.MinimumWidthRequest;
            var height = double.IsFinite(bounds.Height) ? bounds.Height : this.MinimumHeightRequest;
            double bottomY = 0, topY = 0;
            var imageSize = ToolbarHelper.GetImageBounds(this.Toolbars!, bounds.Width, bounds.Height);

            // Holds the previously arranged toolbar layout.
            IToolbarLayoutActions? previousToolbarLayout = null;

            foreach (var child in this.Children)
            {
                if (child is ImageEditLayout)
                {
                    child.Arrange(imageSize);
                }
                else if (child is IToolbarLayoutActions toolbarLayoutAction)
                {
                    ToolbarHelper.ArrangeToolbar(child, width, height, ref bottomY, ref topY, imageSize, toolbarLayoutAction, previousToolbarLayout);
                    previousToolbarLayout = toolbarLayoutAction;
                }
            }

            return bounds.Size;
        }

        /// <summary>
        /// Occurs when the handler changed.
        /// </summary>
        protected override void OnHandlerChanged()
        {
            base.OnHandlerChanged();

            if (this.toolbarActions == null)
            {
                this.InitializeImageEditor();
            }
        }

        /// <summary>
        /// Draw the image editor control and tooltip over the screen.
        /// </summary>
        protected override void OnDraw(ICanvas canvas, RectF dirtyRect)
        { 
            this.tooltipHelper?.Draw(canvas);
        }

        /// <summary>
        /// Initialize the image editor.
        /// </summary>        
        private void InitializeImageEditor()
        {
            this.FlowDirection = ImageHelper.GetEffectiveFlowDirection(this);         
            ImageEditLayout imageEditLayout = new(this);
            this.toolbarActions = imageEditLayout;
            this.Add(imageEditLayout);
            if (this.ShowToolbar)
            {
                this.InitializeToolbars(imageEditLayout);
            }
        }

        /// <summary>
        /// Initialize the toolbar.
        /// </summary>
        /// <param name="toolbarActions">The toolbar actions to use for the toolbar.</param>
        private void InitializeToolbars(IToolbarActions? toolbarActions)
        {
            if (!this.ShowToolbar)
            {
                return;
            }

            // Remove the default header and footer toolbars when the items are not generated automatically.
            if (!this.AutoGenerateToolbarItems)
            {
                Toolbars!.RemoveAll(t => t.Name == "Header" || t.Name == "Footer");
            }
            else
            {
                ToolbarHelper.SetToolbarEnumItems(this.ToolbarSettings, this.Toolbars!);
                ToolbarHelper.CreateColorPalettes(ToolbarSettings, this.Toolbars!);
            }

            IHeaderToolbarActions? headerToolbarActions = null;

            // Added image editor toolbars to the collection
            var sortedToolbars = this.Toolbars!.OrderByDescending(t => t.Position == ToolbarPosition.Start);

            foreach (var toolbar in sortedToolbars)
            {
                ToolbarLayout toolbarLayout;

                if (toolbar.ToolbarView == null)
                {
                    toolbarLayout = new ToolbarLayout(this, toolbar);
                    toolbar.ToolbarView = toolbarLayout;
                }
                else
                {
                    toolbarLayout = (ToolbarLayout)toolbar.ToolbarView;
                }

                this.Add(toolbarLayout);

                if (headerToolbarActions == null)
                {
                    if (ToolbarHelper.ContainsSaveIcon(toolbar))
                    {
                        headerToolbarActions = toolbarLayout;
                    }
                }
            }

            this.WireToolbarPropertyChange();

            foreach (var toolbar in this.Toolbars!)
            {
                if (toolbar.ToolbarView is IToolbarLayoutActions iToolbarLayoutActions)
                {
                    iToolbarLayoutActions.SetDependentInterfaces(toolbarActions, headerToolbarActions);
                }
            }

            // Initialize the tooltip only the tooltip is shown.
            if (this.ToolbarSettings.ShowTooltip)
            {
                this.InitializeTooltip();
            }
        }

        /// <summary>
        /// Wires the PropertyChanged event handlers for the ToolbarSettings and its TextStyle.
        /// </summary>
        private void WireToolbarPropertyChange()
        {
            this.ToolbarSettings!.PropertyChanged -= this.OnToolbarSettingsPropertyChanged;
            this.ToolbarSettings.PropertyChanged += this.OnToolbarSettingsPropertyChanged;
            this.ToolbarSettings.TextStyle.PropertyChanged -= this.OnToolbarSettingsPropertyChanged;
            this.ToolbarSettings.TextStyle.PropertyChanged += this.OnToolbarSettingsPropertyChanged;
        }

        private void InitializeTooltip()
        {
            this.tooltipHelper = new(() => this.InvalidateDrawable());
            this.DrawingOrder = DrawingOrder.AboveContent;
            this.tooltipHelper.Background = this.TooltipBackground;
            this.tooltipHelper.TextColor = this.TooltipTextColor;
            this.tooltipHelper.FontSize = this.TooltipTextSize;
            this.tooltipHelper.Padding = new Thickness(8);
        }

        /// <summary>
        /// Handles the Tab key action to navigate between toolbars and focusable items.
        /// </summary>
        private void HandleTabAction(Core.Internals.KeyEventArgs args)
        {
            bool hasItemSelected = false;
            var tabOrderToolbars = this.Toolbars;
            if (args.IsShiftKeyPressed)
            {
                tabOrderToolbars = this.Toolbars!.GetRange(0, this.Toolbars.Count);
                tabOrderToolbars.Reverse();
            }

            foreach (var toolbar in tabOrderToolbars)
            {
                if (toolbar.ToolbarView is IToolbarLayoutActions toolbarLayoutActions)
                {
                    if (!hasItemSelected)
                    {
                        // Attempt to set the keyboard-selected item.
                        hasItemSelected = toolbarLayoutActions.SetKeyboardSelectedItem(args.IsShiftKeyPressed);
                    }
                    else
                    {
                        // Clear keyboard focus for remaining toolbars once an item is selected.
                        toolbarLayoutActions.SetKeyboardFocus(false);
                    }
                }
            }

            // Exit early if a selectable item was found.
            if (hasItemSelected)
            {
                args.Handled = true;
                return;
            }

            // Reset focus if no item was selected after first cycle.
            foreach (var toolbar in tabOrderToolbars)
            {
                if (toolbar.ToolbarView is IToolbarLayoutActions toolbarLayoutActions)
                {
                    toolbarLayoutActions.ResetFocus();
                }
            }

            // Allow further processing of the key event once after the focus reset.
            if (!this.isTabCycleRetried)
            {
                this.isTabCycleRetried = true;
                (this as IKeyboardListener).OnKeyDown(args);
                this.isTabCycleRetried = false;
            }
        }

        /// <summary>
        /// Method to invoke when Toolbar settings property value is changed.
        /// </summary>
        /// <param name="sender">The Object</param>
        /// <param name="e">Property changed event args</param>
        private void OnToolbarSettingsPropertyChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.PropertyName))
            {
                this.UpdateToolbarSettingsChange(e.PropertyName);
            }
        }

        /// <summary>
        /// Update the toolbar settings changes.
        /// </summary>
        /// <param name="propertyName">The property name of the property which is change.</param>
        private void UpdateToolbarSettingsChange(string? propertyName = null)
        {
            if (Toolbars != null)
            {
                foreach (var toolbar in Toolbars)
                {
                    if (toolbar.ToolbarView is IToolbarLayoutActions toolbarLayoutActions)
                    {
                        toolbarLayoutActions.UpdateToolbarSettingsChange(propertyName);
                    }
                }
            }
        }

        /// <summary>
        /// Method to set the theme for image editor.
        /// </summary>
        private void SetDynamicResources()
        {
            this.SetDynamicResource(TooltipBackgroundProperty, "SfImageEditorTooltipBackground");
            this.SetDynamicResource(TooltipTextColorProperty, "SfImageEditorTooltipTextColor");
            this.SetDynamicResource(TooltipTextSizeProperty, "SfImageEditorNormalToolbarTextFontSize");
            this.SetDynamicResource(ImageEditorBackgroundProperty, "SfImageEditorNormalBackground");
        }
    }
}
