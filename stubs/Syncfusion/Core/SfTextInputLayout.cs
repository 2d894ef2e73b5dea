// Stand-in for Syncfusion.Maui.Core.SfTextInputLayout: a hint and a container around one input view
// (its Content, a child of the layout). Nothing is drawn; the device finds the input by its Hint.
namespace Syncfusion.Maui.Core;

public enum ContainerType
{
    Filled,
    Outlined,
    None
}

public class SfTextInputLayout : ContentView
{
    public static readonly BindableProperty HintProperty = BindableProperty.Create(nameof(Hint), typeof(string), typeof(SfTextInputLayout), string.Empty);
    public static readonly BindableProperty ContainerTypeProperty = BindableProperty.Create(nameof(ContainerType), typeof(ContainerType), typeof(SfTextInputLayout), ContainerType.Filled);
    public static readonly BindableProperty ContainerBackgroundProperty = BindableProperty.Create(nameof(ContainerBackground), typeof(Brush), typeof(SfTextInputLayout));
    public static readonly BindableProperty OutlineCornerRadiusProperty = BindableProperty.Create(nameof(OutlineCornerRadius), typeof(double), typeof(SfTextInputLayout), 0d);
    public static readonly BindableProperty EnablePasswordVisibilityToggleProperty = BindableProperty.Create(nameof(EnablePasswordVisibilityToggle), typeof(bool), typeof(SfTextInputLayout), false);

    public SfTextInputLayout()
    {
        LicenseHelper.ValidateLicense(this);
    }

    public string Hint { get => (string)GetValue(HintProperty)!; set => SetValue(HintProperty, value); }

    public ContainerType ContainerType { get => (ContainerType)GetValue(ContainerTypeProperty)!; set => SetValue(ContainerTypeProperty, value); }

    public Brush? ContainerBackground { get => (Brush?)GetValue(ContainerBackgroundProperty); set => SetValue(ContainerBackgroundProperty, value); }

    public double OutlineCornerRadius { get => (double)GetValue(OutlineCornerRadiusProperty)!; set => SetValue(OutlineCornerRadiusProperty, value); }

    /// <summary>
    /// Only kept: the real control adds a button beside the input that shows or hides the password
    /// typed in its Entry, but here no button is added and the Entry's IsPassword stays as it was
    /// set.
    /// </summary>
    public bool EnablePasswordVisibilityToggle { get => (bool)GetValue(EnablePasswordVisibilityToggleProperty)!; set => SetValue(EnablePasswordVisibilityToggleProperty, value); }

    // the assistive labels (hint, helper and error text) and the outline, as the data form sets them; only kept
    public static readonly BindableProperty ShowHintProperty = BindableProperty.Create(nameof(ShowHint), typeof(bool), typeof(SfTextInputLayout), true);
    public static readonly BindableProperty HintLabelStyleProperty = BindableProperty.Create(nameof(HintLabelStyle), typeof(LabelStyle), typeof(SfTextInputLayout));
    public static readonly BindableProperty ShowHelperTextProperty = BindableProperty.Create(nameof(ShowHelperText), typeof(bool), typeof(SfTextInputLayout), true);
    public static readonly BindableProperty HelperTextProperty = BindableProperty.Create(nameof(HelperText), typeof(string), typeof(SfTextInputLayout), string.Empty);
    public static readonly BindableProperty HelperLabelStyleProperty = BindableProperty.Create(nameof(HelperLabelStyle), typeof(LabelStyle), typeof(SfTextInputLayout));
    public static readonly BindableProperty HasErrorProperty = BindableProperty.Create(nameof(HasError), typeof(bool), typeof(SfTextInputLayout), false);
    public static readonly BindableProperty ErrorTextProperty = BindableProperty.Create(nameof(ErrorText), typeof(string), typeof(SfTextInputLayout), string.Empty);
    public static readonly BindableProperty ReserveSpaceForAssistiveLabelsProperty = BindableProperty.Create(nameof(ReserveSpaceForAssistiveLabels), typeof(bool), typeof(SfTextInputLayout), true);
    public static readonly BindableProperty LeadingViewPositionProperty = BindableProperty.Create(nameof(LeadingViewPosition), typeof(ViewPosition), typeof(SfTextInputLayout), ViewPosition.Inside);
    public static readonly BindableProperty TrailingViewPositionProperty = BindableProperty.Create(nameof(TrailingViewPosition), typeof(ViewPosition), typeof(SfTextInputLayout), ViewPosition.Inside);
    public static readonly BindableProperty InputViewPaddingProperty = BindableProperty.Create(nameof(InputViewPadding), typeof(Thickness), typeof(SfTextInputLayout), default(Thickness));
    public static readonly BindableProperty StrokeProperty = BindableProperty.Create(nameof(Stroke), typeof(Color), typeof(SfTextInputLayout));
    public static readonly BindableProperty FocusedStrokeThicknessProperty = BindableProperty.Create(nameof(FocusedStrokeThickness), typeof(double), typeof(SfTextInputLayout), 2d);
    public static readonly BindableProperty UnfocusedStrokeThicknessProperty = BindableProperty.Create(nameof(UnfocusedStrokeThickness), typeof(double), typeof(SfTextInputLayout), 1d);
    public static readonly BindableProperty IsHintAlwaysFloatedProperty = BindableProperty.Create(nameof(IsHintAlwaysFloated), typeof(bool), typeof(SfTextInputLayout), false);
    public static readonly BindableProperty EnableHintAnimationProperty = BindableProperty.Create(nameof(EnableHintAnimation), typeof(bool), typeof(SfTextInputLayout), true);

