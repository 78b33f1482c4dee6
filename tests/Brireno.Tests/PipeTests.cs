using Brireno.InterBrirenoPipe;
using Xunit;

namespace Brireno.Tests;

/// <summary>
/// The single-instance pipe as App.Main and the first instance use it: Client.SendData on one side,
/// Server.Start and Subscribe on the other (a named pipe is a Unix socket on Linux).
/// </summary>
public class PipeTests
{
    [Fact]
    public async Task DeepLinkSentByASecondLaunch_ReachesTheSubscriber()
    {
        var server = Server.Start();
        var received = new TaskCompletionSource<BrirenoDeepLinkData>(TaskCreationOptions.RunContinuationsAsynchronously);
        server.Subscribe<BrirenoDeepLinkData>(data => received.TrySetResult(data));
        try
        {
            // The listen loop starts on its own thread; a send that finds no server yet is only
            // logged, so it is repeated until the subscriber has the link.
            for (var attempt = 0; attempt < 10 && !received.Task.IsCompleted; attempt++)
            {
                await Client.SendData(new BrirenoDeepLinkData("brireno://extensions/open"));
                await Task.WhenAny(received.Task, Task.Delay(500));
            }

            Assert.True(received.Task.IsCompleted);
            Assert.Equal("brireno://extensions/open", (await received.Task).Link);
        }
        finally
        {
            server.Stop();
        }
    }
}
