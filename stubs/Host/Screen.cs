// Part of the device stand-in: what the screen shows, as text. Each visible element that carries text
// or a value gets a line (labels, buttons as [text], fields as "hint: value", switches, busy indicators);
// list items get one line each ("- ", with the colour of their frame last), an open popup is shown below the page with its buttons, and the
// tabs of the shell at the bottom. Icon glyphs show as their code, e.g. [f291]; a named button shows its
// x:Name too; an empty field of colour that reacts to a tap shows as its colour, e.g. [#008AB3].
using System.Globalization;
using System.Text;
using Microsoft.Maui.Controls;
using Plugin.MauiMTAdmob.Controls;
using Syncfusion.Maui.Core;
using Syncfusion.Maui.Inputs;
using Syncfusion.Maui.Popup;
using ZXing.Net.Maui.Controls;
using Application = Microsoft.Maui.Controls.Application;

namespace Host;

public static class Screen
{
    public static string Render(Device device)
    {
        for (var attempt = 0; ; attempt++)
        {
            try
            {
                return RenderCore(device);
            }
            catch (InvalidOperationException) when (attempt < 20)
            {
                Thread.Sleep(50); // the app changed a collection while it was read: read again
            }
        }
    }

    internal static string TryRender(Device device)
    {
        try
        {
            return RenderCore(device);
        }
        catch (InvalidOperationException)
        {
            return string.Empty;
        }
    }

    private static string RenderCore(Device device)
    {
        var page = device.CurrentPage;
        if (page == null)
        {
            return "(no page)";
        }

        // Layout runs at a fixed 400 by 800, not at the size of a device's screen.
        page.Measure(400, 800);
        page.Arrange(new Microsoft.Maui.Graphics.Rect(0, 0, 400, 800));
        var lines = new List<string> { $"== {Clean(page.Title)} ==" };
        var tools = page.ToolbarItems.Where(t => t.IsEnabled).Select(t => $"[{Clean(t.Text)}]").ToList();
        if (tools.Count > 0)
        {
            lines.Add("toolbar: " + string.Join(' ', tools));
        }

        if (page is ContentPage { Content: { } content })
        {
            RenderElement(content, 1, lines);
        }

        if (OpenPopup(page) is { } popup)
        {
            lines.Add($"  -- {Clean(popup.HeaderTitle)} --");
            if (popup.PopupContent != null)
            {
                RenderElement(popup.PopupContent, 2, lines);
            }

            lines.Add(popup.AppearanceMode == PopupButtonAppearanceMode.TwoButton
                ? $"  [{Clean(popup.AcceptButtonText)}] [{Clean(popup.DeclineButtonText)}]"
                : $"  [{Clean(popup.AcceptButtonText)}]");
        }

        if (Application.Current?.MainPage is Shell shell)
        {
            lines.Add("tabs: " + string.Join(" | ", shell.Items.Select(i =>
                (i == shell.CurrentItem ? "*" : string.Empty) + Clean(i.Title ?? i.Items.FirstOrDefault()?.Items.FirstOrDefault()?.Title))));
        }

        return string.Join(Environment.NewLine, lines);
    }

    private static void RenderElement(Element element, int indent, List<string> lines)
    {
        if (element is VisualElement { IsVisible: false } or SfPopup or MTAdView)
        {
            return;
        }

        var pad = new string(' ', indent * 2);
        switch (element)
        {
            case Label label:
                if (Clean(label.ShownTextOf()) is { Length: > 0 } text)
                {
                    lines.Add(pad + text);
                }

                return;
            case Button button:
                lines.Add($"{pad}[{Clean(button.Text)}]" + (button.StyleId != null ? $" ({button.StyleId})" : string.Empty));
                return;
            case SfTextInputLayout layout when layout.Content != null && IsInput(layout.Content):
                lines.Add($"{pad}{Clean(layout.Hint)}: {ValueOf(layout.Content)}");
                return;
            case var input when IsInput(input):
                lines.Add($"{pad}{Clean(LabelOf(input))}: {ValueOf(input)}");
                return;
            case Switch toggle:
                lines.Add(pad + (toggle.IsToggled ? "(on)" : "(off)"));
                return;
            case CheckBox checkBox:
                lines.Add(pad + (checkBox.IsChecked ? "[x]" : "[ ]"));
                return;
            case ActivityIndicator indicator:
                if (indicator.IsRunning)
                {
                    lines.Add(pad + "(busy)");
                }

                return;
            case View when ColorOf(element) is { } color:
                lines.Add($"{pad}[{color}]");
                return;
            case CameraBarcodeReaderView:
                lines.Add(pad + "(camera open: scan <code>)");
                return;
            case ItemsView items:
                foreach (var item in items.LogicalChildren.OfType<View>())
                {
                    var itemLines = new List<string>();
                    RenderElement(item, 0, itemLines);
                    if (Visible(item).OfType<Frame>().FirstOrDefault(f => f.BackgroundColor != null && ColorOf(f) == null) is { } frame)
                    {
                        itemLines.Add(frame.BackgroundColor.ToArgbHex());
                    }

                    if (itemLines.Count > 0)
                    {
                        lines.Add($"{pad}- {string.Join(" | ", itemLines.Select(l => l.Trim()))}");
                    }
                }

                return;
        }

        foreach (var child in element.LogicalChildren)
        {
            RenderElement(child, indent, lines);
        }
    }

