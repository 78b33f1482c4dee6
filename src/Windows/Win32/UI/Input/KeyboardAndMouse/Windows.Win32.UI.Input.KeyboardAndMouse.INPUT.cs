namespace Windows.Win32.UI.Input.KeyboardAndMouse;

/// <summary>
/// <para>Used by SendInput to store information for synthesizing input events such as keystrokes, mouse movement, and mouse clicks.</para>
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
internal struct INPUT
{
    /// <summary>
    /// <para>Specifies the type of the input event. This member can be one of the following values.</para>
    /// </summary>
    internal INPUT_TYPE type;

    /// <summary>
    /// <para>A union containing one of the following structures:</para>
    /// <para><c>MOUSEINPUT</c> mi; <c>KEYBDINPUT</c> ki; <c>HARDWAREINPUT</c> hi;</para>
    /// </summary>
    internal INPUT._Anonymous_e__Union Anonymous;

    /// <summary>
    /// The mi, ki and hi structs overlap, so the union is as large as the biggest of them. INPUT's
    /// size then depends on that largest member, which matters when SendInput is given the struct
    /// size.
    /// </summary>
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Explicit)]
    [global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
    internal struct _Anonymous_e__Union
    {
        /// <summary>
        /// Valid only when type is INPUT_MOUSE.
        /// </summary>
        [global::System.Runtime.InteropServices.FieldOffset(0)]
        internal MOUSEINPUT mi;

        /// <summary>
        /// Valid only when type is INPUT_KEYBOARD.
        /// </summary>
        [global::System.Runtime.InteropServices.FieldOffset(0)]
        internal KEYBDINPUT ki;

        /// <summary>
        /// Valid only when type is INPUT_HARDWARE.
        /// </summary>
        [global::System.Runtime.InteropServices.FieldOffset(0)]
        internal HARDWAREINPUT hi;
    }
}
