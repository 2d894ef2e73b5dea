// Stand-in for Microsoft.Maui.Controls.Command / Command<T> and the gesture recognizers (tap, swipe,
// pinch). The device (stubs/Host) raises a gesture with SendTapped / SendSwiped / SendPinch.
using System.Windows.Input;
using Microsoft.Maui.Graphics;

namespace Microsoft.Maui.Controls;

public class Command : ICommand
{
    private readonly Action<object?> _execute;
    private readonly Func<object?, bool>? _canExecute;

    public Command(Action<object?> execute, Func<object?, bool>? canExecute = null)
    {
        _execute = execute ?? throw new ArgumentNullException(nameof(execute));
        _canExecute = canExecute;
    }

    public Command(Action execute, Func<bool>? canExecute = null)
        : this(_ => execute(), canExecute == null ? null : _ => canExecute())
    {
        ArgumentNullException.ThrowIfNull(execute);
    }

    public event EventHandler? CanExecuteChanged;

    public bool CanExecute(object? parameter) => _canExecute?.Invoke(parameter) ?? true;

    public void Execute(object? parameter) => _execute(parameter);

    public void ChangeCanExecute() => CanExecuteChanged?.Invoke(this, EventArgs.Empty);
}

public sealed class Command<T> : Command
{
    /// <summary>
    /// Both delegates cast the parameter without checking it, so a parameter of another type throws
    /// InvalidCastException, and null with a non-nullable value type T throws as well. A null
    /// execute is accepted here and fails only when the command runs. MAUI throws
    /// ArgumentNullException for a null execute, runs execute only for a parameter that fits T, and
    /// gives false from CanExecute for one that does not.
    /// </summary>
    public Command(Action<T> execute, Func<T, bool>? canExecute = null)
        : base(o => execute((T)o!), canExecute == null ? null : o => o is T or null && canExecute((T)o!))
    {
    }
}

public interface IGestureRecognizer
{
}

public class GestureRecognizer : Element, IGestureRecognizer
{
}

public class TapGestureRecognizer : GestureRecognizer
{
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(TapGestureRecognizer));
    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(TapGestureRecognizer));
    public static readonly BindableProperty NumberOfTapsRequiredProperty = BindableProperty.Create(nameof(NumberOfTapsRequired), typeof(int), typeof(TapGestureRecognizer), 1);

    public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

    public object? CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

    public int NumberOfTapsRequired { get => (int)GetValue(NumberOfTapsRequiredProperty)!; set => SetValue(NumberOfTapsRequiredProperty, value); }

    public event EventHandler<TappedEventArgs>? Tapped;

    public void SendTapped(View sender)
    {
        Tapped?.Invoke(sender, new TappedEventArgs(CommandParameter));
        if (Command?.CanExecute(CommandParameter) == true)
        {
            Command.Execute(CommandParameter);
        }
    }
}

public class TappedEventArgs(object? parameter) : EventArgs
{
    public object? Parameter { get; } = parameter;
}

public class SwipeGestureRecognizer : GestureRecognizer
{
    public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(SwipeGestureRecognizer));
    public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(SwipeGestureRecognizer));
    public static readonly BindableProperty DirectionProperty = BindableProperty.Create(nameof(Direction), typeof(SwipeDirection), typeof(SwipeGestureRecognizer), SwipeDirection.Right);

    public ICommand? Command { get => (ICommand?)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

    public object? CommandParameter { get => GetValue(CommandParameterProperty); set => SetValue(CommandParameterProperty, value); }

    public SwipeDirection Direction { get => (SwipeDirection)GetValue(DirectionProperty)!; set => SetValue(DirectionProperty, value); }

    public event EventHandler<SwipedEventArgs>? Swiped;

    public void SendSwiped(View sender, SwipeDirection direction)
    {
        if ((Direction & direction) == 0)
        {
            return;
        }

        Swiped?.Invoke(sender, new SwipedEventArgs(CommandParameter, direction));
        if (Command?.CanExecute(CommandParameter) == true)
        {
            Command.Execute(CommandParameter);
        }
    }
}

public class SwipedEventArgs(object? parameter, SwipeDirection direction) : EventArgs
{
    public object? Parameter { get; } = parameter;

    public SwipeDirection Direction { get; } = direction;
}

public class PinchGestureRecognizer : GestureRecognizer
{
    public event EventHandler<PinchGestureUpdatedEventArgs>? PinchUpdated;

    /// <summary>A pinch around a point (0..1 of the view): it starts, the fingers move by each scale step in turn, it ends.</summary>
    public void SendPinch(View sender, Point scaleOrigin, params double[] scales)
    {
        PinchUpdated?.Invoke(sender, new PinchGestureUpdatedEventArgs(GestureStatus.Started, 1, scaleOrigin));
        foreach (var scale in scales)
        {
            PinchUpdated?.Invoke(sender, new PinchGestureUpdatedEventArgs(GestureStatus.Running, scale, scaleOrigin));
        }

        PinchUpdated?.Invoke(sender, new PinchGestureUpdatedEventArgs(GestureStatus.Completed, 1, scaleOrigin));
    }
}

public class PinchGestureUpdatedEventArgs(GestureStatus status, double scale, Point scaleOrigin) : EventArgs
{
    public GestureStatus Status { get; } = status;

    public double Scale { get; } = scale;

    public Point ScaleOrigin { get; } = scaleOrigin;
}
