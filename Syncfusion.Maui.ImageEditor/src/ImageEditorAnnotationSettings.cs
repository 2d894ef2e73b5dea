using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Represents the settings for configuring annotations in the image editor.
    /// </summary>
    public class ImageEditorAnnotationSettings : BindableObject
    {
        /// <summary>
        /// Identifies the <see cref="Bounds"/> bindable property.
        /// </summary>
        public static readonly BindableProperty BoundsProperty =
            BindableProperty.Create(
                "Bounds",
                typeof(Rect),
                typeof(ImageEditorAnnotationSettings),
                null,
                BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="AllowDrag"/> bindable property
        /// </summary>
        public static readonly BindableProperty AllowDragProperty =
            BindableProperty.Create(
                "AllowDrag",
                typeof(bool),
                typeof(ImageEditorAnnotationSettings),
                true,
                BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="AllowResize"/> bindable property
        /// </summary>
        public static readonly BindableProperty AllowResizeProperty =
            BindableProperty.Create(
                "AllowResize",
                typeof(bool),
                typeof(ImageEditorAnnotationSettings),
                true,
                BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="Opacity"/> bindable property.
        /// </summary>
        public static readonly BindableProperty OpacityProperty =
            BindableProperty.Create(
                "Opacity",
                typeof(double),
                typeof(ImageEditorAnnotationSettings),
                1.0,
                BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="RotationAngle"/> bindable property.
        /// </summary>
        public static readonly BindableProperty RotationAngleProperty =
            BindableProperty.Create(
                "RotationAngle",
                typeof(double),
                typeof(ImageEditorAnnotationSettings),
                0.0,
                BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="IsRotatable"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IsRotatableProperty =
            BindableProperty.Create(
                "IsRotatable",
                typeof(bool),
                typeof(ImageEditorAnnotationSettings),
                true,
                BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="Id"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IdProperty =
            BindableProperty.Create(
                "Id",
                typeof(object),
                typeof(ImageEditorAnnotationSettings),
                null,
                BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets the bounds of the annotation.
        /// </summary>
        /// <value>
        /// The bounds of the <see cref="ImageEditorAnnotationSettings"/>.
        /// </value>
        public Rect Bounds
        {
            // BoundsProperty is two-way, so a value set here also flows back to a bound source.
            // The cast expects the stored value to be a Rect.
            get { return (Rect)GetValue(BoundsProperty); }
            set { SetValue(BoundsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the annotation can be moved
        /// </summary>
        public bool AllowDrag
        {
            // Defaults to true, so dragging is allowed unless this is set to false.
            get { return (bool)GetValue(AllowDragProperty); }
            set { SetValue(AllowDragProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the annotation should be resizable.
        /// </summary>
        public bool AllowResize
        {
            // Defaults to true, so resizing is allowed unless this is set to false.
            get { return (bool)GetValue(AllowResizeProperty); }
            set { SetValue(AllowResizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the opacity level of the annotation.
        /// </summary>
        /// <value>
        /// A value representing the opacity level of the annotation.
        /// </value>
        public double Opacity
        {
            // Defaults to 1.0. No validation or coercion is declared, so any double is stored as
            // given.
            get { return (double)GetValue(OpacityProperty); }
            set { SetValue(OpacityProperty, value); }
        }

        /// <summary>
        /// Gets or sets the rotation angle of the annotation.
        /// </summary>
        /// <value>
        /// The rotation angle of the annotation, in degrees.
        /// </value>
        public double RotationAngle
        {
            // Degrees, default 0. Nothing normalizes the value, so 450 stays 450 and is not turned
            // into 90.
            get { return (double)GetValue(RotationAngleProperty); }
            set { SetValue(RotationAngleProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the annotation is rotatable or not
        /// </summary>
        public bool IsRotatable
        {
            // Defaults to true, so rotation is allowed unless this is set to false.
            get { return (bool)GetValue(IsRotatableProperty); }
            set { SetValue(IsRotatableProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Id for this instance.
        /// </summary>
        /// <value>
        /// An optional user-defined id for the annotation.
        /// </value>
        public object Id
        {
            // There is no cast, so any object can be stored here. It reads null until something
            // assigns it.
            get { return GetValue(IdProperty); }
            set { SetValue(IdProperty, value); }
        }
    }
}
