/*
 * View model for the main web view window, exposing version and CPU labels plus commands that the
 * toolkit's RelayCommand generator turns into bindable command properties. The window starts
 * expanded at 750 by 475, and ToggleHeight switches it between that and a compact 66-pixel strip.
 * Commands hand off to the App singleton to open other windows or URLs, or to shut down.
 */
using System;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Serilog;
using CsBindgen;

namespace Brireno.ViewModels;

internal partial class MainWebViewWindowViewModel : ViewModelBase
{
    public string AppVersionText { get; set; } = $"Version: {App.Version}";
    public string AppArchText { get; set; } = $"CPU: native {App.Arch}";

    private const int Width = 750;
    private const int HeightCompact = 66;
    private const int HeightExpanded = 475;

    public MainWebViewWindowViewModel()
    {
        WindowWidth = Width;
        WindowHeight = HeightExpanded;
    }
        
    internal int ToggleHeight(bool enabled)
    {
        // Enabled selects compact, so true gives 66 and false gives 475.
        var newHeight = enabled ? HeightCompact : HeightExpanded;
        
        WindowHeight = newHeight;
        // WindowHeight's setter raises no notification, so bindings only see the new height after
        // this call.
        OnPropertyChanged(nameof(WindowHeight));
        return newHeight;
    }

        
    [RelayCommand]
    void OpenUrl(object parameter)
    {
        if (parameter is string url)
        {
            try
            {
                NativeMethods.ShellExecute(url, null, NativeMethods.ShellExecuteOp.open);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error opening URL");
            }
        }
    }

    [RelayCommand]
    void OpenBrireno()
    {
        // The onboarding check runs off the UI thread, and showing the window is marshaled back
        // through the dispatcher.
        Task.Run(async () =>
        {
            if (await App.Current.HasCompletedOnboardingAsync())
            {
                await App.Current.Dispatcher.InvokeAsync(async () => await App.Current.ShowBrireno());
            }
            else
            {
                await App.Current.Dispatcher.InvokeAsync(async () => await App.Current.ShowWelcome());
            }
        });
    }

    [RelayCommand]
    async Task OpenAiChat()
    {
        await App.Current.ToggleAiChatWindow(null, null);
    }

    [RelayCommand]
    async Task OpenSettings()
    {
        await App.Current.ToggleSettingsWindow(null);
    }

    [RelayCommand]
    void ExecuteExit()
    {
        System.Windows.Application.Current.Shutdown();
    }
}
