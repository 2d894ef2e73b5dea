using Microsoft.Maui.Controls.Shapes;
using Shadow = Microsoft.Maui.Controls.Shadow;
using Syncfusion.Maui.Inputs;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Themes;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Graphics.Text;
using System.Collections.Specialized;
using System.Linq.Expressions;
using static Microsoft.Maui.Controls.Button;
using Syncfusion.Maui.Buttons;
using Margin = Microsoft.Maui.Thickness;
using TextAlignment = Microsoft.Maui.TextAlignment;

namespace Syncfusion.Maui.DataForm
{
    /// <summary>
    /// <see cref="SfDataForm"/> is a data entry control that enables the creation, customization and data binding support of data entry editors.
    /// </summary>
    /// <remarks>
    /// The <see cref="SfDataForm"/> is used to data bind the Items property either through auto generation or creation of a custom collection of <see cref="DataFormViewItem"/> elements.
    /// </remarks>
    public partial class SfDataForm : SfView, IDataFormItemInfo, IDataFormInfo, IParentThemeElement, IThemeElement
    {
        #region Events

        /// <summary>
        /// Occurs when data-form instance needs to generate an <see cref="DataFormItem"/>. This event will be fired only for the items that were generated automatically.
        /// </summary>
        /// <remarks>
        /// This event will not be triggered, if <see cref="AutoGenerateItems"/> set to <c>false</c>.
        /// </remarks>
        public event EventHandler<GenerateDataFormItemEventArgs>? GenerateDataFormItem;

        /// <summary>
        /// Occurs during the <see cref="IDataFormEditor.EditorValue"/> change using property name in the <see cref="SfDataForm"/> value. This will be fired only for the items that were generated automatically.
        /// </summary>
        /// <remarks>
        /// This event will not be triggered, if <see cref="AutoGenerateItems"/> set to <c>false</c>.
        /// </remarks>
        public event EventHandler<DataFormValidatePropertyEventArgs>? ValidateProperty;

        /// <summary>
        /// Occurs when validate from the DataForm. This will be triggered only for the items that were generated automatically.
        /// </summary>
        /// <remarks>
        /// This event will not be triggered, if <see cref="AutoGenerateItems"/> set to <c>false</c>.
        /// </remarks>
        public event EventHandler<DataFormValidateFormEventArgs>? ValidateForm;

        #endregion

        #region Dependency Properties
        /// <summary>
        /// Identifies the <see cref="DataObject"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as object.
        /// </value>
        public static readonly BindableProperty DataObjectProperty =
           BindableProperty.Create(nameof(DataObject), typeof(object), typeof(SfDataForm), defaultValue: null,
           BindingMode.OneWay, propertyChanged: OnDataObjectChanged);

        /// <summary>
        /// Identifies the <see cref="Items"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="DataFormViewItemCollection"/>.
        /// </value>
        /// <remarks>
        /// <para>
        /// The <see cref="DataFormViewItemCollection"/> defines a collection of <see cref="DataFormViewItem"/> objects, 
        /// each of which serves as a data entry component within the <see cref="SfDataForm"/>.
        /// </para>
        /// <para>
        /// This property supports data binding, allowing the <see cref="DataFormViewItemCollection"/> to be populated from an external source, 
        /// such as a collection in the view model.
        /// </para>
        /// </remarks>
        /// <example> 
        /// <para><b>XAML:</b>
        /// The following example demonstrates how to set the <see cref="DataFormViewItemCollection"/> from the view model using XAML.
        /// </para>
        /// <code lang="XAML">
        /// <![CDATA[
        /// <inputs:SfDataForm x:Name="dataForm"
        ///                    DataObject="{Binding EmployeeDetails}"
        ///                    Items="{Binding Employee}">
        /// </inputs:SfDataForm>
        /// ]]>
        /// </code>
        /// <para><b>C#:</b>
        /// The following example demonstrates how to set the <see cref="DataFormViewItemCollection"/> from the code behind using C#.
        /// </para>
        /// <code lang="C#"><![CDATA[
        /// public class Employee
        /// {
        ///     #region Constructor
        ///     
        ///     public Employee()
        ///     {
        ///         Items = new EmployeeCollection();
        ///         BindingContext = this;
        ///     }
        ///     
        ///     #endregion
        ///    
        ///     #region Properties
        ///    
        ///     public DataFormViewItemCollection Items { get; set; }
        ///    
        ///     #endregion
        /// }
        /// 
        /// public class EmployeeCollection : DataFormViewItemCollection
        /// {
        ///     #region Constructor
        ///     
        ///     public EmployeeCollection() : base()
        ///     {
        ///         this.Add(new DataFormGroupItem()
        ///         {
        ///             Header = "PersonalDetails",
        ///             IsExpanded = true,
        ///             BindingContext = this,
        ///             Items = new EmployeeInfoCollection
        ///             {
        ///                 BindingContext = this
        ///             }
        ///         });
        ///     }
        ///     
        ///     #endregion
        /// }
        /// 
        /// public class EmployeeInfoCollection : DataFormViewItemCollection
        /// {
        ///     #region Constructor
        ///     
        ///     public EmployeeInfoCollection() : base()
        ///     {
        ///         this.Add(new DataFormGroupItem()
        ///         {
        ///             Header = "PersonalDetails",
        ///             IsExpanded = true,
        ///             BindingContext = this,
        ///             Items = new EmploeeNameCollection
        ///             {
        ///                 BindingContext = this
        ///             }
        ///         });
        ///     }
        ///     
        ///     #endregion
        /// }
        /// 
        /// public class EmploeeNameCollection : DataFormViewItemCollection
        /// {
        ///     #region Constructor
        ///     
        ///     public EmploeeNameCollection() : base()
        ///     {
        ///         this.Add(new DataFormItem()
        ///         {
        ///             Header = "First Name",
        ///             FieldName = "FirstName",
        ///             FieldType = typeof(string),
        ///             BindingContext = this
        ///         });
        ///     }
        ///     
        /// #endregion
        /// 
        /// <code>
        /// ]]>
        ///   </code>
        /// </example>
        /// </remarks>
        /// <seealso cref="DataFormViewItem"/>
        /// <seealso cref="DataFormViewItemCollection"/>
        public static readonly BindableProperty ItemsProperty =
           BindableProperty.Create(nameof(Items), typeof(ObservableCollection<DataFormViewItem>), typeof(SfDataForm), defaultValue: null,
               BindingMode.OneWay, propertyChanged: OnDataFormItemsChanged);

        /// <summary>
        /// Identifies the <see cref="ColumnCount"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="int"/>.
        /// </value>
        public static readonly BindableProperty ColumnCountProperty =
           BindableProperty.Create(nameof(ColumnCount), typeof(int), typeof(SfDataForm), 1);

