namespace Brireno.IPC;

using System.Threading.Tasks;
using System.Text.Json;
using Microsoft.Web.WebView2.Wpf;
using static Brireno.IPC.MessageProtocol;
using System.Windows;
using System.Windows.Interop;
using Brireno.IPC.Handlers.Shell;
using Brireno.IPC.Handlers.Misc;
using Brireno.IPC.Handlers.FileSearch;
using Brireno.IPC.Handlers.Files;
using System.Collections.Immutable;
using Rectangle = System.Drawing.Rectangle;
using MouseButtons = System.Windows.Forms.MouseButtons;
using Brireno.IPC.Handlers.Misc.Macros;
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
using Windows.Win32.Storage.EnhancedStorage;
using Matrix = System.Windows.Media.Matrix;
using Microsoft.Data.Sqlite;
using System.Net.Http;
using Windows.Win32.System.Com;
using System.Linq.Expressions;
using Microsoft.Win32;
using Brireno.IPC.Handlers.WebPageResolver;
using Brireno.IPC.Handlers.Browsers;
using Brireno.IPC.Handlers.ClipboardHistory;
using System.Windows.Media;
using H.NotifyIcon;
using System.Windows.Controls;
using UglyToad.PdfPig;
using Brireno.IPC.Handlers.FloatingWindow;

/// <summary>
/// Names the web view windows. The members match Source up to Notes, so keep the two in the same
/// order when adding one.
/// </summary>
public enum WebViewIdentifier
{
    Main,
    Ai,
    Settings,
    Playground,
    Welcome,
    Hud,
    Notes,
}
