/*
 * Wraps a native hotkey context that reports back through unmanaged Cdecl callbacks: one for
 * triggered bindings, one for key events during recording, and one for log messages. Binding and
 * recording callbacks are forwarded to static events on the WPF dispatcher, and log messages are
 * routed to the app logger by severity. Static methods switch recording mode on and off in the
 * native layer and keep a flag that is used only for logging. Disposing stops listening, destroys
 * the context and then shuts down the native logger.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using CsBindgen;
using IDisposableGenerator;
using NativeMethods = CsBindgen.NativeMethods;

namespace Brireno;

/// <summary>
/// Entrypoint for native layer. Manages Rust's shortcuts (hotkeys) context
/// with a custom assumption: there exists only a *single* Shortcuts Context instance in entire
/// application at once.
/// </summary>
[GenerateDispose]
internal sealed unsafe partial class NativeShortcutsContext : IDisposable
{
    private readonly ShortcutsContext* _context;
    private readonly delegate* unmanaged[Cdecl]<uint, void> _bindingTriggerDelegate;
    private readonly delegate* unmanaged[Cdecl]<ushort, byte, void> _recordingEventDelegate;
    private readonly delegate* unmanaged[Cdecl]<ushort*, int, FfiSeverity, void> _logDelegate;

    public static void StartRecordingModeFor(byte seconds, bool dontSuppressKeyEvents)
    {
        App.log.Information(
            "Started hotkey recording mode for {Duration}s. Was enabled={RecordingModeEnabled} Suppressing={Suppress}",
            seconds, RecordingModeEnabled, !dontSuppressKeyEvents);
        NativeMethods.start_recording_mode_for(seconds, dontSuppressKeyEvents);
        // The flag is set after the native call and never stops a second start. It only feeds the
        // log lines.
        RecordingModeEnabled = true;
    }

    public static void StopRecordingMode()
    {
        App.log.Information("Stopped hotkey recording mode. Was enabled={RecordingModeEnabled}",
            RecordingModeEnabled);
        if (RecordingModeEnabled)
        {
            RecordingModeEnabled = false;
        }

        // The native stop is called whatever the flag says, so stale bookkeeping never skips it.
        NativeMethods.stop_recording_mode();
    }

    public static event Action<ushort, bool>? OnRecordingEvent
    {
        add => RecordingEvent += value;
        remove => RecordingEvent -= value;
    }

    public static event Action<uint>? OnBindingTriggered
    {
        add => BindingTriggered += value;
        remove => BindingTriggered -= value;
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvCdecl)])]
    private static void BindingTriggerCallback(uint bindingId)
    {
        // BeginInvoke queues the handler on the UI dispatcher without waiting. Handlers therefore
        // run on the UI thread after this callback has returned.
        App.Current.Dispatcher.BeginInvoke(() => { BindingTriggered?.Invoke(bindingId); });
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvCdecl)])]
    private static void RecordingEventCallback(ushort scanCode, byte released)
    {
        // Any nonzero byte counts as a release. For example, 1 becomes true and 0 becomes false.
        App.Current.Dispatcher.BeginInvoke(() => { RecordingEvent?.Invoke(scanCode, released != 0); });
    }

    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvCdecl)])]
    private static void LogCallback(ushort* messageUtf16Ptr, int utf16Length, FfiSeverity severity)
    {
        // The length is given in UTF-16 code units, so the text is copied without needing a
        // terminating zero.
        string? message = Marshal.PtrToStringUni((IntPtr)messageUtf16Ptr, utf16Length);

        // A severity outside these five cases is dropped without logging.
        switch (severity)
        {
            case FfiSeverity.Error:
                App.log.Error(message);
                break;
            case FfiSeverity.Warn:
                App.log.Warning(message);
                break;
            case FfiSeverity.Info:
                App.log.Information(message);
                break;
            case FfiSeverity.Debug:
                App.log.Debug(message);
                break;
            case FfiSeverity.Trace:
                App.log.Verbose(message);
                break;
        }
    }

    private static bool RecordingModeEnabled = false;

    private static event Action<ushort, bool>? RecordingEvent;

    private static event Action<uint>? BindingTriggered;

    [CallOnDispose]
    private void Shutdown()
    {
        // Listening stops before the context is destroyed. The native logger is shut down last,
        // after the context that logs through it is gone.
        NativeMethods.shortcuts_context_stop_listening(_context);
        NativeMethods.destroy_shortcuts_context(_context);
        NativeMethods.shutdown_logger();
    }

    private const bool DebugMode = false;
}
