using System.Text;
using System.Text.Json;
using System.Windows;
using Microsoft.Win32;
using Serilog;
using Encoding = System.Text.Encoding;
using File = System.IO.File;
using Path = System.IO.Path;

namespace Brireno;

[JsonSerializable(typeof(IPC.Client.InteropCertificates.Data))]
internal partial class JsonContext : JsonSerializerContext
{
}
