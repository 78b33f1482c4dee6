/*
 * Records that the terms of service were accepted by setting the app data flag, then returns an
 * already completed task.
 */
using CommunityToolkit.Mvvm.Input;
using Serilog;

namespace Brireno.IPC.Handlers.Brireno;

[IPCHandler]
class AcceptTosRequestHandler : IAcceptTosRequestHandler {
  public static Task Handle(Source _) {
    App.Current.Data.SetTosAccepted(true);
    
    return Task.CompletedTask;
  }
}
