namespace Windows.Win32.UI.Input.KeyboardAndMouse;

/// <summary>
/// <para>Specifies various aspects of a keystroke. This member can be certain combinations of the following values.</para>
/// </summary>
[global::System.FlagsAttribute]
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
internal enum KEYBD_EVENT_FLAGS : uint
{
    /// <summary>
    /// Bit flags meant to be ORed. The value 4 sits after 8 in the list but is still a separate
    /// bit.
    /// </summary>
    KEYEVENTF_EXTENDEDKEY = 1u,
    KEYEVENTF_KEYUP = 2u,
    KEYEVENTF_SCANCODE = 8u,
    KEYEVENTF_UNICODE = 4u,
}
