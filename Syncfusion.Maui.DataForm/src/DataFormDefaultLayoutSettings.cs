namespace Syncfusion.Maui.DataForm
{
    using Microsoft.Maui.Controls;

    /// <summary>
    /// Represents the settings of the default layout of the <see cref="SfDataForm"/>: where the labels are and how wide labels and editors are.
    /// </summary>
    public class DataFormDefaultLayoutSettings : BindableObject
    {
        /// <summary>
        /// Identifies the <see cref="LabelPosition"/> bindable property.
        /// </summary>
        public static readonly BindableProperty LabelPositionProperty =
            BindableProperty.Create(nameof(LabelPosition), typeof(DataFormLabelPosition), typeof(DataFormDefaultLayoutSettings), DataFormLabelPosition.Left, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="LabelWidth"/> bindable property.
        /// </summary>
        public static readonly BindableProperty LabelWidthProperty =
            BindableProperty.Create(nameof(LabelWidth), typeof(DataFormItemLength), typeof(DataFormDefaultLayoutSettings), DataFormViewHelper.GetDefaultLabelWidth(), BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="EditorWidth"/> bindable property.
        /// </summary>
        public static readonly BindableProperty EditorWidthProperty =
            BindableProperty.Create(nameof(EditorWidth), typeof(DataFormItemLength), typeof(DataFormDefaultLayoutSettings), DataFormViewHelper.GetDefaultEditorWidth(), BindingMode.OneWay);

        /// <summary>
        /// Gets or sets whether the labels are left of or above the editors.
        /// </summary>
        public DataFormLabelPosition LabelPosition
        {
            // Defaults to Left, which puts each label beside its editor.
            get { return (DataFormLabelPosition)this.GetValue(LabelPositionProperty); }
            // Stored in the bindable property, so bindings and styles can set it too. Setting the
            // current value again raises no change.
            set { this.SetValue(LabelPositionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the labels.
        /// </summary>
        public DataFormItemLength LabelWidth
        {
            // The default comes from DataFormViewHelper.GetDefaultLabelWidth. It is evaluated
            // once, when the static field is initialized, and every instance starts from it.
            get { return (DataFormItemLength)this.GetValue(LabelWidthProperty); }
            set { this.SetValue(LabelWidthProperty, value); }
        }

        /// <summary>
        /// Gets or sets the width of the editors.
        /// </summary>
        public DataFormItemLength EditorWidth
        {
            // The default comes from DataFormViewHelper.GetDefaultEditorWidth, which is also
            // evaluated once for all instances.
            get { return (DataFormItemLength)this.GetValue(EditorWidthProperty); }
            set { this.SetValue(EditorWidthProperty, value); }
        }
    }
}
