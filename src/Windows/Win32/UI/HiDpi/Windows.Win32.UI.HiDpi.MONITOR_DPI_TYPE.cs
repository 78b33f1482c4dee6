namespace Windows.Win32.UI.HiDpi;

/// <summary>
/// <para>Indicates the type of DPI to be returned when calling GetDpiForMonitor.</para>
/// <para>Note <c>MDT_EFFECTIVE_DPI</c> is simply an alias for <c>MDT_DEFAULT</c>.  It returns the Effective DPI which is scaled based on current device scale. It allows you to make the font size appear consistent on each device.</para>
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCode("Microsoft.Windows.CsWin32", "0.3.213+812e0a20a4.RR")]
internal enum MONITOR_DPI_TYPE : int
{
    /// <summary>
    /// Effective DPI already reflects the user's scale setting. MDT_DEFAULT has the same value 0,
    /// so the two cannot be told apart.
    /// </summary>
    MDT_EFFECTIVE_DPI = 0,
    
    /// <summary>
    /// Angular DPI, distinct from the effective DPI above.
    /// </summary>
    MDT_ANGULAR_DPI = 1,
    
    /// <summary>
    /// Raw DPI of the physical panel, not scaled by the user's setting.
    /// </summary>
    MDT_RAW_DPI = 2,
    
    /// <summary>
    /// An alias of MDT_EFFECTIVE_DPI. A switch over this enum cannot list both names.
    /// </summary>
    MDT_DEFAULT = 0,
}
