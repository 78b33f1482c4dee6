/*
 * Names the web view windows: seven members numbered 0 to 6 in declaration order. Source lists the
 * same seven names in the same order and then adds Backend, so matching names currently share
 * numeric values.
 */
namespace Brireno.IPC;

using System.Threading.Tasks;
using System.Text.Json;
using Microsoft.Web.WebView2.Wpf;
using System.Windows;
using System.Windows.Interop;
using System.Collections.Immutable;
using Rectangle = System.Drawing.Rectangle;
using MouseButtons = System.Windows.Forms.MouseButtons;
using Windows.Win32;
using Windows.Win32.Foundation;
using System.Security.Cryptography;
using Task = System.Threading.Tasks.Task;
using Point = System.Drawing.Point;
using Windows.Win32.System.DataExchange;
using System.Windows.Automation;
using System.Windows.Automation.Provider;
using Windows.Win32.UI.Accessibility;
using Condition = System.Windows.Automation.Condition;
using Matrix = System.Windows.Media.Matrix;
using Microsoft.Data.Sqlite;
using System.Net.Http;
using Windows.Win32.System.Com;
using System.Linq.Expressions;
using Microsoft.Win32;
using System.Windows.Media;
using H.NotifyIcon;
using System.Windows.Controls;
using UglyToad.PdfPig;

public enum WebViewIdentifier
{
    /// <summary>
    /// Main is value zero and therefore the default when no identifier is set; reordering the
    /// members would change that.
    /// </summary>
    Main,
    Ai,
    Settings,
    Playground,
    Welcome,
    Hud,
    Notes,
}