    public bool ShowHint { get => (bool)GetValue(ShowHintProperty)!; set => SetValue(ShowHintProperty, value); }

    public LabelStyle? HintLabelStyle { get => (LabelStyle?)GetValue(HintLabelStyleProperty); set => SetValue(HintLabelStyleProperty, value); }

    public bool ShowHelperText { get => (bool)GetValue(ShowHelperTextProperty)!; set => SetValue(ShowHelperTextProperty, value); }

    public string HelperText { get => (string)GetValue(HelperTextProperty)!; set => SetValue(HelperTextProperty, value); }

    public LabelStyle? HelperLabelStyle { get => (LabelStyle?)GetValue(HelperLabelStyleProperty); set => SetValue(HelperLabelStyleProperty, value); }

    public bool HasError { get => (bool)GetValue(HasErrorProperty)!; set => SetValue(HasErrorProperty, value); }

    public string ErrorText { get => (string)GetValue(ErrorTextProperty)!; set => SetValue(ErrorTextProperty, value); }

    public bool ReserveSpaceForAssistiveLabels { get => (bool)GetValue(ReserveSpaceForAssistiveLabelsProperty)!; set => SetValue(ReserveSpaceForAssistiveLabelsProperty, value); }

    public ViewPosition LeadingViewPosition { get => (ViewPosition)GetValue(LeadingViewPositionProperty)!; set => SetValue(LeadingViewPositionProperty, value); }

    public ViewPosition TrailingViewPosition { get => (ViewPosition)GetValue(TrailingViewPositionProperty)!; set => SetValue(TrailingViewPositionProperty, value); }

    public Thickness InputViewPadding { get => (Thickness)GetValue(InputViewPaddingProperty)!; set => SetValue(InputViewPaddingProperty, value); }

    public Color Stroke { get => (Color)GetValue(StrokeProperty)!; set => SetValue(StrokeProperty, value); }

    public double FocusedStrokeThickness { get => (double)GetValue(FocusedStrokeThicknessProperty)!; set => SetValue(FocusedStrokeThicknessProperty, value); }

    public double UnfocusedStrokeThickness { get => (double)GetValue(UnfocusedStrokeThicknessProperty)!; set => SetValue(UnfocusedStrokeThicknessProperty, value); }

    public bool IsHintAlwaysFloated { get => (bool)GetValue(IsHintAlwaysFloatedProperty)!; set => SetValue(IsHintAlwaysFloatedProperty, value); }

    public bool EnableHintAnimation { get => (bool)GetValue(EnableHintAnimationProperty)!; set => SetValue(EnableHintAnimationProperty, value); }
}
