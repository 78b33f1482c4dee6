namespace Brireno.IPC.Handlers.Clipboard;

internal enum PasteTarget
{
    /// Paste to pasteboard
    pasteboard,
    /// <summary>
    /// Pastes into the frontmost application.
    /// </summary>
    frontmost,
}