        /// <summary>
        /// Identifies the <see cref="AutoGenerateItems"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="bool"/>.
        /// </value>
        public static readonly BindableProperty AutoGenerateItemsProperty =
           BindableProperty.Create(nameof(AutoGenerateItems), typeof(bool), typeof(SfDataForm), true);

        /// <summary>
        /// Identifies the <see cref="IsReadOnly"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="bool"/>.
        /// </value>
        public static readonly BindableProperty IsReadOnlyProperty =
           BindableProperty.Create(nameof(IsReadOnly), typeof(bool), typeof(SfDataForm), defaultValue: false,
              propertyChanged: OnIsReadOnlyChanged);

        /// <summary>
        /// Identifies the <see cref="CommitMode"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="DataFormCommitMode"/>.
        /// </value>
        public static readonly BindableProperty CommitModeProperty =
           BindableProperty.Create(nameof(CommitMode), typeof(DataFormCommitMode), typeof(SfDataForm), DataFormCommitMode.LostFocus);

        /// <summary>
        /// Identifies the <see cref="ValidationMode"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="DataFormValidationMode"/>.
        /// </value>
        public static readonly BindableProperty ValidationModeProperty =
           BindableProperty.Create(nameof(ValidationMode), typeof(DataFormValidationMode), typeof(SfDataForm), DataFormValidationMode.LostFocus);

        /// <summary>
        /// Identifies the <see cref="ItemsSourceProviderProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="IDataFormSourceProvider"/>.
        /// </value>
        public static readonly BindableProperty ItemsSourceProviderProperty =
          BindableProperty.Create(nameof(ItemsSourceProvider), typeof(IDataFormSourceProvider), typeof(SfDataForm), defaultValue: null, BindingMode.OneWay);

        /// <summary>
        /// Identifies the <see cref="EditorTextStyleProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="DataFormTextStyle"/>.
        /// </value>
        public static readonly BindableProperty EditorTextStyleProperty =
         BindableProperty.Create(nameof(EditorTextStyle), typeof(DataFormTextStyle), typeof(SfDataForm), null, BindingMode.OneWay, propertyChanged: OnEditorTextStyleChanged,
            defaultValueCreator: (bindable) => new DataFormTextStyle
            {
                TextColor = Color.FromArgb("1C1B1F"),
                FontSize = -1,
            });

        /// <summary>
        /// Identifies the <see cref="LabelTextStyleProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="DataFormTextStyle"/>.
        /// </value>
        public static readonly BindableProperty LabelTextStyleProperty =
        BindableProperty.Create(nameof(LabelTextStyle), typeof(DataFormTextStyle), typeof(SfDataForm), null, BindingMode.OneWay, propertyChanged: OnLabelTextStyleChanged,
            defaultValueCreator: (bindable) => new DataFormTextStyle
            {
                TextColor = Color.FromArgb("49454F"),
                FontSize = -1,
            });

        /// <summary>
        /// Identifies the <see cref="ErrorLabelTextStyleProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="DataFormTextStyle"/>.
        /// </value>
        public static readonly BindableProperty ErrorLabelTextStyleProperty =
        BindableProperty.Create(nameof(ErrorLabelTextStyle), typeof(DataFormTextStyle), typeof(SfDataForm), null, BindingMode.OneWay, propertyChanged: OnValidMessageAndErrorLabelChanged,
             defaultValueCreator: (bindable) => new DataFormTextStyle
             {
                 TextColor = Color.FromArgb("B3261E"),
                 FontSize = 12
             });

        /// <summary>
        /// Identifies the <see cref="ValidMessageLabelTextStyleProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="DataFormTextStyle"/>.
        /// </value>
        public static readonly BindableProperty ValidMessageLabelTextStyleProperty =
         BindableProperty.Create(nameof(ValidMessageLabelTextStyle), typeof(DataFormTextStyle), typeof(SfDataForm), null, BindingMode.OneWay, propertyChanged: OnValidMessageAndErrorLabelChanged,
             defaultValueCreator: (bindable) => new DataFormTextStyle
             {
                 TextColor = Color.FromArgb("205107"),
                 FontSize = 12
             });

        /// <summary>
        /// Identifies the <see cref="DefaultLayoutSettingsProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="DataFormDefaultLayoutSettings"/>.
        /// </value>
        public static readonly BindableProperty DefaultLayoutSettingsProperty =
            BindableProperty.Create(nameof(DefaultLayoutSettings), typeof(DataFormDefaultLayoutSettings), typeof(SfDataForm), null,
            BindingMode.OneWay, propertyChanged: OnDefaultLayoutSettingsChanged,
            defaultValueCreator: (bindable) => new DataFormDefaultLayoutSettings
            {
                LabelPosition = DataFormLabelPosition.Left,
                LabelWidth = DataFormViewHelper.GetDefaultLabelWidth(),
                EditorWidth = DataFormViewHelper.GetDefaultEditorWidth()
            });

        /// <summary>
        /// Identifies the <see cref="LayoutType"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="DataFormLayoutType"/>.
        /// </value>
        public static readonly BindableProperty LayoutTypeProperty =
           BindableProperty.Create(nameof(LayoutType), typeof(DataFormLayoutType), typeof(SfDataForm), DataFormLayoutType.Default);

        /// <summary>
        /// Identifies the <see cref="TextInputLayoutSettingsProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="TextInputLayoutSettings"/>.
        /// </value>
        public static readonly BindableProperty TextInputLayoutSettingsProperty =
           BindableProperty.Create(nameof(TextInputLayoutSettings), typeof(TextInputLayoutSettings), typeof(SfDataForm), defaultValueCreator: (bindable) => new TextInputLayoutSettings
           {
               ContainerType = TextInputLayoutContainerType.Outlined,
               ShowHelperText = true
           });

        /// <summary>
        /// Identifies the <see cref="ItemManager"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="DataFormItemManager"/>.
        /// </value>
        /// <remarks>
        /// <para>
        /// The <see cref="SfDataForm"/> provides a default implementation of the <see cref="DataFormItemManager"/> to manage and generate data entry editors.
        /// </para>
        /// </remarks>
        public static readonly BindableProperty ItemManagerProperty =
               BindableProperty.Create(nameof(ItemManager), typeof(DataFormItemManager), typeof(SfDataForm), default(DataFormItemManager));

