/*
 * A single logger, created lazily: the first read of Instance builds an NLog factory that writes
 * Info and above to the console's error stream. Every method forwards to that one logger.
 */
using NLog;

namespace meinhaushalt.Maui.MyLogger;

/// <summary>
/// The app's log, written to the error output.
/// </summary>
public class MyLog
{
    private static readonly Lazy<MyLog> _instance = new(() => new MyLog());

    private readonly Logger _logger;

    private MyLog()
    {
        var factory = new LogFactory();
        // Debug and Trace messages are dropped; each line carries the time, the upper-case level,
        // the message and the exception's full text.
        factory.Setup().LoadConfiguration(builder =>
            builder.ForLogger().FilterMinLevel(LogLevel.Info)
                .WriteToConsole("${longdate} ${level:uppercase=true} ${message} ${exception:format=tostring}", stderr: true));
        _logger = factory.GetLogger("meinhaushalt");
    }

    public static MyLog Instance => _instance.Value;

    public void Info(string message) => _logger.Info(message);

    public void Warn(string message) => _logger.Warn(message);

    public void Error(string message) => _logger.Error(message);

    public void Error(Exception exception) => _logger.Error(exception);

    public void Error(Exception exception, string message) => _logger.Error(exception, message);
}
