namespace Windows.Win32.UI.Input.KeyboardAndMouse;

/// <summary>
/// <para>Specifies various aspects of mouse motion and button clicks. The bits in this member can be any reasonable combination of the following values. The bit flags that specify mouse button status are set to indicate changes in status, not ongoing conditions. For example, if the left mouse button is pressed and held down, <c>MOUSEEVENTF_LEFTDOWN</c> is set when the left button is first pressed, but not for subsequent motions. Similarly, <c>MOUSEEVENTF_LEFTUP</c> is set only when the button is first released.</para>
/// </summary>
[global::System.FlagsAttribute]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
internal enum MOUSE_EVENT_FLAGS : uint
{
    /// <summary>
    /// Absolute coordinates (0x8000). Without this bit, dx and dy are treated as relative motion.
    /// </summary>
    MOUSEEVENTF_ABSOLUTE = 32768u,
    /// <summary>
    /// The down and up bits mark changes, so a full click needs a down event followed by an up
    /// event.
    /// </summary>
    MOUSEEVENTF_LEFTDOWN = 2u,
    MOUSEEVENTF_LEFTUP = 4u,
    MOUSEEVENTF_MIDDLEDOWN = 32u,
    MOUSEEVENTF_MIDDLEUP = 64u,
    MOUSEEVENTF_MOVE = 1u,
    MOUSEEVENTF_RIGHTDOWN = 8u,
    MOUSEEVENTF_RIGHTUP = 16u,
    /// <summary>
    /// Vertical wheel (0x800). HWHEEL (0x1000) is a separate horizontal bit.
    /// </summary>
    MOUSEEVENTF_WHEEL = 2048u,
    MOUSEEVENTF_XDOWN = 128u,
    MOUSEEVENTF_XUP = 256u,
    MOUSEEVENTF_HWHEEL = 4096u,
    MOUSEEVENTF_MOVE_NOCOALESCE = 8192u,
    MOUSEEVENTF_VIRTUALDESK = 16384u,
}
