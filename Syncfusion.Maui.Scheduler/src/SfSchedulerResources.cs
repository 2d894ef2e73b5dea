namespace Syncfusion.Maui.Scheduler;

/// <summary>
/// The texts the scheduler shows and reads out (accessibility). No translated resources ship with this part,
/// so the English texts are given for every culture.
/// </summary>
internal static class SfSchedulerResources
{
    private static readonly Dictionary<string, string> Texts = new Dictionary<string, string>()
    {
        { "AllDay", "All day" },
        { "Week", "Week" },
    };

    /// <summary>
    /// Gets the text of the key, the key itself when there is none.
    /// </summary>
    internal static string GetLocalizedString(string text)
    {
        // A key with no entry comes back unchanged, so an unknown key is shown as itself rather
        // than failing.
        return Texts.TryGetValue(text, out var value) ? value : text;
    }
}
