using System;
using System.IO.Pipes;
using System.Text.Json;
using System.Windows;
using System.Windows.Interop;
using Sentry;
using Serilog;

namespace Brireno.InterBrirenoPipe;

public class BringBrirenoToFront
{
  /// <summary>
  /// Because this is async void, callers cannot await it, so the window may reach the front after
  /// Handle returns, and a thrown exception never reaches the caller.
  /// </summary>
  public static async void Handle()
  {
    // Fix second instance being restored into a tiny window
    // The application needs to be visible before `Win32.ShowCurrentProcessOnTop()`
    // is called, otherwise it will be explicitly hidden. It would fix itself by
    // shortly calling `MoveToActiveDesktop()` after but cause the
    // application window to come back as a small window :(
    if (MainWindow.CreateForFirstTime())
    {
      while (!MainWindow.Current.Visible)
      {
        Log.ForContext<BringBrirenoToFront>().Information("Waiting for global window..");
        await Threading.Main.WaitAsync();
      }
    }

    Log.ForContext<BringBrirenoToFront>().Information("Bringing process to front..");
    Win32.ShowCurrentProcessOnTop();
  }
}

public record BrirenoCliData(string Cmd, string Extension, string Cwd);

public record BrirenoOAuthData(string Url, string ProxyAddress, string ProxyUsername);

/// <summary>
/// Payload is a plain string, so any structured content is serialized separately from this
/// envelope.
/// </summary>
public record Message(string Type, string Payload);
