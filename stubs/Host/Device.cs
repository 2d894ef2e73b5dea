// Stand-in for the Android device the app runs on: it creates MainApplication and calls OnCreate, then
// MainActivity.OnCreate (which creates the window from the Application), and shows the current page as an
// indented list of its visible elements. It reads commands: show, go <tab title|route>, tap <text|x:Name>,
// type <x:Name|placeholder|hint> <text>, check <label|item text>, swipe <item text> left|right, scan <code>, back,
// widget (Launcher.cs), quit. Alerts are printed and answered y/n;
// toasts and requests to other apps (browser, mail) are printed.
using System.Collections.Concurrent;
using Android.App;
using Android.Runtime;
using meinhaushalt.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Hosting;
using Syncfusion.Maui.Popup;
using ZXing.Net.Maui.Controls;
using Application = Microsoft.Maui.Controls.Application;

namespace Host;

public sealed partial class Device(TextReader input, TextWriter output)
{
    private readonly ConcurrentQueue<(string Title, string Message, string? Accept, string Cancel, TaskCompletionSource<bool> Answer)> _alerts = new();
    private readonly object _write = new();

    /// <summary>The page on the screen: the page of the current tab or the one pushed on it.</summary>
    public Page? CurrentPage => Application.Current?.Windows.FirstOrDefault()?.Page is Shell shell ? shell.CurrentPage : Application.Current?.MainPage;

    private void Write(string text)
    {
        lock (_write)
        {
            output.WriteLine(text);
        }
    }

    public void Start()
    {
        DeviceHost.Alert = (title, message, accept, cancel) =>
        {
            var answer = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            // An alert is only queued here and is shown when Settle next polls, after the running
            // command; on a device MAUI shows the alert dialog as soon as the app asks for it.
            _alerts.Enqueue((title, message, accept, cancel, answer));
            return answer.Task;
        };
        DeviceHost.Toast = message => Write($"(toast) {message}");
        DeviceHost.Request = request => Write($"(opens) {request}");
        WatchActivities();

        var instrumentation = new Instrumentation();
        // MainApplication is built here with a zero handle and no ownership transfer, whereas on a
        // device the .NET for Android runtime calls this same constructor with the handle of the
        // application's Java peer.
        var application = new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
        instrumentation.CallApplicationOnCreate(application);
        instrumentation.CallActivityOnCreate(new MainActivity(), null);
        Settle();
    }

    /// <summary>Reads and runs commands until quit or the end of the input.</summary>
    public void Run()
    {
        Write(Render());
        while (true)
        {
            lock (_write)
            {
                output.Write("> ");
            }

            var line = input.ReadLine();
            if (line == null || line.Trim() == "quit")
            {
                return;
            }

            Write(Execute(line));
        }
    }

    /// <summary>Runs one command and returns what the screen shows then.</summary>
    public string Execute(string line)
    {
        var parts = line.Trim().Split(' ', 2, StringSplitOptions.TrimEntries);
        var argument = parts.Length > 1 ? parts[1] : string.Empty;
        string? message;
        try
        {
            message = parts[0] switch
            {
                "" or "show" => null,
                "widget" => Widget(argument),
                _ when _home => "the home screen is in front: widget tap <item text|view id>",
                "tap" when ActivityInFront is { } activity => TapView(activity.ContentView!, argument),
                "type" when ActivityInFront is { } activity => TypeView(activity.ContentView!, argument),
                "back" when ActivityInFront is { } activity => Close(activity),
                _ when ActivityInFront != null => $"'{parts[0]}' does not work here (tap, type, back)",
                "go" => Go(argument),
                "tap" => Tap(argument),
                "type" => TypeText(argument),
                "check" => Check(argument),
                "swipe" => Swipe(argument),
                "scan" => Scan(argument),
                "back" => Back(),
                _ => $"unknown command '{parts[0]}' (show, go, tap, type, check, swipe, scan, back, widget, quit)"
            };
        }
        catch (Exception e) when (e is not OutOfMemoryException)
        {
            message = $"error: {e.Message}";
        }

        Settle();
        return message == null ? Render() : message + Environment.NewLine + Render();
    }

    /// <summary>Waits until the app is quiet: no alert waits, nothing shows it is busy and the screen stayed the same for a while.</summary>
    private void Settle()
    {
        var last = string.Empty;
        var quiet = 0;
        var deadline = DateTime.UtcNow.AddSeconds(30);
        while (DateTime.UtcNow < deadline)
        {
            if (_alerts.TryDequeue(out var alert))
            {
                Answer(alert);
                quiet = 0;
                continue;
            }

            Thread.Sleep(100);
            var now = TryRender();
            quiet = now == last && !now.Contains("(busy)") ? quiet + 1 : 0;
            last = now;
            if (quiet >= 6)
            {
                return;
            }
        }
    }

    private void Answer((string Title, string Message, string? Accept, string Cancel, TaskCompletionSource<bool> Answer) alert)
    {
        var buttons = alert.Accept == null ? $"[{alert.Cancel}]" : $"[y: {alert.Accept}] [n: {alert.Cancel}]";
        lock (_write)
        {
            output.WriteLine($"!! {alert.Title}: {alert.Message} {buttons}");
            output.Write(alert.Accept == null ? "(enter) " : "(y/n) ");
        }

        var reply = input.ReadLine()?.Trim().ToLowerInvariant();
        alert.Answer.SetResult(alert.Accept != null && reply is "y" or "yes" or "j" or "ja");
    }

