// Stand-in for Syncfusion.Maui.Popup.SfPopup: a popup with a header title, content made from
// ContentTemplate when it is first shown (a logical child of the popup, so it takes the popup's binding
// context and sits in the element tree under the page) and a footer with accept/decline buttons that run their
// commands. Nothing is drawn: the device (stubs/Host) shows PopupContent while IsOpen and presses the
// buttons with SendAccept/SendDecline.
using System.Windows.Input;
using Syncfusion.Maui.Core;

namespace Syncfusion.Maui.Popup;

public enum PopupButtonAppearanceMode
{
    OneButton,
    TwoButton
}

public class SfPopup : View
{
    public static readonly BindableProperty IsOpenProperty = BindableProperty.Create(nameof(IsOpen), typeof(bool), typeof(SfPopup), false, BindingMode.TwoWay,
        propertyChanged: (b, o, n) => ((SfPopup)b).OnIsOpenChanged((bool)n));
    public static readonly BindableProperty HeaderTitleProperty = BindableProperty.Create(nameof(HeaderTitle), typeof(string), typeof(SfPopup), string.Empty);
    public static readonly BindableProperty ShowHeaderProperty = BindableProperty.Create(nameof(ShowHeader), typeof(bool), typeof(SfPopup), true);
    public static readonly BindableProperty ShowFooterProperty = BindableProperty.Create(nameof(ShowFooter), typeof(bool), typeof(SfPopup), true);
    public static readonly BindableProperty AppearanceModeProperty = BindableProperty.Create(nameof(AppearanceMode), typeof(PopupButtonAppearanceMode), typeof(SfPopup), PopupButtonAppearanceMode.OneButton);
    public static readonly BindableProperty AcceptButtonTextProperty = BindableProperty.Create(nameof(AcceptButtonText), typeof(string), typeof(SfPopup), "ACCEPT");
    public static readonly BindableProperty DeclineButtonTextProperty = BindableProperty.Create(nameof(DeclineButtonText), typeof(string), typeof(SfPopup), "DECLINE");
    public static readonly BindableProperty AcceptCommandProperty = BindableProperty.Create(nameof(AcceptCommand), typeof(ICommand), typeof(SfPopup));
    public static readonly BindableProperty DeclineCommandProperty = BindableProperty.Create(nameof(DeclineCommand), typeof(ICommand), typeof(SfPopup));
    public static readonly BindableProperty ContentTemplateProperty = BindableProperty.Create(nameof(ContentTemplate), typeof(DataTemplate), typeof(SfPopup),
        propertyChanged: (b, o, n) => ((SfPopup)b).OnContentTemplateChanged());
    public static readonly BindableProperty PopupStyleProperty = BindableProperty.Create(nameof(PopupStyle), typeof(PopupStyle), typeof(SfPopup),
        defaultValueCreator: b => new PopupStyle());

    private View? _popupContent;

    private static long _openings;

    public SfPopup()
    {
        LicenseHelper.ValidateLicense(this);
    }

    public bool IsOpen { get => (bool)GetValue(IsOpenProperty)!; set => SetValue(IsOpenProperty, value); }

    public string HeaderTitle { get => (string)GetValue(HeaderTitleProperty)!; set => SetValue(HeaderTitleProperty, value); }

    public bool ShowHeader { get => (bool)GetValue(ShowHeaderProperty)!; set => SetValue(ShowHeaderProperty, value); }

    public bool ShowFooter { get => (bool)GetValue(ShowFooterProperty)!; set => SetValue(ShowFooterProperty, value); }

    public PopupButtonAppearanceMode AppearanceMode { get => (PopupButtonAppearanceMode)GetValue(AppearanceModeProperty)!; set => SetValue(AppearanceModeProperty, value); }

    public string AcceptButtonText { get => (string)GetValue(AcceptButtonTextProperty)!; set => SetValue(AcceptButtonTextProperty, value); }

    public string DeclineButtonText { get => (string)GetValue(DeclineButtonTextProperty)!; set => SetValue(DeclineButtonTextProperty, value); }

    public ICommand? AcceptCommand { get => (ICommand?)GetValue(AcceptCommandProperty); set => SetValue(AcceptCommandProperty, value); }

    public ICommand? DeclineCommand { get => (ICommand?)GetValue(DeclineCommandProperty); set => SetValue(DeclineCommandProperty, value); }

    public DataTemplate? ContentTemplate { get => (DataTemplate?)GetValue(ContentTemplateProperty); set => SetValue(ContentTemplateProperty, value); }

    public PopupStyle PopupStyle { get => (PopupStyle)GetValue(PopupStyleProperty)!; set => SetValue(PopupStyleProperty, value); }

    /// <summary>When the popup was last opened, counted over all popups: the one opened last lies on top.</summary>
    public long OpenedAt { get; private set; }

    /// <summary>The view made from ContentTemplate, once the popup has been shown.</summary>
    public View? PopupContent => _popupContent;

    public void Show(bool isFullScreen = false)
    {
        LicenseHelper.ValidateLicense(this);
        IsOpen = true;
    }

    public void Dismiss() => IsOpen = false;

    /// <summary>A press on the accept button: the popup closes and AcceptCommand runs if it can.</summary>
    public void SendAccept()
    {
        if (!IsOpen)
        {
            return;
        }

        var command = AcceptCommand;
        IsOpen = false;
        if (command?.CanExecute(null) == true)
        {
            command.Execute(null);
        }
    }

    /// <summary>A press on the decline button: the popup closes and DeclineCommand runs if it can.
    /// With one button there is no decline button: the popup only closes, as when it is left.</summary>
    public void SendDecline()
    {
        if (!IsOpen)
        {
            return;
        }

        var command = AppearanceMode == PopupButtonAppearanceMode.TwoButton ? DeclineCommand : null;
        IsOpen = false;
        if (command?.CanExecute(null) == true)
        {
            command.Execute(null);
        }
    }

    private void OnIsOpenChanged(bool isOpen)
    {
        if (isOpen)
        {
            OpenedAt = Interlocked.Increment(ref _openings);
            CreatePopupContent();
        }
    }

    private void OnContentTemplateChanged()
    {
        if (_popupContent != null)
        {
            RemoveLogicalChild(_popupContent);
            _popupContent = null;
        }

        if (IsOpen)
        {
            CreatePopupContent();
        }
    }

    private void CreatePopupContent()
    {
        if (_popupContent != null || ContentTemplate == null)
        {
            return;
        }

        _popupContent = ContentTemplate.CreateContent() as View
            ?? throw new InvalidOperationException("The ContentTemplate of a SfPopup must make a View.");
        AddLogicalChild(_popupContent);
    }
}
