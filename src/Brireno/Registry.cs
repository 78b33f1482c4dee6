/*
 * Watches two system display settings and raises change events for them. SystemThemeWatcher reads
 * the apps light/dark value from the current user's registry and reads it again whenever a WMI
 * registry event reports that value changed, keeping the result under a lock. TextScaleWatcher
 * subscribes to the UISettings text scale event, caches the last factor and passes only real
 * changes to its subscribers until it is disposed.
 */
using System.Management;
using Microsoft.Win32;
using Windows.Win32.UI.WindowsAndMessaging;
using Serilog;

namespace Brireno;

internal class RegistryChangedEventArgs : EventArgs
{
    internal RegistryChangedEventArgs()
    {
    }
}

internal class ThemeChangedEventArgs : EventArgs
{
    internal required bool IsDarkMode { get; init; }
}

/// <summary>
/// Follows the app mode of Windows (Settings > Personalization > Colors), read from the registry
/// value AppsUseLightTheme and watched through WMI. Needs no Application, so it can be built before
/// one exists. Changed is raised on a WMI thread, and only when the mode really changes.
/// </summary>
internal class SystemThemeWatcher
{
    private const string PersonalizeKeyPath = @"Software\Microsoft\Windows\CurrentVersion\Themes\Personalize";
    private const string AppsUseLightThemeValue = "AppsUseLightTheme";

    private readonly object _eventLock = new();
    private readonly ManagementEventWatcher? _watcher;
    private bool _isDarkMode;

    internal event EventHandler<ThemeChangedEventArgs>? Changed;

    internal SystemThemeWatcher()
    {
        _isDarkMode = ReadIsDarkMode();

        try
        {
            // WMI's registry events cannot watch HKEY_CURRENT_USER, so the user's hive is named by SID.
            var sid = System.Security.Principal.WindowsIdentity.GetCurrent().User!.Value;
            // WQL string literals treat the backslash as an escape, so every separator in the
            // hive-relative path is doubled; for example, Software\Microsoft becomes
            // Software\\Microsoft.
            var keyPath = $@"{sid}\{PersonalizeKeyPath}".Replace(@"\", @"\\");
            _watcher = new ManagementEventWatcher(new WqlEventQuery(
                $"SELECT * FROM RegistryValueChangeEvent WHERE Hive = 'HKEY_USERS' AND KeyPath = '{keyPath}' AND ValueName = '{AppsUseLightThemeValue}'"));
            _watcher.EventArrived += (_, _) => OnRegistryChanged();
            _watcher.Start();
        }
        catch (Exception ex)
        {
            // On failure _watcher stays null and IsDarkMode keeps the value read at construction.
            Log.Error(ex, "Couldn't watch the system theme, theme changes won't be followed");
        }
    }

    internal bool IsDarkMode
    {
        get
        {
            lock (_eventLock)
            {
                return _isDarkMode;
            }
        }
    }

    private static bool ReadIsDarkMode()
    {
        using var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(PersonalizeKeyPath);
        // A missing value means the light mode.
        return key?.GetValue(AppsUseLightThemeValue) is int appsUseLightTheme && appsUseLightTheme == 0;
    }

    private void OnRegistryChanged()
    {
        try
        {
            var isDarkMode = ReadIsDarkMode();
            // The compare and update happen under the lock, so repeated WMI events for one change
            // raise Changed once. The event is raised outside the lock so that handlers cannot
            // block readers of IsDarkMode.
            lock (_eventLock)
            {
                if (isDarkMode == _isDarkMode)
                {
                    return;
                }
                _isDarkMode = isDarkMode;
            }

            Changed?.Invoke(this, new ThemeChangedEventArgs { IsDarkMode = isDarkMode });
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error handling system theme change event");
        }
    }
}

internal class TextScaleWatcher : IDisposable
{
    private readonly Windows.UI.ViewManagement.UISettings _uiSettings = new();
    private readonly object _eventLock = new();
    private double _cachedTextScaleFactor;
    private bool isDisposed;

    /// <summary>
    /// Adding a handler after disposal throws, but removing one never does. Both take the lock that
    /// OnChanged uses to copy the handler list.
    /// </summary>
    internal event EventHandler<TextScaleChangedEventArgs>? Changed
    {
        add
        {
            ThrowIfDisposed();

            lock (_eventLock)
            {
                _changed += value;
            }
        }
        remove
        {
            lock (_eventLock)
            {
                _changed -= value;
            }
        }
    }

    private event EventHandler<TextScaleChangedEventArgs>? _changed;

    internal TextScaleWatcher()
    {
        _cachedTextScaleFactor = _uiSettings.TextScaleFactor;
        _uiSettings.TextScaleFactorChanged += OnTextScaleFactorChanged;
    }

    internal double TextScaleFactor
    {
        get
        {
            ThrowIfDisposed();
            // Reads the live value from UISettings rather than the cached one.
            return _uiSettings.TextScaleFactor;
        }
    }

    private void OnTextScaleFactorChanged(Windows.UI.ViewManagement.UISettings sender, object args)
    {
        try
        {
            var newScale = sender.TextScaleFactor;

            // Changes within 0.001 are ignored: a move from 1.0 to 1.0005 raises nothing, while
            // 1.0 to 1.25 raises Changed with 1.25.
            if (Math.Abs(_cachedTextScaleFactor - newScale) <= 0.001)
            {
                return;
            }

            var oldScale = _cachedTextScaleFactor;
            _cachedTextScaleFactor = newScale;

            Log.Information("Text scale factor changed from {OldScale} to {NewScale}", oldScale, newScale);

            OnChanged(new TextScaleChangedEventArgs { TextScaleFactor = newScale });
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Error handling text scale factor change event");
        }
    }

    protected virtual void OnChanged(TextScaleChangedEventArgs e)
    {
        EventHandler<TextScaleChangedEventArgs>? handler;
        lock (_eventLock)
        {
            handler = _changed;
        }

        handler?.Invoke(this, e);
    }

    private void UnregisterEvents()
    {
        _uiSettings.TextScaleFactorChanged -= OnTextScaleFactorChanged;
    }

    private void ThrowIfDisposed()
    {
        if (isDisposed)
        {
            throw new ObjectDisposedException(nameof(TextScaleWatcher));
        }
    }

    ~TextScaleWatcher()
    {
        Dispose(false);
    }

    public void Dispose()
    {
        Dispose(true);
    }

    /// <summary>
    /// Only an explicit Dispose unregisters from UISettings and marks the object disposed; the
    /// finalizer path does nothing.
    /// </summary>
    private void Dispose(bool disposing)
    {
        if (!isDisposed && disposing)
        {
            UnregisterEvents();
            isDisposed = true;
        }
    }
}

internal class TextScaleChangedEventArgs : EventArgs
{
    internal required double TextScaleFactor { get; init; }
}