    private string? Go(string target)
    {
        if (Application.Current?.MainPage is not Shell shell)
        {
            return "no tabs on this screen";
        }

        var item = shell.Items.FirstOrDefault(i => string.Equals(i.Title, target, StringComparison.OrdinalIgnoreCase)
            || i.Items.Any(s => s.Items.Any(c => string.Equals(c.Title, target, StringComparison.OrdinalIgnoreCase))));
        if (item == shell.CurrentItem)
        {
            shell.Navigation.PopToRootAsync().GetAwaiter().GetResult();
            return null;
        }

        if (item != null)
        {
            shell.CurrentItem = item;
            return null;
        }

        shell.GoToAsync(target).GetAwaiter().GetResult();
        return null;
    }

    private string? Tap(string target)
    {
        var page = CurrentPage ?? throw new InvalidOperationException("no page");
        var popup = Screen.OpenPopup(page);
        if (popup != null)
        {
            if (Matches(popup.AcceptButtonText, target))
            {
                popup.SendAccept();
                return null;
            }

            if (popup.AppearanceMode == PopupButtonAppearanceMode.TwoButton && Matches(popup.DeclineButtonText, target))
            {
                popup.SendDecline();
                return null;
            }
        }

        if (popup == null)
        {
            var tool = page.ToolbarItems.FirstOrDefault(t => Matches(t.Text, target) || Matches(t.StyleId, target));
            if (tool != null)
            {
                tool.SendClicked();
                return null;
            }
        }

        return TapElement(Find(popup?.PopupContent ?? (Element)page, e => Matches(Screen.TextOf(e), target) || Matches(e.StyleId, target)), target);
    }

    private static string? TapElement(Element? element, string target)
    {
        switch (element)
        {
            case null:
                return $"nothing to tap: '{target}'";
            case Button button:
                button.SendClicked();
                return null;
            case CheckBox checkBox when !HasTap(checkBox):
                checkBox.IsChecked = !checkBox.IsChecked;
                return null;
            case Switch toggle:
                toggle.IsToggled = !toggle.IsToggled;
                return null;
        }

        for (var e = element; e != null; e = e.Parent)
        {
            var recognizer = e switch
            {
                View view => view.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault(),
                Span span => span.GestureRecognizers.OfType<TapGestureRecognizer>().FirstOrDefault(),
                _ => null
            };
            if (recognizer != null)
            {
                recognizer.SendTapped(e as View ?? (View)element);
                return null;
            }
        }

        return $"'{target}' does not react to a tap";
    }

    /// <summary>Taps the check box or switch beside a label, or the one in a list item, found by the text shown there.</summary>
    private string? Check(string target)
    {
        var page = CurrentPage ?? throw new InvalidOperationException("no page");
        for (var e = Find((Element?)Screen.OpenPopup(page)?.PopupContent ?? page, x => Matches(Screen.TextOf(x), target)); e != null; e = e.Parent)
        {
            if (Screen.Visible(e).FirstOrDefault(x => x is CheckBox or Switch) is { } toggle)
            {
                return TapElement(toggle, target);
            }
        }

        return $"no check box or switch at '{target}'";
    }

    /// <summary>Swipes a list item, found by a text shown in it, to the left or the right.</summary>
    private string? Swipe(string argument)
    {
        var words = argument.Split(' ');
        var direction = Enum.Parse<SwipeDirection>(words[^1], true);
        var target = string.Join(' ', words[..^1]);
        for (var e = Find(CurrentPage!, x => Matches(Screen.TextOf(x), target)); e != null; e = e.Parent)
        {
            if (e is View view && view.GestureRecognizers.OfType<SwipeGestureRecognizer>().FirstOrDefault(g => (g.Direction & direction) != 0) is { } swipe)
            {
                swipe.SendSwiped(view, direction);
                return null;
            }
        }

        return $"'{target}' does not react to a swipe {words[^1]}";
    }

    private static bool HasTap(View view) => view.GestureRecognizers.OfType<TapGestureRecognizer>().Any();

    private string? TypeText(string argument)
    {
        var page = CurrentPage ?? throw new InvalidOperationException("no page");
        var root = (Element?)Screen.OpenPopup(page)?.PopupContent ?? page;
        foreach (var (name, text) in Splits(argument))
        {
            var field = Find(root, e => Screen.IsInput(e) && (Matches(e.StyleId, name) || Matches(Screen.LabelOf(e), name)));
            if (field == null)
            {
                continue;
            }

            Screen.Enter(field, text);
            return null;
        }

        return $"no field for '{argument}'";
    }

    /// <summary>"Name Milch 2" can be field "Name Milch" with "2" or field "Name" with "Milch 2": the longer name first.</summary>
    private static IEnumerable<(string Name, string Text)> Splits(string argument)
    {
        var words = argument.Split(' ');
        for (var i = words.Length; i >= 1; i--)
        {
            yield return (string.Join(' ', words.Take(i)), string.Join(' ', words.Skip(i)));
        }
    }

    private string? Scan(string code)
    {
        var camera = Find(CurrentPage!, e => e is CameraBarcodeReaderView) as CameraBarcodeReaderView;
        return camera?.SendBarcodesDetected(code) == true ? null : "the camera is not open";
    }

    private string? Back()
    {
        var page = CurrentPage!;
        if (Screen.OpenPopup(page) is { } popup)
        {
            popup.Dismiss();
            return null;
        }

        if (Application.Current?.MainPage is Shell shell && shell.Navigation.NavigationStack.Count > 1)
        {
            shell.Navigation.PopAsync().GetAwaiter().GetResult();
            return null;
        }

        return "nothing to go back to";
    }

    private static bool Matches(string? text, string target) =>
        !string.IsNullOrEmpty(text) && string.Equals(text.Trim(), target.Trim(), StringComparison.OrdinalIgnoreCase);

    /// <summary>The first visible element below <paramref name="root"/> that matches, in screen order.</summary>
    private static Element? Find(Element root, Func<Element, bool> match) =>
        Screen.Visible(root).FirstOrDefault(match);
}
