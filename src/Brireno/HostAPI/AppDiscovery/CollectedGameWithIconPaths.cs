namespace Brireno.HostAPI.AppDiscovery;

/// <summary>
/// A game application with icon extraction data for deferred icon processing.
/// </summary>
/// <typeparam name="TApp">The type of application (e.g., CollectedLink, CollectedSteamApp, CollectedGogApp).</typeparam>
/// <param name="App">The collected application.</param>
/// <param name="IconPaths">Paths to icon files for this game. Can contain nulls.</param>
internal record CollectedGameWithIconPaths<TApp>(
    TApp App,
    string[] IconPaths
) where TApp : CollectedApplication;
