// Stand-in for MAUI's view animations (AnimationExtensions.Animate/AbortAnimation/AnimationIsRunning) and
// Easing. Headless there are no frames to wait for: an animation runs its steps at once, from start to end in
// rate-sized steps of its length, and then calls its finished callback.
namespace Microsoft.Maui.Controls;

public class Easing
{
    private readonly Func<double, double> function;

    public Easing(Func<double, double> easingFunc) => this.function = easingFunc;

    public static readonly Easing Linear = new(x => x);

    public double Ease(double v) => this.function(v);
}

public static class AnimationExtensions
{
    private static readonly HashSet<(object, string)> Running = new();

    public static void Animate(this IAnimatable self, string name, Action<double> callback, double start, double end,
        uint rate = 16, uint length = 250, Easing? easing = null, Action<double, bool>? finished = null, Func<bool>? repeat = null)
    {
        Running.Add((self, name));
        var steps = Math.Max(1, length / Math.Max(1u, rate));
        for (var i = 1; i <= steps && Running.Contains((self, name)); i++)
        {
            var t = (easing ?? Easing.Linear).Ease((double)i / steps);
            callback(start + (end - start) * t);
        }

        var completed = Running.Remove((self, name));
        finished?.Invoke(end, !completed);
    }

    public static bool AbortAnimation(this IAnimatable self, string handle) => Running.Remove((self, handle));

    public static bool AnimationIsRunning(this IAnimatable self, string handle) => Running.Contains((self, handle));
}

/// <summary>Something that can be animated (a visual element).</summary>
public interface IAnimatable
{
}
