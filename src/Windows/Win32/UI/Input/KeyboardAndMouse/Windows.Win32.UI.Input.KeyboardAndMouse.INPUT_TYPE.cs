namespace Windows.Win32.UI.Input.KeyboardAndMouse;

/// <summary>
/// <para>Specifies the type of the input event.</para>
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
internal enum INPUT_TYPE : uint
{
    /// <summary>
    /// Selects the mi member of INPUT's union. Each value must match the member that was filled in.
    /// </summary>
    INPUT_MOUSE = 0u,
    INPUT_KEYBOARD = 1u,
    INPUT_HARDWARE = 2u,
}
