namespace Brireno.IPC;

using Serilog;
using CommunityToolkit.Mvvm.Messaging;
using System.Text.Json;
using System.Net.WebSockets;
using Brireno.IPC.Handlers;
using Brireno.IPC.Handlers.Shell;
using Brireno.IPC.Handlers.Misc;
using Brireno.IPC.Handlers.FileSearch;
using Brireno.IPC.Handlers.Files;
using Brireno.IPC.Handlers.Bluetooth;
using Brireno.IPC.Handlers.Applications;
using System.Collections.Immutable;
using System.Collections.Concurrent;
using Brireno.IPC.Handlers.Window;
using Brireno.IPC.Handlers.TrayMenu;
using Windows.Win32.System.Com;
using Windows.Win32.Storage.EnhancedStorage;
using Brireno.IPC.Handlers.PushNotifications;
using Brireno.IPC.Handlers.IconSearch;
using Brireno.IPC.Handlers.Keychain;
using Brireno.IPC.Handlers.ClipboardHistory;
using Brireno.HostAPI.FileSearch;
using Brireno.IPC.Handlers.CommandLine;
using Brireno.Logging;
using Brireno.IPC.Handlers.ContextMenu;
using System.Windows.Automation;
using Windows.Win32.UI.Accessibility;
using Brireno.IPC.Handlers.PageContext;
using Brireno.IPC.Handlers.Input.Keyboard;
using UglyToad.PdfPig;
using Windows.Foundation;
using static Windows.Win32.PInvoke;
using System.Net.Http;
using Brireno.IPC.Handlers.Browsers;
using System.Windows.Controls.Primitives;
using Brireno.IPC.Handlers.FloatingWindow;
using Windows.UI.Input.Core;
using Brireno.IPC.Handlers.AccessibilityScripting;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using Windows.Storage.Streams;
using Windows.Storage;
using Wpf.Ui.Markup;
using System.Windows.Forms;

/// <summary>
/// Names each WebSocket peer the host can reach; Backend is the only one.
/// </summary>
public enum WebSocketIdentifier
{
    Backend,
}
