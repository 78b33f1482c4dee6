/*
 * Names the WebSocket endpoints; Backend is the only member, so its value is zero and it is also
 * the default of the type.
 */
namespace Brireno.IPC;

using Serilog;
using CommunityToolkit.Mvvm.Messaging;
using System.Text.Json;
using System.Net.WebSockets;
using Brireno.IPC.Handlers;
using Brireno.IPC.Handlers.Applications;
using System.Collections.Immutable;
using System.Collections.Concurrent;
using Windows.Win32.System.Com;
using System.Windows.Automation;
using Windows.Win32.UI.Accessibility;
using UglyToad.PdfPig;
using Windows.Foundation;
using System.Net.Http;
using System.Windows.Controls.Primitives;
using Windows.UI.Input.Core;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.IO.Compression;
using System.Security.Cryptography.X509Certificates;
using System.Web;
using Windows.Storage.Streams;
using Windows.Storage;
using System.Windows.Forms;

public enum WebSocketIdentifier
{
    /// <summary>
    /// Because Backend is the default, inserting a member ahead of it would change both its numeric
    /// value and what an unset identifier means.
    /// </summary>
    Backend,
}
