using Brireno.Feedback;
using Brireno.Utils;
using Brireno.WebView.WindowManagement;

namespace Brireno.IPC.Handlers.Brireno;

[IPCRequestHandlerMethod("showAiChatWindow")]
internal partial interface IShowAiChatWindowRequestHandler;
