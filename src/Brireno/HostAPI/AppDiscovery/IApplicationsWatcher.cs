namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// Implementations keep the repository current after the initial discovery and report each change
/// through the callback they are given; nothing is reported before Watch is called.
/// </summary>
internal interface IApplicationsWatcher : IDisposable
{
    internal delegate void ApplicationEvent(Event ev);

    internal abstract record Event(ApplicationId ApplicationId);

    internal sealed record InstalledOrUpdatedEvent(ApplicationId ApplicationId, string DisplayName) : Event(ApplicationId);

    internal sealed record UninstalledEvent(ApplicationId ApplicationId) : Event(ApplicationId);

    void Watch();
}
