/*
 * Lets page script, through COM, write into Serilog under a "frontend/<name>" source context for
 * each window. Messages are redacted first. The level string selects the Serilog level:
 * "performance" is discarded, and "info" or any unrecognized level logs as Information.
 */
using System.Runtime.InteropServices;
using Serilog;

namespace Brireno;

[ClassInterface(ClassInterfaceType.AutoDual)]
[ComVisible(true)]
public class WebViewLog
{
    private readonly ILogger WebView;
    
    public WebViewLog(string windowName)
    {
        // The name is lowercased, so "Main" and "main" share one context.
        WebView = Log.ForContext("SourceContext", $"frontend/{windowName.ToLowerInvariant()}");
    }

    public void LogFromWebView(string level, string message)
    {
        var redacted = SensitiveDataRedactor.Instance.Redact(message);
        switch (level)
        {
            case "verbose":
                WebView.Verbose(redacted);
                break;
            case "debug":
                WebView.Debug(redacted);
                break;
            case "warning":
                WebView.Warning(redacted);
                break;
            case "error":
                WebView.Error(redacted);
                break;
            case "fatal":
                WebView.Fatal(redacted);
                break;
            case "performance":
                break;
            case "info":
            default:
                WebView.Information(redacted);
                break;
        }
    }
}