    /// <summary>The shown text of a label: its text, or the spans of its formatted text.</summary>
    private static string? ShownTextOf(this Label label) =>
        label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text)) : label.Text;

    /// <summary>The visible elements below <paramref name="root"/>, in screen order (popups are shown apart).</summary>
    public static IEnumerable<Element> Visible(Element root)
    {
        if (root is VisualElement { IsVisible: false })
        {
            yield break;
        }

        yield return root;
        foreach (var child in root.LogicalChildren.ToList())
        {
            if (child is SfPopup)
            {
                continue;
            }

            foreach (var element in Visible(child))
            {
                yield return element;
            }
        }
    }

    /// <summary>The popup of the page that is open, if any.</summary>
    public static SfPopup? OpenPopup(Page page) => All(page).OfType<SfPopup>().Where(p => p.IsOpen).MaxBy(p => p.OpenedAt);

    private static IEnumerable<Element> All(Element root) =>
        new[] { root }.Concat(root.LogicalChildren.ToList().SelectMany(All));

    public static string? TextOf(Element element) => element switch
    {
        Label label => Clean(label.ShownTextOf()),
        Button button => Clean(button.Text),
        Span span => Clean(span.Text),
        _ => ColorOf(element)
    };

    /// <summary>The colour of an empty view that reacts to a tap (a colour to pick), as #RRGGBB.</summary>
    private static string? ColorOf(Element element) =>
        element is View { BackgroundColor: { } color } view && !view.LogicalChildren.OfType<View>().Any() && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any()
            ? color.ToArgbHex()
            : null;

    public static bool IsInput(Element element) => element is InputView or SfAutocomplete or SfComboBox or SfNumericEntry or DatePicker;

    /// <summary>The name a field is known by: the hint of its input layout, else its placeholder.</summary>
    public static string? LabelOf(Element element)
    {
        for (var e = element.Parent; e != null && e is not Layout; e = e.Parent)
        {
            if (e is SfTextInputLayout layout)
            {
                return layout.Hint;
            }
        }

        return (element as InputView)?.Placeholder;
    }

    private static string ValueOf(Element element) => element switch
    {
        Entry { IsPassword: true } entry => new string('*', entry.Text?.Length ?? 0),
        InputView input => input.Text ?? string.Empty,
        SfAutocomplete autocomplete => autocomplete.Text ?? string.Empty,
        SfComboBox comboBox => comboBox.GetDisplayText(comboBox.SelectedItem),
        SfNumericEntry numeric => numeric.Value?.ToString(CultureInfo.CurrentCulture) ?? string.Empty,
        DatePicker picker => picker.Date.ToString("d", CultureInfo.CurrentCulture),
        _ => string.Empty
    };

    /// <summary>Types into a field as a user does: focus, the text key by key over what was there, leave.</summary>
    public static void Enter(Element field, string text)
    {
        switch (field)
        {
            case InputView input:
                input.Focus();
                for (var i = text.Length == 0 ? 0 : 1; i <= text.Length; i++)
                {
                    input.Text = text[..i];
                }

                input.Unfocus();
                break;
            case SfAutocomplete autocomplete:
                // The text is set in one step, where typing on a device changes it key by key.
                autocomplete.Text = text;
                break;
            case SfNumericEntry numeric:
                numeric.Value = double.Parse(text.Replace(',', '.'), CultureInfo.InvariantCulture);
                break;
            case SfComboBox comboBox:
                comboBox.SelectedItem = comboBox.ItemsSource?.Cast<object>().FirstOrDefault(i =>
                        string.Equals(comboBox.GetDisplayText(i), text, StringComparison.OrdinalIgnoreCase))
                    ?? throw new InvalidOperationException($"no choice '{text}'");
                break;
            case DatePicker picker:
                picker.Date = DateTime.Parse(text, CultureInfo.CurrentCulture);
                break;
        }
    }

    /// <summary>One line per text, icon glyphs (private use characters) as [code].</summary>
    private static string Clean(string? text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }

        var result = new StringBuilder();
        foreach (var c in text.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' '))
        {
            result.Append(c is >= '\uE000' and <= '\uF8FF' ? $"[{(int)c:x4}]" : c.ToString());
        }

        return result.ToString().Trim();
    }
}