        /// <summary>
        /// Identifies the <see cref="GroupHeaderTemplate"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="DataTemplate"/>.
        /// </value>
        /// <remarks>
        /// <para>
        /// By default, group item will render as expander view which has header and underline view. In header view, it
        /// renders a label at start and arrow at end. Through this property, you can customize the complete header view
        /// as per your preference.
        /// </para>
        /// </remarks>
        /// <seealso cref="DataFormGroupItem"/>
        public static readonly BindableProperty GroupHeaderTemplateProperty =
              BindableProperty.Create(nameof(GroupHeaderTemplate), typeof(DataTemplate), typeof(SfDataForm), default(DataTemplate));

        #endregion

        #region Internal properties

        /// <summary>
        /// Identifies the <see cref="DisabledEditorBorderColorProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="Color"/>.
        /// </value>
        internal static readonly BindableProperty DisabledEditorBorderColorProperty =
             BindableProperty.Create(nameof(DisabledEditorBorderColor), typeof(Color), typeof(SfDataForm), defaultValueCreator: (bindable) => Color.FromArgb("#611c1b1f"),
                 propertyChanged: OnEditorBorderStrokeChanged);

        /// <summary>
        /// Identifies the <see cref="EditorBorderColorProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="Color"/>.
        /// </value>
        internal static readonly BindableProperty EditorBorderColorProperty =
              BindableProperty.Create(nameof(EditorBorderColor), typeof(Color), typeof(SfDataForm), defaultValueCreator: (bindable) => Color.FromArgb("#49454F"),
                 propertyChanged: OnEditorBorderStrokeChanged);

        /// <summary>
        /// Identifies the <see cref="FocusedBorderColorProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="Color"/>.
        /// </value>
        internal static readonly BindableProperty FocusedBorderColorProperty =
             BindableProperty.Create(nameof(FocusedBorderColor), typeof(Color), typeof(SfDataForm), defaultValueCreator: (bindable) => Color.FromArgb("#6750A4"),
                 propertyChanged: OnEditorFocusedBorderStrokeChanged);

        /// <summary>
        /// Identifies the <see cref="HintlabelTextColorProperty"/> dependency property.
        /// </summary>
        /// <value>
        /// It holds the <see cref="BindableProperty"/> value as <see cref="Color"/>.
        /// </value>
        internal static readonly BindableProperty HintlabelTextColorProperty =
           BindableProperty.Create(nameof(HintlabelTextColor), typeof(Color), typeof(SfDataForm), defaultValueCreator: (bindable) => Color.FromArgb("#49454F"),
               propertyChanged: OnHintLabelTextColorChanged);
        #endregion

        #region Internal Variable

        /// <summary>
        /// This field is of type DataFormItemsManager and is separate from the public ItemManager
        /// bindable property; the ItemManager setter never touches it. Every use below is
        /// null-guarded because the field may be unset.
        /// </summary>
        DataFormItemsManager? itemManager;
        ScrollViewExt? scrollView;
        /// <summary>
        /// Laid out again after the items are rebuilt. It is null-checked because it may not exist
        /// yet.
        /// </summary>
        DataFormLayout? dataFormLayout;

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the data model where the data form will map with.
        /// </summary>
        /// <value>
        /// The <see cref="DataObject"/> property can take any class object value.
        /// The default value is <see langword="null"/>.
        /// </value>
        /// <remarks>
        /// The data form's Items are generated based on the % %DataObject% % properties.
        /// The bindings DataObject are dynamically maintained and thus updated changes can be reflected in the data form UI.
        /// </remarks>
        /// <seealso cref="Items"/>
        /// <seealso cref="GenerateDataFormItem"/>
        public object? DataObject
        {
            get { return GetValue(DataObjectProperty); }
            // Setting this moves the property-change subscription to the new object. It also
            // rebuilds all items, but only when the form is loaded and AutoGenerateItems is true.
            set { SetValue(DataObjectProperty, value); }
        }

