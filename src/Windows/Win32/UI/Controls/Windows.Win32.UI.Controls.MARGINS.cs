/*
 * Holds four signed int margin widths, stored in the order left, right, top, bottom.
 */
namespace Windows.Win32.UI.Controls;

[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
internal struct MARGINS
{
    internal int cxLeftWidth;

    internal int cxRightWidth;

    internal int cyTopHeight;

    internal int cyBottomHeight;
}
