using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;

namespace Syncfusion.Maui.ImageEditor
{
    /// <summary>
    /// Represents the settings for configuring shapes in the image editor.
    /// </summary>
    public class ImageEditorShapeSettings : ImageEditorAnnotationSettings
    {
        /// <summary>
        /// Identifies the <see cref="Color"/> bindable property.
        /// </summary>
        public static readonly BindableProperty ColorProperty =
            BindableProperty.Create(
                "Color",
                typeof(Color),
                typeof(ImageEditorShapeSettings),
                ImageHelper.GetAnnotationDefaultColor(),
                BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="StrokeThickness"/> bindable property.
        /// </summary>
        public static readonly BindableProperty StrokeThicknessProperty =
            BindableProperty.Create(
                "StrokeThickness",
                typeof(double),
                typeof(ImageEditorShapeSettings),
                3.0,
                BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="IsFilled"/> bindable property.
        /// </summary>
        public static readonly BindableProperty IsFilledProperty =
            BindableProperty.Create(
                "IsFilled",
                typeof(bool),
                typeof(ImageEditorShapeSettings),
                false,
                BindingMode.TwoWay);

        /// <summary>
        /// Identifies the <see cref="Points"/> bindable property.
        /// </summary>
        public static readonly BindableProperty PointsProperty =
            BindableProperty.Create(
                "Points",
                typeof(PointCollection),
                typeof(ImageEditorShapeSettings),
                null,
                BindingMode.TwoWay);

        /// <summary>
        /// Gets or sets the color of the shape.
        /// </summary>
        public Color Color
        {
            // The default comes from a static field initializer.
            // ImageHelper.GetAnnotationDefaultColor() therefore runs once, when the type is
            // initialized, and every instance shares that result.
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the stroke thickness of the shape.
        /// </summary>
        public double StrokeThickness
        {
            // Defaults to 3.0. No range check is declared, so zero or negative values are stored
            // as given.
            get { return (double)GetValue(StrokeThicknessProperty); }
            set { SetValue(StrokeThicknessProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the shape is filled or not.
        /// </summary>
        public bool IsFilled
        {
            // Defaults to false unless it is set.
            get { return (bool)GetValue(IsFilledProperty); }
            set { SetValue(IsFilledProperty, value); }
        }

        /// <summary>
        /// Gets or sets the points of the shape.
        /// </summary>
        public PointCollection Points
        {
            // Defaults to null, not an empty collection. Callers must check for null before they
            // enumerate the points.
            get { return (PointCollection)GetValue(PointsProperty); }
            set { SetValue(PointsProperty, value); }
        }
    }
}