        /// <summary>
        /// Gets or sets the data object data form item collection.
        /// </summary>
        /// <value>
        /// The <see cref="Items"/> property can take <see cref="ObservableCollection{T}"/> of <see cref="DataFormViewItem"/> value.
        /// The default value is <see langword="null"/>.
        /// </value>
        /// <remarks>
        /// <para>
        /// The data form's Items are generated based on the <see cref="DataObject"/> properties.
        /// The bindings DataObject are dynamically maintained and thus updated changes can be reflected in the data form UI.
        /// </para>
        /// </remarks>
        /// <seealso cref="DataObject"/>
        public ObservableCollection<DataFormViewItem> Items
        {
            get { return (ObservableCollection<DataFormViewItem>)GetValue(ItemsProperty); }
            // OnDataFormItemsChanged only acts when AutoGenerateItems is false and the item
            // manager exists; otherwise a new collection is neither wired nor shown from there.
            set { SetValue(ItemsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the number of columns to layout child components within the data form view.
        /// </summary>
        /// <value>
        /// The <see cref="ColumnCount"/> property takes <see cref="int"/> value.
        /// The default value is 1.
        /// </value>
        public int ColumnCount
        {
            // ColumnCount has no change callback, so changing it after load does not lay the form
            // out again by itself.
            get { return (int)GetValue(ColumnCountProperty); }
            set { SetValue(ColumnCountProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to auto generate the data entry editor based on the <see cref="DataObject"/>.
        /// </summary>
        /// <value>
        /// The <see cref="AutoGenerateItems"/> property can take <see cref="bool"/> value.
        /// The default value is <see langword="true"/>.
        /// </value>
        /// <remarks>
        /// When <see cref="AutoGenerateItems"/> is <c>true</c>, the editors are generated for all the properties in the data object. 
        /// When <see cref="AutoGenerateItems"/> is <c>false</c>, you have to manually create the editors and set them to the <see cref="Items"/> property.
        /// The <see cref="GenerateDataFormItem"/> will not be triggered if <see cref="AutoGenerateItems"/> is <c>false</c>.
        /// </remarks>
        /// <seealso cref="DataObject"/>
        /// <seealso cref="Items"/>
        public bool AutoGenerateItems
        {
            // AutoGenerateItems has no change callback. Changing it does not regenerate items; it
            // only gates later DataObject and Items changes.
            get { return (bool)GetValue(AutoGenerateItemsProperty); }
            set { SetValue(AutoGenerateItemsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to make all the editor views in Read-only mode.
        /// </summary>
        /// <value>
        /// The <see cref="IsReadOnly"/> property can take <see cref="bool"/> value.
        /// The default value is <see langword="false"/>.
        /// </value>
        /// <remarks>
        /// When <see cref="IsReadOnly"/> is <c>true</c>, all the editor views are made as Read-only.
        /// </remarks>
        public bool IsReadOnly
        {
            get { return (bool)GetValue(IsReadOnlyProperty); }
            set { SetValue(IsReadOnlyProperty, value); }
        }

        /// <summary>
        /// Gets or sets the style for entry text content.
        /// </summary>
        /// <value>
        /// The <see cref="EditorTextStyle"/> property can take <see cref="DataFormTextStyle"/> value.
        /// </value>
        /// <remarks>
        /// Through this property you can customize entry text like text color, text size etc.
        /// </remarks>
        /// <seealso cref="DataFormTextStyle"/>
        public DataFormTextStyle EditorTextStyle
        {
            get { return (DataFormTextStyle)GetValue(EditorTextStyleProperty); }
            set { SetValue(EditorTextStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets style for label text content.
        /// </summary>
        /// <value>
        /// The <see cref="LabelTextStyle"/> property can take <see cref="DataFormTextStyle"/> value.
        /// </value>
        /// <remarks>
        /// Through this property you can customize label text like text color, text size etc.
        /// </remarks>
        /// <seealso cref="DataFormTextStyle"/>
        public DataFormTextStyle LabelTextStyle
        {
            get { return (DataFormTextStyle)GetValue(LabelTextStyleProperty); }
            set { SetValue(LabelTextStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets style for error label text content.
        /// </summary>
        /// <value>
        /// The <see cref="ErrorLabelTextStyle"/> property can take <see cref="DataFormTextStyle"/> value.
        /// </value>
        /// <remarks>
        /// Through this property we can customize error label text like text color, text size etc.
        /// </remarks>
        /// <seealso cref="DataFormTextStyle"/>
        public DataFormTextStyle ErrorLabelTextStyle
        {
            get { return (DataFormTextStyle)GetValue(ErrorLabelTextStyleProperty); }
            set { SetValue(ErrorLabelTextStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets style for valid message label text content.
        /// </summary>
        /// <value>
        /// The <see cref="ValidMessageLabelTextStyle"/> property can take <see cref="DataFormTextStyle"/> value.
        /// </value>
        /// <remarks>
        /// Through this property we can customize valid message label text like text color, text size etc.
        /// </remarks>
        /// <seealso cref="DataFormTextStyle"/>
        public DataFormTextStyle ValidMessageLabelTextStyle
        {
            get { return (DataFormTextStyle)GetValue(ValidMessageLabelTextStyleProperty); }
            set { SetValue(ValidMessageLabelTextStyleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the default properties of the layout that holds the label and data entry.
        /// </summary>
        /// <value>
        /// The <see cref="DefaultLayoutSettings"/> property can take <see cref="DataFormDefaultLayoutSettings"/> value.
        /// </value>
        /// <seealso cref="DataFormDefaultLayoutSettings"/>
        public DataFormDefaultLayoutSettings DefaultLayoutSettings
        {
            get { return (DataFormDefaultLayoutSettings)GetValue(DefaultLayoutSettingsProperty); }
            set { SetValue(DefaultLayoutSettingsProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that determine when the data need to commit in the <see cref="SfDataForm"/>.
        /// </summary>
        /// <value>
        /// The <see cref="CommitMode"/> property can take <see cref="DataFormCommitMode"/> enum value.
        /// The default value is <see cref="DataFormCommitMode.LostFocus"/>.
        /// </value>
        /// <remarks>
        /// <para><b>Implicit Commit:</b></para>
        /// <para>
        /// Implicit commit can be considered as a process of committing the edited value to the respective 
        /// property within the <see cref="DataObject"/> when the editor detects any change in the edited value. 
        /// It doesn't require any additional user interactions.
        /// You can set couple of values to <see cref="CommitMode"/> property to make implicit commit.</para>
        /// <para>
        /// 1. When <see cref="CommitMode"/> is set as <see cref="DataFormCommitMode.LostFocus"/>, 
        /// the <see cref="DataObject"/> property will be updated whenever the editor lost focus when the edited value is different from the value in the property.
        /// </para>
        /// <para>
        /// 2. When <see cref="CommitMode"/> is set as <see cref="DataFormCommitMode.PropertyChanged"/>, 
        /// the <see cref="DataObject"/> property will be updated whenever the edited value get changes for the editor.
        /// </para>
        /// <para><b>Explicit Commit:</b></para>
        /// <para>
        /// Explicit commit is a process of committing the edited value to the 
        /// respective property within the <see cref="DataObject"/> by calling the <see cref="SfDataForm.Commit"/> method.
        /// </para> 
        /// </remarks>
        public DataFormCommitMode CommitMode
        {
            get { return (DataFormCommitMode)GetValue(CommitModeProperty); }
            set { SetValue(CommitModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that determines when the data needs to validate.
        /// </summary>
        /// <value>
        /// The <see cref="ValidationMode"/> property can take <see cref="DataFormValidationMode"/> enum value.
        /// The default value is <see cref="DataFormValidationMode.LostFocus"/>.
        /// </value>
        /// <remarks>
        /// <para>
        /// Validations can be considered as a step in data entry scenario that allows the user 
        /// to proceed further only when the current editor is validated successfully.
        /// The data validations can be done based on couple of valid states in a data entry scenario.
        /// You can set couple of values to <see cref="ValidationMode"/> property to do validate the changes.
        /// </para>
        /// <para>
        /// 1. When <see cref="ValidationMode"/> is set as <see cref="DataFormValidationMode.LostFocus"/>, 
        /// validation will be called only when the editor lost its focus.
        /// </para>
        /// <para>
        /// 2. When <see cref="ValidationMode"/> is set as <see cref="DataFormValidationMode.PropertyChanged"/>, 
        /// validation will be called whenever the edited value get changes for the editor.
        /// </para>
        /// When <see cref="ValidationMode"/> is set as <see cref="DataFormValidationMode.ExplicitMode"/>, 
        /// call the <see cref="SfDataForm.Validate"/> based on your requirements.
        /// </remarks>
        public DataFormValidationMode ValidationMode
        {
            get { return (DataFormValidationMode)GetValue(ValidationModeProperty); }
            set { SetValue(ValidationModeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a source provider that used to switch between <see cref="ObservableCollection{T}"/> and collections.
        /// </summary>
        /// <value>
        /// The <see cref="ItemsSourceProvider"/> property can take <see cref="IDataFormSourceProvider"/> value.
        /// The default value is <see langword="null"/>.
        /// </value>
        public IDataFormSourceProvider ItemsSourceProvider
        {
            // The default is null, even though the property type is not marked nullable.
            get { return (IDataFormSourceProvider)GetValue(ItemsSourceProviderProperty); }
            set { SetValue(ItemsSourceProviderProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that determines which kind of layout data form needs to create. 
        /// </summary>
        /// <value>
        /// The <see cref="LayoutType"/> property takes <see cref="DataFormLayoutType"/> enum value.
        /// The default value is <see cref="DataFormLayoutType.Default"/>.
        /// </value>
        public DataFormLayoutType LayoutType
        {
            // LayoutType has no change callback, so a change after load does not rebuild the views
            // by itself.
            get { return (DataFormLayoutType)GetValue(LayoutTypeProperty); }
            set { SetValue(LayoutTypeProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value that determines the text input layout used in the data form.
        /// </summary>
        /// <value>
        /// The <see cref="TextInputLayoutSettings"/> property can take <see cref="Syncfusion.Maui.Inputs.TextInputLayoutSettings"/> value.
        /// </value>
        /// <remarks>
        /// Through this property we can customize text input layout like  increasing the border height, 
        /// border shape, border background color.
        /// </remarks>
        public TextInputLayoutSettings TextInputLayoutSettings
        {
            get { return (TextInputLayoutSettings)GetValue(TextInputLayoutSettingsProperty); }
            set { SetValue(TextInputLayoutSettingsProperty, value); }
        }

        /// <summary>
        /// Gets or sets the item manager of dataform.
        /// </summary>
        /// <value>
        /// The <see cref="ItemManager"/> property takes <see cref="DataFormItemManager"/> enum value.
        /// The default value is <see langword="null"/>.
        /// </value>
        /// <remarks>
        /// <para>
        /// To create custom mappings for the <see cref="DataObject"/> to restrict automatic 
        /// formatting of the property name into a header text by overriding (G
        /// enerateHeaderText method) you need to inherit a custom class from <see cref="DataFormItemManager"/>.
        /// Provide your custom implementation which you want to customize.
        /// </para>
        /// </remarks>
        public DataFormItemManager ItemManager
        {
            // The default is null, even though the property type is not marked nullable.
            get { return (DataFormItemManager)GetValue(ItemManagerProperty); }
            set { SetValue(ItemManagerProperty, value); }
        }

        /// <summary>
        /// Gets or sets the template for <see cref="DataFormGroupItem"/>.
        /// </summary>
        /// <value>
        /// The <see cref="GroupHeaderTemplate"/> property takes <see cref="DataTemplate"/> value.
        /// The default value is <see langword="null"/>.
        /// </value>
        /// <remarks>
        /// <para>
        /// By default, group item will render as expander view which has header and underline view. In header view, it
        /// renders a label at start and arrow at end. Through this property, you can customize the complete header view
        /// as per your preference.
        /// </para>
        /// </remarks>
        /// <seealso cref="DataFormGroupItem"/>
        public DataTemplate? GroupHeaderTemplate
        {
            get { return (DataTemplate)GetValue(GroupHeaderTemplateProperty); }
            set { SetValue(GroupHeaderTemplateProperty, value); }
        }

        /// <summary>
        /// Gets or sets the editor border color for internal purpose only.
        /// </summary>
        /// <value>
        /// It holds the color value of <see cref="Color"/>.
        /// </value>
        internal Color EditorBorderColor
        {
            get { return (Color)GetValue(EditorBorderColorProperty); }
            set { SetValue(EditorBorderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the editor focused border color for internal purpose only.
        /// </summary>
        /// <value>
        /// It holds the color value of <see cref="Color"/>.
        /// </value>
        internal Color FocusedBorderColor
        {
            get { return (Color)GetValue(FocusedBorderColorProperty); }
            set { SetValue(FocusedBorderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the Hint label text color for internal purpose only.
        /// </summary>
        /// <value>
        /// It holds the color value of <see cref="Color"/>.
        /// </value>
        internal Color HintlabelTextColor
        {
            get { return (Color)GetValue(HintlabelTextColorProperty); }
            set { SetValue(HintlabelTextColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets the edotor disabled border color for internal purpose only.
        /// </summary>
        /// <value>
        /// It holds the color value of <see cref="Color"/>.
        /// </value>
        internal Color DisabledEditorBorderColor
        {
            get { return (Color)GetValue(DisabledEditorBorderColorProperty); }
            set { SetValue(DisabledEditorBorderColorProperty, value); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the datatorm is consume theme for internal purpose only.
        /// </summary>
        internal bool IsAppliedTheme { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// Describes how a <see cref="DataFormItem"/> in the data form should be edited using an appropriate data entry editor.
        /// </summary>
        /// <param name="name">
        /// Specifies the name of the property in the <see cref="DataObject"/> property to establish mapping.
        /// </param>
        /// <param name="editor">
        /// Specifies one of the <see cref="DataFormEditorType"/> values that defines the type of editor for the data form item referenced by the specified name parameter.
        /// For example, <see cref="DataFormEditorType.ComboBox"/>
        /// </param>
        /// <example>
        /// <para><b>XAML:</b>
        /// The following example demonstrates how to register the editor for property from the DataFormRegisterEditor event handler.
        /// </para>
        /// <code lang="XAML">
        /// <![CDATA[
        /// <inputs:SfDataForm.Behaviors>
        ///     <local:DataFormRegisterEditorBehavior />
        /// </inputs:SfDataForm.Behaviors>
        /// ]]>
        /// </code>
        /// <para><b>C#:</b>
        /// The following example demonstrates how to register the editor for property from the DataFormRegisterEditor event handler.
        /// </para>
        /// <code lang="C#"><![CDATA[
        /// public class DataFormRegisterEditorBehavior : Behavior<SfDataForm>
        /// {
        ///     #region Constructor
        ///     
        ///     public DataFormRegisterEditorBehavior() : base()
        ///     {
        ///     }
        ///     
        ///     #endregion
        ///     
        ///     #region Internal override methods
        ///     
        ///     protected override void OnAttachedTo(SfDataForm bindable)
        ///     {
        ///         bindable.RegisterEditor("EmployeeCode", DataFormEditorType.ComboBox);
        ///         base.OnAttachedTo(bindable);
        ///     }
        ///     #endregion
        /// }
        /// ]]>
        ///   </code>
        /// </example>
        public void RegisterEditor(string propertyName, DataFormEditorType editor)
        {
            // This is a no-op while itemManager is null, so a registration made before the manager
            // exists is dropped.
            itemManager?.RegisterPropertyEditor(propertyName, editor);
        }

        /// <summary>
        /// Describes how a <see cref="DataFormItem"/> in the data form should be edited using an appropriate data entry editor.
        /// </summary>
        /// <param name="type">
        /// The data type of the property in the <see cref="DataObject"/> property to establish mapping.
        /// </param>
        /// <param name="editor">
        /// Specifies one of the <see cref="DataFormEditorType"/> values that defines the type of editor for the data form item referenced by the specified name parameter.
        /// For example, <see cref="DataFormEditorType.ComboBox"/>
        /// </param>
        /// <example>
        /// <para><b>XAML:</b>
        /// The following example demonstrates how to register the editor for the type view from the DataFormRegisterEditor event handler.
        /// </para>
        /// <code lang="XAML">
        /// <![CDATA[
        /// <inputs:SfDataForm.Behaviors>
        ///     <local:DataFormRegisterEditorBehavior />
        /// </inputs:SfDataForm.Behaviors>
        /// ]]>
        /// </code>
        /// <para><b>C#:</b>
        /// The following example demonstrates how to register the editor for the type view from the DataFormRegisterEditor event handler.
        /// </para>
        /// <code lang="C#"><![CDATA[
        /// public class DataFormRegisterEditorBehavior : Behavior<SfDataForm>
        /// {
        ///     #region Constructor
        ///     
        ///     public DataFormRegisterEditorBehavior() : base()
        ///     {
        ///     }
        ///     
        ///     #endregion
        ///     
        ///     #region Internal override methods
        ///     
        ///     protected override void OnAttachedTo(SfDataForm bindable)
        ///     {
        ///         bindable.RegisterEditor(typeof(string), DataFormEditorType.ComboBox);
        ///         base.OnAttachedTo(bindable);
        ///     }
        ///     #endregion
        /// }
        /// ]]>
        ///   </code>
        /// </example>
        /// <remarks>
        /// Registering editors for the type will not be effective for the properties that have editor registered.
        /// </remarks>
        public void RegisterEditor(Type type, DataFormEditorType editor)
        {
            // This is a no-op while itemManager is null, so the registration is dropped.
            itemManager?.RegisterTypeEditor(type, editor);
        }

        /// <summary>
        /// Used to register the custom editor represent any item rendered in the <see cref="SfDataForm"/>.
        /// </summary>
        /// <param name="name">
        /// Specifies the name of the property in the <see cref="DataObject"/> property to establish mapping.
        /// </param>
        /// <param name="editor">
        /// Specifies the type of editor that inherits <see cref="IDataFormEditor"/> interface to map the the same editor for the data form item.
        /// </param>
        /// <example>
        /// <para><b>XAML:</b>
        /// The following example demonstrates how to register the custom editor for a property from the DataFormRegisterEditor event handler.
        /// </para>
        /// <code lang="XAML">
        /// <![CDATA[
        /// <input:SfDataForm.Behaviors>
        ///     <local:DataFormRegisterEditorBehavior />
        /// </input:SfDataForm.Behaviors>
        /// ]]>
        /// </code>
        /// <para><b>C#:</b>
        /// The following example demonstrates how to register the custom editor for a property from the DataFormRegisterEditor event handler.
        /// </para>
        /// <code lang="C#"><![CDATA[
        /// public class DataFormRegisterEditorBehavior : Behavior<SfDataForm>
        /// {
        ///     #region Constructor
        ///     
        ///     public DataFormRegisterEditorBehavior() : base()
        ///     {
        ///     }
        ///     
        ///     #endregion
        ///     
        ///     #region Internal override methods
        ///     
        ///     protected override void OnAttachedTo(SfDataForm bindable)
        ///     {
        ///         bindable.RegisterEditor("EmployeeCode", new CustomEditor());
        ///         base.OnAttachedTo(bindable);
        ///     }
        ///     #endregion
        /// }
        /// ]]>
        ///   </code>
        /// </example>
        /// <remarks>
        /// The editor for property with string type will not be applied.
        /// If <see cref="DataFormItem.DataFormEditorType"/> is <see cref="DataFormEditorType.ComboBox"/> 
        /// and custom editor also provided in <see cref="DataFormRegisterEditor"/> event the editor generated for the <see cref="DataFormItem"/> will be editor with <see cref="DataFormEditorType.ComboBox"/>.
        /// </remarks>
        public void RegisterEditor(string propertyName, IDataFormEditor editor)
        {
            // This is a no-op while itemManager is null, so the registration is dropped.
            itemManager?.RegisterCustomEditor(propertyName, editor);
        }

        /// <summary>
        /// Validates the data form items.
        /// </summary>
        /// <returns></returns>
        /// <remarks>
        /// This will raise the <see cref="ValidateForm"/> event.
        /// </remarks>
        public bool Validate()
        {
            // Starts at true, so a form with no items validates as valid.
            bool result = true;
            foreach (var item in Items)
            {
                // A group is validated through its own Items. An item flagged IsGroup that is not
                // a DataFormGroupItem falls through to the DataFormItem check below.
                if (item.IsGroup && item as DataFormGroupItem is DataFormGroupItem dataFormGroupItem)
                {
                    // The call sits before && result so that every item is still validated, and
                    // shows its message, after an earlier one fails. Writing result && would
                    // short-circuit and skip the rest.
                    result = DataFormItemHelper.ValidateDataFormGroupItem(dataFormGroupItem.Items, this) && result;
                    continue;
                }

                // An item that is neither a group nor a DataFormItem is skipped and does not
                // affect the result.
                if (item as DataFormItem is DataFormItem dataFormItem)
                {
                    result = DataFormItemHelper.ValidateDataFormItem(dataFormItem, this) && result;
                }
            }

            // Raised after all items are validated, whatever the result. The event arguments come
            // from the helper, and nothing a handler does changes the returned value.
            if (ValidateForm != null)
            {
                var eventArgs = DataFormItemHelper.GetValidateFormEventArgDetails(this);
                ValidateForm.Invoke(this, eventArgs);
            }

            return result;
        }

        /// <summary>
        /// Validates the specified properties.
        /// </summary>
        /// <param name="propertyName">The list containing the name of the properties to be validated.</param>
        /// <returns>Returns <see langword="true"/> if all the specified properties are valid; otherwise, <see langword="false"/>.</returns>
        /// <remarks>
        /// This will not raise the <see cref="ValidateForm"/> event.
        /// </remarks>
        public bool Validate(List<string> propertyName)
        {
            bool result = true;
            // A name with no matching item is ignored, so an empty list or a list of unknown names
            // returns true. A duplicate name is validated twice.
            foreach (string name in propertyName)
            {
                var item = DataFormItemHelper.GetDataFormItem(this, name);
                if (item != null)
                {
                    // The call comes first so that a failed item does not stop the later names
                    // from being validated.
                    result = DataFormItemHelper.ValidateDataFormItem(item, this) && result;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the data entry item associated with the group header name.
        /// </summary>
        /// <param name="groupName">Specifies group header name for the <see cref="DataFormGroupItem"/>.</param>
        /// <returns>Returns data form group item.</returns>
        public DataFormGroupItem GetDataFormGroupItem(string groupName)
        {
            // The ! only silences the compiler; the helper's result is returned as is, even though
            // the return type is not nullable.
            return DataFormViewHelper.GetDataFormGroupItem(this, groupName)!;
        }

        /// <summary>
        /// Gets the data entry item associated with the property name.
        /// </summary>
        /// <param name="propertyName">Specifies property name for the <see cref="DataFormItem"/>.</param>
        /// <returns>Returns data form item.</returns>
        public DataFormItem? GetDataFormItem(string propertyName)
        {
            return DataFormItemHelper.GetDataFormItem(this, propertyName);
        }

        /// <summary>
        /// Commits all the <see cref="DataFormItemView"/> objects in the data form.
        /// </summary>
        public void Commit()
        {
            // Runs full validation first, which also raises ValidateForm. Its result is not
            // checked, so the commit below runs whether or not the items are valid.
            Validate();
            foreach (var item in Items)
            {
                if (item.IsGroup && item as DataFormGroupItem is DataFormGroupItem dataFormGroupItem)
                {
                    DataFormItemHelper.CommitDataFormGroupItem(dataFormGroupItem.Items);
                    continue;
                }

                // Every item that is not a group is passed on as a DataFormViewItem; unlike
                // Validate, there is no DataFormItem type check here.
                DataFormItemHelper.CommitDataFormItem(item);
            }
        }

        /// <summary>
        /// Updates the editor based on the property name of the binding context.
        /// </summary>
        /// <param name="propertyName">Specifies the property name to update the respective data form item.</param>
        public void UpdateEditor(string propertyName)
        {
            var dataFormItem = DataFormItemHelper.GetDataFormItem(this, propertyName);
            // Does nothing when no item matches the name, when the item's editor view has not been
            // created yet, or when its editor does not implement IDataFormEditorBase.
            if (dataFormItem is not null && dataFormItem.DataFormEditorView is not null && dataFormItem.DataFormEditorBase is IDataFormEditorBase editorBase)
            {
                editorBase.UpdateEditorView(dataFormItem, dataFormItem.DataFormEditorView);
            }
        }

        #endregion

        #region Override methods

        /// <summary>
        /// Called when the <see cref="View.BindingContext"/> property changes.
        /// </summary>
        protected override void OnBindingContextChanged()
        {
            // The base call comes first so that BindingContext already holds the new value when it
            // is pushed down below.
            base.OnBindingContextChanged();
            // The style and settings objects are not views, so bindings inside them would not see
            // the form's context without this. SetInheritedBindingContext does not override a
            // context that was set on them explicitly.
            if (EditorTextStyle != null)
            {
                BindableObject.SetInheritedBindingContext(EditorTextStyle, BindingContext);
            }

            if (LabelTextStyle != null)
            {
                BindableObject.SetInheritedBindingContext(LabelTextStyle, BindingContext);
            }

            if (ErrorLabelTextStyle != null)
            {
                BindableObject.SetInheritedBindingContext(ErrorLabelTextStyle, BindingContext);
            }

            if (ValidMessageLabelTextStyle != null)
            {
                BindableObject.SetInheritedBindingContext(ValidMessageLabelTextStyle, BindingContext);
            }

            if (DefaultLayoutSettings != null)
            {
                BindableObject.SetInheritedBindingContext(DefaultLayoutSettings, BindingContext);
            }

            // The items receive the same context last, after the shared style and settings
            // objects.
            SetItemsBindingContext();
        }
        #endregion

        #region PropertyChanged event

        static void OnDataObjectChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var dataForm = bindable as SfDataForm;
            if (dataForm is not null)
            {
                // Unsubscribe from the old object first, so it no longer pushes updates into this
                // form and no longer holds a reference to it.
                if (oldValue is not null && (oldValue as INotifyPropertyChanged) is INotifyPropertyChanged oldobject)
                {
                    oldobject.PropertyChanged -= dataForm.OnDataFormItemPropertyChanged;
                }

                // An object without INotifyPropertyChanged is still shown, but later changes to
                // its properties reach the editors only through UpdateEditor.
                if (newValue is not null && (newValue as INotifyPropertyChanged) is INotifyPropertyChanged newObject)
                {
                    newObject.PropertyChanged += dataForm.OnDataFormItemPropertyChanged;
                }
            }

            // The subscription is moved even before load. Rebuilding is skipped until the form is
            // loaded, and it never happens here with manual items, so those items stay as they
            // were after the data object changes.
            if (dataForm is null || !dataForm.IsLoaded || !dataForm.AutoGenerateItems)
            {
                return;
            }

            // Order matters: the old item views are cleared, the items are regenerated, and only
            // then is the form laid out. Laying out without regenerating would show editors for
            // the old object.
            dataForm.itemManager?.ClearDataFormItemsViews();
            dataForm.InitializeDataFormItems();
            dataForm.dataFormLayout?.UpdateLayout();
        }

        private static void OnEditorTextStyleChanged(BindableObject bindable, object? oldValue, object? newValue)
        {
            if (bindable is not SfDataForm dataForm)
            {
                return;
            }

            if (oldValue is DataFormTextStyle oldStyle)
            {
                // The old style is detached, by clearing Parent and unsubscribing, so later edits
                // to a style that is no longer used do not restyle this form.
                oldStyle.Parent = null;
                oldStyle.PropertyChanged -= dataForm.OnEditorTextStylePropertyChanged;
            }

            if (newValue is DataFormTextStyle newStyle)
            {
                // The new style is parented to the form, and its property changes restyle the
                // editors.
                newStyle.Parent = dataForm;
                newStyle.PropertyChanged += dataForm.OnEditorTextStylePropertyChanged;
            }

            // Before load, or without the item manager, only the wiring above is done and no
            // editor is restyled.
            if (dataForm.itemManager == null || !dataForm.IsLoaded)
            {
                return;
            }

            // Passes the fixed name "Empty" instead of a property name. A change inside the style
            // goes through OnEditorTextStylePropertyChanged, which passes the real property name.
            dataForm.itemManager?.UpdateEditorTextStyle("Empty");
        }

        private static void OnLabelTextStyleChanged(BindableObject bindable, object? oldValue, object? newValue)
        {
            if (bindable is not SfDataForm dataForm)
            {
                return;
            }

            // Same detach and attach rule as for EditorTextStyle.
            if (oldValue is DataFormTextStyle oldStyle)
            {
                oldStyle.Parent = null;
                oldStyle.PropertyChanged -= dataForm.OnLabelTextStylePropertyChanged;
            }

            if (newValue is DataFormTextStyle newStyle)
            {
                newStyle.Parent = dataForm;
                newStyle.PropertyChanged += dataForm.OnLabelTextStylePropertyChanged;
            }

            // Before load, or without the item manager, only the wiring above is done.
            if (dataForm.itemManager == null || !dataForm.IsLoaded)
            {
                return;
            }

            dataForm.itemManager?.UpdateLabelTextStyle();
        }

        /// <summary>
        /// Shared by ErrorLabelTextStyle and ValidMessageLabelTextStyle. Either change restyles
        /// both kinds of message label.
        /// </summary>
        private static void OnValidMessageAndErrorLabelChanged(BindableObject bindable, object? oldValue, object? newValue)
        {
            if (bindable is not SfDataForm dataForm)
            {
                return;
            }

            if (oldValue is DataFormTextStyle oldStyle)
            {
                oldStyle.Parent = null;
                oldStyle.PropertyChanged -= dataForm.OnValidMessageAndErrorLabelPropertyChanged;
            }

            if (newValue is DataFormTextStyle newStyle)
            {
                newStyle.Parent = dataForm;
                newStyle.PropertyChanged += dataForm.OnValidMessageAndErrorLabelPropertyChanged;
            }

            if (dataForm.itemManager == null || !dataForm.IsLoaded)
            {
                return;
            }

            dataForm.itemManager?.UpdateValidMessageAndErrorLabelStyle();
        }

        /// <summary>
        /// Shared by EditorBorderColor and DisabledEditorBorderColor. Changes made before load, or
        /// while the item manager is null, are not applied here.
        /// </summary>
        private static void OnEditorBorderStrokeChanged(BindableObject bindable, object? oldValue, object? newValue)
        {
            if (bindable is not SfDataForm dataForm || dataForm.itemManager is null || !dataForm.IsLoaded)
            {
                return;
            }

            dataForm.itemManager?.UpdateEditorBorderStroke();
        }

        /// <summary>
        /// Changes made before load, or while the item manager is null, are not applied here.
        /// </summary>
        private static void OnEditorFocusedBorderStrokeChanged(BindableObject bindable, object? oldValue, object? newValue)
        {
            if (bindable is not SfDataForm dataForm || dataForm.itemManager is null || !dataForm.IsLoaded)
            {
                return;
            }

            dataForm.itemManager?.UpdateEditorFocusedBorderStroke();
        }

        /// <summary>
        /// Changes made before load, or while the item manager is null, are not applied here.
        /// </summary>
        private static void OnHintLabelTextColorChanged(BindableObject bindable, object? oldValue, object? newValue)
        {
            if (bindable is not SfDataForm dataForm || dataForm.itemManager is null || !dataForm.IsLoaded)
            {
                return;
            }

            dataForm.itemManager?.UpdateHintLabelTextStyle();
        }

        private static void OnDataFormItemsChanged(BindableObject bindable, object? oldValue, object? newValue)
        {

            // Returns when AutoGenerateItems is true or the item manager is null; in those cases
            // the new collection is not wired for add and remove here.
            if (bindable is not SfDataForm dataForm || dataForm.itemManager is null || dataForm.AutoGenerateItems)
            {
                return;
            }

            // The old collection is unwired before the new one is wired, so changes to a replaced
            // collection no longer reach the form.
            if (oldValue is not null && (oldValue as INotifyCollectionChanged) is INotifyCollectionChanged old)
            {
                dataForm.itemManager.UnWireDateFormItemsCollectionChanged(old);
            }

            if (newValue is not null && (newValue as INotifyCollectionChanged) is INotifyCollectionChanged newCollection)
            {
                dataForm.itemManager.WireDateFormItemsCollectionChanged(newCollection);
            }

            // The wiring above is done even before load, but the views are rebuilt only when the
            // reference really changed and the form is loaded.
            if (oldValue != newValue && dataForm.IsLoaded)
            {
                dataForm.itemManager?.ClearDataFormItemsViews();
                dataForm.InitializeDataFormItems();
                dataForm.dataFormLayout?.UpdateLayout();
            }
        }

        private static void OnIsReadOnlyChanged(BindableObject bindable, object? oldValue, object? newValue)
        {
            // Returns when no item views exist yet, since there is nothing to make read-only.
            if (bindable is not SfDataForm dataForm || dataForm.itemManager is null || dataForm.itemManager.DataFormItemsView is null || dataForm.itemManager.DataFormItemsView?.Count == 0 || !dataForm.IsLoaded)
            {
                return;
            }

            dataForm.itemManager?.UpdateDataFormReadOnly();
        }

        private static void OnDefaultLayoutSettingsChanged(BindableObject bindable, object? oldValue, object? newValue)
        {
            // This guard comes before the rewiring below. A settings object assigned before load,
            // or while no item views exist, is not subscribed here and the old one stays
            // subscribed; OnBindingContextChanged still passes the binding context to it.
            if (bindable is not SfDataForm dataForm || dataForm.itemManager is null || dataForm.itemManager.DataFormItemsView is null || dataForm.itemManager.DataFormItemsView?.Count == 0 || !dataForm.IsLoaded)
            {
                return;
            }

            if (oldValue is DataFormDefaultLayoutSettings oldSetting)
            {
                // Unlike the text styles, which clear Parent, the old settings lose their binding
                // context.
                oldSetting.BindingContext = null;
                oldSetting.PropertyChanged -= dataForm.OnDefaultLayoutSettingsPropertyChanged;
            }

            if (newValue is DataFormDefaultLayoutSettings settings)
            {
                // Inherited rather than assigned, so a context that was set on the settings object
                // explicitly is kept.
                BindableObject.SetInheritedBindingContext(settings, dataForm.BindingContext);
                settings.PropertyChanged += dataForm.OnDefaultLayoutSettingsPropertyChanged;
            }

            dataForm.itemManager?.UpdateItemDefaultLayoutSetting();
        }

        #endregion

        #region Helper methods
        void OnLabelTextStylePropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // Any property change in the label style restyles every label.
            itemManager?.UpdateLabelTextStyle();
        }

        void OnEditorTextStylePropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // The ! only silences the compiler; a change reported with a null property name is
            // passed on as null.
            itemManager?.UpdateEditorTextStyle(e.PropertyName!);
        }

        void OnValidMessageAndErrorLabelPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            itemManager?.UpdateValidMessageAndErrorLabelStyle();
        }

        void OnDataFormItemPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            // The e?. guards against null arguments. A null property name, which by the
            // INotifyPropertyChanged convention means that all properties changed, is skipped, so
            // no editor is refreshed for it.
            if (e?.PropertyName is not null)
            {
                // The data object's property name is looked up as an item name; a name with no
                // matching item is ignored in UpdateEditor.
                UpdateEditor(e.PropertyName);
            }
        }

        #endregion
    }
}
