using Microsoft.Maui.Controls;
using System.ComponentModel.DataAnnotations;


namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// The Custom item enables us to configure and hold a customized editor view.  
    /// </summary>
    public class DataFormCustomItem : DataFormItem
    {
        #region Public Properties

        /// <summary>
        /// Gets or sets a value to display the customized editor view for a data form item.
        /// </summary>
        public View? EditorView
        {
            get => (View?)GetValue(EditorViewProperty);
            // No change callback is registered for EditorView, so setting it only stores the view.
            set => SetValue(EditorViewProperty, value);
        }

        /// <summary>
        /// Gets or sets a value to represent the data associated with a data form item.
        /// </summary>
        /// <value>The editor value.</value>
        /// <remarks>
        /// The <see cref="EditorValue"/> used to get or set the data form item value that must be used for the data storage while editing.
        /// </remarks>
        /// <seealso cref="DataFormCustomItem.EditorView"/>
        public object? EditorValue
        {
            get => GetValue(EditorValueProperty);
            // A changed value raises OnEditorValueChanged, which copies it into
            // DataFormEditorValue. Assigning an equal value raises no change.
            set => SetValue(EditorValueProperty, value);
        }

        #endregion

        #region Methods

        /// <summary>
        /// To update the validation view of the custom editor based on validating the data form item value, when we modify the property <see cref="DataFormCustomItem.EditorValue"/>" by including the validation the behavior while setting value.
        /// </summary>
        public void UpdateValidationView()
        {
            // The call is null-conditional. When DataFormInfo is null, nothing is refreshed and no
            // exception is raised.
            DataFormInfo?.UpdateLayout();
        }

        #endregion

        #region Implementation

        #region Dependency Properties

        /// <summary>
        /// Identifies the <see cref="EditorView"/> bindable property.
        /// </summary>
        public static readonly BindableProperty EditorViewProperty =
            BindableProperty.Create(nameof(EditorView), typeof(View), typeof(DataFormCustomItem), null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="EditorValue"/> bindable property.
        /// </summary>
        public static readonly BindableProperty EditorValueProperty =
            BindableProperty.Create(nameof(EditorValue), typeof(object), typeof(DataFormCustomItem), null, BindingMode.OneWay, propertyChanged: OnEditorValueChanged);

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="DataFormCustomItem"/> class.
        /// </summary>
        public DataFormCustomItem() : base()
        {
            // Unlike the checkbox and switch items, no theme resources are initialized here. Only
            // the editor kind is set.
            EditorType = DataFormEditorType.Custom;
        }

        #endregion
        #endregion

        #region Property Changed Handler

        /// <summary>
        /// Handles the <see cref="EditorValueProperty"/> to get the value changes when editor value changes.
        /// </summary>
        private static void OnEditorValueChanged(BindableObject bindable, object? oldValue, object? newValue)
        {
            // The callback is registered only on this class's property, so the type test only
            // guards against a foreign bindable.
            if (bindable is DataFormCustomItem dataFormCustomItem)
            {
                // Every change is mirrored into the base item's DataFormEditorValue, including a
                // change to null.
                dataFormCustomItem.DataFormEditorValue = newValue;
            }
        }

        #endregion
    }
}
