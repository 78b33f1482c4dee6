/*
 * Marks onboarding as completed in the app data and returns an already completed task, ignoring
 * the Source.
 */
using CommunityToolkit.Mvvm.Input;
using Serilog;

namespace Brireno.IPC.Handlers.Brireno;

[IPCHandler]
class CompleteOnboardingRequestHandler : ICompleteOnboardingRequestHandler {
  public static Task Handle(Source _) {
    App.Current.Data.SetOnboardingCompleted(true);
    
    return Task.CompletedTask;
  }
}
