using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text.Json;
using CsBindgen;
using IDisposableGenerator;
using Brireno.HostAPI.ClipboardHistory.ClipboardData;
using Brireno.IPC.Handlers.Clipboard;

namespace Brireno;

/// <summary>
/// Entrypoint for native layer. Manages Rust's clipboard context, with a custom
/// assumption: there exists only a *single* Clipboard Context instance in entire application at once.
/// Since it's designed to be accessed globally via static API, meaning initializing
/// clipboard context in different places will cause unexpected results:
///
/// If both app/webgpu redefine clipboard API, they'll use different global API which
/// was never intended to be used in this way, and may cause issues.
/// </summary>
[GenerateDispose]
internal sealed unsafe partial class NativeClipboardContext : IDisposable 
{
    private readonly ClipboardContext* _context;
    private readonly delegate* unmanaged[Cdecl]<ushort*, int, byte, uint, void>
        _clipboardChangedDelegate;

    /// <summary>
    /// Instance-facing wrapper over a static event, because the unmanaged callback is static and
    /// cannot reach an instance. Every subscriber therefore hears every clipboard change, whichever
    /// instance it subscribed through.
    /// </summary>
    public event Action<HostClipboardEntry?, uint>? OnClipboardChanged
    {
        add => ClipboardChangeTriggered += value;
        remove => ClipboardChangeTriggered -= value;
    }

    /// <summary>
    /// Called from native code with the Cdecl convention. It must not let an exception escape,
    /// which is why deserialization failures are caught and logged here.
    /// </summary>
    [UnmanagedCallersOnly(CallConvs = [typeof(CallConvCdecl)])]
    private static void ClipboardChangedCallback(ushort* utf16_entry_str,
        int utf16_entry_str_num_symbols, byte is_same_entry, uint process_id)
    {
        HostClipboardEntry? currentEntry = null;
        // When the native side reports the same entry again, nothing is parsed and subscribers
        // receive null with the process id.
        if (is_same_entry != 1)
        {
            try
            {
                // The span reads utf16_entry_str_num_symbols UTF-16 units straight from native
                // memory without copying. The pointer must stay valid for the whole call.
                currentEntry = JsonSerializer.Deserialize<HostClipboardEntry>(
                    new Span<char>(utf16_entry_str, utf16_entry_str_num_symbols),
                    JsonSerializerEx.DefaultOptions);
            }
            catch (Exception e)
            {
                // On bad JSON the event still fires, with a null entry.
                App.log.Error(e, "Couldn't deserialize clipboard entry");
            }
        }

        try
        {
            ClipboardChangeTriggered?.Invoke(currentEntry, process_id);
        }
        catch (Exception e)
        {
            App.log.Error(e, "Clipboard change handler failed");
        }
    }

    private static event Action<HostClipboardEntry?, uint>? ClipboardChangeTriggered;

    internal static void Clear()
    {
        NativeMethods.clear_clipboard();
    }

    internal static void SetTo(PasteableEntry entry)
    {
        // The entry crosses the boundary as UTF-8 JSON plus a byte length. No terminator is
        // appended.
        var entryData = JsonSerializer.SerializeToUtf8Bytes(entry, JsonSerializerEx.DefaultOptions);
        // Pinning keeps the array from moving while native code reads it. The pointer is only
        // valid inside this block.
        fixed (byte* ptr = entryData)
        {
            NativeMethods.set_clipboard_to(ptr, entryData.Length);
        }
    }

    [CallOnDispose]
    private void Shutdown()
    {
        // Releases the native clipboard context. It runs once, through the generated Dispose.
        NativeMethods.destroy_clipboard_context(_context);
    }
}
