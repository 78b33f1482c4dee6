/*
 * Publishes a fixed table of Windows Settings pages as searchable index entries, then resolves
 * those entries back to launch URIs and icons. Each row carries a page, a display name, a settings
 * URI, a number and a Fluent icon name, and rows are keyed by "page/display name".
 * ConvertToIndexEntries turns every row into an entry whose path is "/Preferences/page/display
 * name", and DiscoverAndPopulateIndex hands them to the indexer. When such a path comes back,
 * GetPathFromIndex and TryObtainImageResourceAsync strip the shared prefix and look the remainder
 * up in the same dictionary. The path format and the dictionary key must therefore stay in step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static Brireno.IPC.Client;
using Brireno.Utils;

namespace Brireno.HostAPI;

/// <summary>
///     For some reason, Microsoft standardized display names for settings between versions/languages but not URIs.
///     Luckily, the ordering of settings pages list doesn't seems to differ.
/// </summary>
internal class SystemPreferencesDiscovery : IWebView2ResourceProvider
{
    /// <summary>
    ///     Discover system preferences and populate index with its entries.
    /// </summary>
    internal static async Task DiscoverAndPopulateIndex()
    {
        // Entries are rebuilt from the static table on every call and passed with an empty
        // collection as the second argument. Renaming a page or display name changes the indexed
        // path that later lookups must match. Because the indexer call is awaited, any exception
        // it throws reaches the caller of this method.
        await Indexer.UpdateOrPrepopulate(ConvertToIndexEntries(), []);
    }

    /// <summary>
    /// Serves the SVG icon for an indexed preference. The size argument is not used, so the vector
    /// image is returned as is. The caller gets null both for a path that matches no row and for a
    /// row whose icon has no embedded resource.
    /// </summary>
    public async Task<IWebView2ResourceProvider.Image> TryObtainImageResourceAsync(string imagePath, Windows.Win32.Foundation.SIZE? size)
    {
        // Precondition: imagePath starts with IndexPathPrefix, because the prefix length is sliced
        // off without checking, and a string shorter than the prefix would throw. For
        // "/Preferences/System/Display" the key becomes "System/Display". The lookup is
        // case-sensitive because the dictionary uses the default string comparer, so
        // "system/display" finds nothing.
        if (!SettingsLinksByDisplayName.TryGetValue(imagePath[IndexPathPrefix.Length..], out PreferencesAnchor entry))
            return null;

        // The resource name is built from the row's icon name. For Display this gives
        // "SystemSettingsIcons.ic_fluent_tv_48_regular.svg". Several rows share an icon name, such
        // as the Wi-Fi icon used by Wi-Fi, Mobile hotspot and Radios, so they all load the same
        // resource.
        byte[] imageData = await EmbeddedResources.GetBytesAsync($"SystemSettingsIcons.{entry.FluentIconName}.svg");
        // Missing resource data yields null rather than an empty image, matching the unknown-path
        // case above, so callers need only a single null check.
        return imageData == null ? null : new IWebView2ResourceProvider.Image(imageData, "image/svg+xml");
    }

    /// <summary>
    /// Maps an index path back to the URI to launch. For example, "/Preferences/Network &amp;
    /// internet/Wi-Fi" strips to "Network &amp; internet/Wi-Fi" and returns
    /// "ms-settings:network-wifi". A path without the prefix, or with a remainder that matches no
    /// row, gives null. The Environment variables row returns a "legacy-settings:" URI unchanged,
    /// because this method does not check the scheme.
    /// </summary>
    internal string GetPathFromIndex(string path)
    {
        // User navigated to system preference indexed entry.
        if (path.StartsWith(IndexPathPrefix))
            return SettingsLinksByDisplayName.TryGetValue(path[IndexPathPrefix.Length..], out PreferencesAnchor entry) ? entry.Uri : null;

        // Not a system preference entry.
        return null;
    }

    /// <summary>
    /// The same string begins every indexed path built in ConvertToIndexEntries, so the resource
    /// prefix and the index paths cannot drift apart.
    /// </summary>
    public string ResourcePrefix => IndexPathPrefix;

    /// <summary>
    ///     Transform all settings links into index entries.
    /// </summary>
    private static Indexer.Entry[] ConvertToIndexEntries()
    {
        // Every generated entry gets these same two zero timestamps, whatever the row; nothing in
        // the table feeds them.
        const long modifiedAt = 0;
        const long lastusedAt = 0;
        // Each row yields one entry, with the display name as the first argument and the path
        // built as prefix + page + "/" + display name, for example "/Preferences/System/Night
        // light". The page must be part of the path because display names repeat across pages.
        // "Notifications" appears under both System and Privacy & security, and "Speech" under
        // both Privacy & security and Time & language. A path made from the display name alone
        // could not select a single row. The entries come out in the dictionary's enumeration
        // order.
        return SettingsLinksByDisplayName.Values.Select(link => new Indexer.Entry(
            link.DisplayName, IndexPathPrefix + link.Page + "/" + link.DisplayName, null, Indexer.Entry.ContentType.Preference, modifiedAt, lastusedAt, false
        )).ToArray();
    }

    /// <summary>
    /// Shared by the index paths, GetPathFromIndex, the image lookup and ResourcePrefix, so
    /// changing it changes every path this class produces and accepts. The dictionary below is
    /// keyed by "page/display name", which is exactly what follows this prefix in a path.
    /// ToDictionary throws ArgumentException on a repeated key, so adding a row whose page and
    /// display name both match an existing row makes the type fail to initialize. Rows may still
    /// repeat a URI-free label on different pages, such as "Notifications", or share an icon name.
    /// </summary>
    private static readonly string IndexPathPrefix = "/Preferences/";

    // For some reason, Microsoft standardized display names for settings between versions/languages but not URIs.
    // Luckily, the ordering of settings pages list doesn't seems to change.
    // (https://learn.microsoft.com/en-us/windows/apps/develop/launch/launch-settings)
    private static readonly Dictionary<string, PreferencesAnchor> SettingsLinksByDisplayName =
        new List<PreferencesAnchor>
        {
            // Accessibility
            ("Accessibility", "Accessibility", "ms-settings:easeofaccess", 1, "ic_fluent_accessibility_48_filled"),
            ("Accessibility", "Text size", "ms-settings:easeofaccess-display", 2, "ic_fluent_text_font_size_24_regular"),
            ("Accessibility", "Visual effects", "ms-settings:easeofaccess-visualeffects", 2, "ic_fluent_sparkle_48_regular"),
            ("Accessibility", "Mouse pointer and touch", "ms-settings:easeofaccess-mousepointer", 2, "ic_fluent_hand_point_48_regular"),
            ("Accessibility", "Text cursor", "ms-settings:easeofaccess-cursor", 2, "ic_fluent_text_whole_word_20_regular"),
            ("Accessibility", "Magnifier", "ms-settings:easeofaccess-magnifier", 2, "ic_fluent_zoom_in_24_regular"),
            ("Accessibility", "Color filters", "ms-settings:easeofaccess-colorfilter", 2, "ic_fluent_color_24_regular"),
            ("Accessibility", "Contrast themes", "ms-settings:easeofaccess-highcontrast", 2, "ic_fluent_color_24_regular"),
            ("Accessibility", "Narrator", "ms-settings:easeofaccess-narrator", 2, "ic_fluent_person_voice_24_regular"),
            // Accounts
            ("Accounts", "Accounts", "ms-settings:accounts", 1, "ic_fluent_person_48_filled"),
            ("Accounts", "Your info", "ms-settings:yourinfo", 2, "ic_fluent_slide_text_person_48_regular"),
            ("Accounts", "Sign-in options", "ms-settings:signinoptions", 2, "ic_fluent_key_32_regular"),
            ("Accounts", "Email & accounts", "ms-settings:emailandaccounts", 2, "ic_fluent_mail_48_regular"),
            ("Accounts", "Family", "ms-settings:family-group", 2, "ic_fluent_person_heart_24_regular"),
            ("Accounts", "Windows Backup", "ms-settings:backup", 2, "ic_fluent_desktop_sync_24_regular"),
            ("Accounts", "Other users", "ms-settings:otherusers", 2, "ic_fluent_person_add_32_regular"),
            ("Accounts", "Access work or school", "ms-settings:workplace", 2, "ic_fluent_briefcase_48_regular"),
            ("Accounts", "Passkey settings", "ms-settings:savedpasskeys", 2, "ic_fluent_person_key_20_regular"),
            // Apps
            ("Apps", "Apps & features", "ms-settings:appsfeatures", 1, "ic_fluent_apps_48_filled"),
            ("Apps", "Installed apps", "ms-settings:installed-apps", 2, "ic_fluent_apps_list_24_regular"),
            ("Apps", "Advanced app settings", "ms-settings:advanced-apps", 2, "ic_fluent_apps_settings_20_regular"),
            ("Apps", "Default apps", "ms-settings:defaultapps", 2, "ic_fluent_calendar_checkmark_28_regular"),
            ("Apps", "Offline maps", "ms-settings:maps", 2, "ic_fluent_map_24_regular"),
            ("Apps", "Apps for websites", "ms-settings:appsforwebsites", 2, "ic_fluent_link_48_regular"),
            ("Apps", "Video playback", "ms-settings:videoplayback", 2, "ic_fluent_video_48_regular"),
            ("Apps", "Startup", "ms-settings:startupapps", 2, "ic_fluent_window_arrow_up_24_regular"),
            // Bluetooth & devices
            ("Bluetooth & devices", "Bluetooth & devices", "ms-settings:devices", 1, "ic_fluent_bluetooth_48_filled"),
            ("Bluetooth & devices", "Devices", "ms-settings:connecteddevices", 2, "ic_fluent_keyboard_mouse_16_regular"),
            ("Bluetooth & devices", "Printers & scanners", "ms-settings:printers", 2, "ic_fluent_print_48_regular"),
            ("Bluetooth & devices", "Mobile devices", "ms-settings:mobile-devices", 2, "ic_fluent_phone_48_regular"),
            ("Bluetooth & devices", "Cameras", "ms-settings:camera", 2, "ic_fluent_camera_28_regular"),
            ("Bluetooth & devices", "Mouse", "ms-settings:mousetouchpad", 2, "ic_fluent_device_meeting_room_remote_48_regular"),
            ("Bluetooth & devices", "Touchpad", "ms-settings:devices-touchpad", 2, "ic_fluent_layout_row_two_split_bottom_24_regular"),
            ("Bluetooth & devices", "Pen & Windows Ink", "ms-settings:pen", 2, "ic_fluent_pen_48_regular"),
            ("Bluetooth & devices", "AutoPlay", "ms-settings:autoplay", 2, "ic_fluent_replay_32_regular"),
            ("Bluetooth & devices", "USB", "ms-settings:usb", 2, "ic_fluent_usb_stick_24_regular"),
            // Gaming
            ("Gaming", "Xbox Game Bar", "ms-settings:gaming-gamebar", 2, "ic_fluent_xbox_controller_48_regular"),
            ("Gaming", "Captures", "ms-settings:gaming-gamedvr", 2, "ic_fluent_video_recording_20_regular"),
            ("Gaming", "Game Mode", "ms-settings:gaming-gamemode", 2, "ic_fluent_games_48_regular"),
            // Network & Internet
            ("Network & internet", "Network & internet", "ms-settings:network-status", 1, "ic_fluent_wifi_1_24_filled"),
            ("Network & internet", "Wi-Fi", "ms-settings:network-wifi", 2, "ic_fluent_wifi_1_24_filled"),
            ("Network & internet", "VPN", "ms-settings:network-vpn", 2, "ic_fluent_shield_keyhole_24_regular"),
            ("Network & internet", "Mobile hotspot", "ms-settings:network-mobilehotspot", 2, "ic_fluent_wifi_1_24_filled"),
            ("Network & internet", "Airplane mode", "ms-settings:network-airplanemode", 2, "ic_fluent_airplane_48_regular"),
            ("Network & internet", "Proxy", "ms-settings:network-proxy", 2, "ic_fluent_server_surface_multiple_16_regular"),
            ("Network & internet", "Dial-up", "ms-settings:network-dialup", 2, "ic_fluent_call_transfer_32_regular"),
            ("Network & internet", "Advanced network settings", "ms-settings:network-advancedsettings", 2, "ic_fluent_plug_connected_settings_24_regular"),
            // Personalization
            ("Personalization", "Personalization", "ms-settings:personalization", 1, "ic_fluent_paint_brush_32_filled"),
            ("Personalization", "Background", "ms-settings:personalization-background", 2, "ic_fluent_wallpaper_24_regular"),
            ("Personalization", "Colors", "ms-settings:personalization-colors", 2, "ic_fluent_color_24_regular"),
            ("Personalization", "Themes", "ms-settings:themes", 2, "ic_fluent_paint_brush_32_filled"),
            ("Personalization", "Dynamic lighting", "ms-settings:personalization-lighting", 2, "ic_fluent_lightbulb_filament_48_regular"),
            ("Personalization", "Lock screen", "ms-settings:lockscreen", 2, "ic_fluent_lock_closed_48_regular"),
            ("Personalization", "Text input", "ms-settings:personalization-textinput", 2, "ic_fluent_keyboard_24_regular"),
            ("Personalization", "Start", "ms-settings:personalization-start", 2, "ic_fluent_apps_add_in_28_regular"),
            ("Personalization", "Taskbar", "ms-settings:taskbar", 2, "ic_fluent_layout_row_two_48_regular"),
            ("Personalization", "Fonts", "ms-settings:fonts", 2, "ic_fluent_text_font_24_regular"),
            ("Personalization", "Device usage", "ms-settings:deviceusage", 2, "ic_fluent_desktop_checkmark_24_regular"),
            // Privacy & security
            ("Privacy & security", "Privacy & security", "ms-settings:privacy", 1, "ic_fluent_shield_48_filled"),
            ("Privacy & security", "Windows Security", "ms-settings:windowsdefender", 2, "ic_fluent_shield_48_regular"),
            ("Privacy & security", "Find my device", "ms-settings:findmydevice", 2, "ic_fluent_pin_globe_20_regular"),
            ("Privacy & security", "Device encryption", "ms-settings:deviceencryption", 2, "ic_fluent_calendar_lock_48_regular"),
            ("Privacy & security", "General", "ms-settings:privacy-general", 2, "ic_fluent_lock_closed_48_regular"),
            ("Privacy & security", "Speech", "ms-settings:privacy-speech", 2, "ic_fluent_person_voice_24_regular"),
            ("Privacy & security", "Inking & typing personalization", "ms-settings:privacy-speechtyping", 2, "ic_fluent_clipboard_task_list_24_regular_ltr"),
            ("Privacy & security", "Diagnostics & feedback", "ms-settings:privacy-feedback", 2, "ic_fluent_pulse_square_24_regular"),
            ("Privacy & security", "Activity history", "ms-settings:privacy-activityhistory", 2, "ic_fluent_history_48_regular"),
            ("Privacy & security", "Search permissions", "ms-settings:search-permissions", 2, "ic_fluent_window_shield_24_regular"),
            ("Privacy & security", "Searching Windows", "ms-settings:cortana-windowssearch", 2, "ic_fluent_document_table_search_24_regular"),
            ("Privacy & security", "Location", "ms-settings:privacy-location", 2, "ic_fluent_location_arrow_48_regular"),
            ("Privacy & security", "Camera", "ms-settings:privacy-webcam", 2, "ic_fluent_camera_28_regular"),
            ("Privacy & security", "Microphone", "ms-settings:privacy-microphone", 2, "ic_fluent_mic_48_regular"),
            ("Privacy & security", "Voice activation", "ms-settings:privacy-voiceactivation", 2, "ic_fluent_mic_48_filled"),
            ("Privacy & security", "Notifications", "ms-settings:privacy-notifications", 2, "ic_fluent_alert_48_regular"),
            ("Privacy & security", "Account info", "ms-settings:privacy-accountinfo", 2, "ic_fluent_slide_text_person_48_regular"),
            ("Privacy & security", "Contacts", "ms-settings:privacy-contacts", 2, "ic_fluent_people_48_regular"),
            ("Privacy & security", "Calendar", "ms-settings:privacy-calendar", 2, "ic_fluent_calendar_48_regular"),
            ("Privacy & security", "Phone calls", "ms-settings:privacy-phonecalls", 2, "ic_fluent_call_48_regular"),
            ("Privacy & security", "Call history", "ms-settings:privacy-callhistory", 2, "ic_fluent_history_48_regular"),
            ("Privacy & security", "Email", "ms-settings:privacy-email", 2, "ic_fluent_mail_48_regular"),
            ("Privacy & security", "Tasks", "ms-settings:privacy-tasks", 2, "ic_fluent_clipboard_checkmark_24_regular"),
            ("Privacy & security", "Messaging", "ms-settings:privacy-messaging", 2, "ic_fluent_chat_48_regular"),
            ("Privacy & security", "Radios", "ms-settings:privacy-radios", 2, "ic_fluent_wifi_1_24_filled"),
            ("Privacy & security", "Other devices", "ms-settings:privacy-customdevices", 2, "ic_fluent_laptop_multiple_24_regular"),
            ("Privacy & security", "App diagnostics", "ms-settings:privacy-appdiagnostics", 2, "ic_fluent_pulse_square_24_regular"),
            ("Privacy & security", "Automatic file downloads", "ms-settings:privacy-automaticfiledownloads", 2, "ic_fluent_cloud_48_regular"),
            ("Privacy & security", "Documents", "ms-settings:privacy-documents", 2, "ic_fluent_folder_48_regular"),
            ("Privacy & security", "Downloads folder", "ms-settings:privacy-downloadsfolder", 2, "ic_fluent_document_arrow_down_24_regular"),
            ("Privacy & security", "Music library", "ms-settings:privacy-musiclibrary", 2, "ic_fluent_music_note_2_24_regular"),
            ("Privacy & security", "Pictures", "ms-settings:privacy-pictures", 2, "ic_fluent_wallpaper_24_regular"),
            ("Privacy & security", "Videos", "ms-settings:privacy-videos", 2, "ic_fluent_movies_and_tv_24_regular"),
            ("Privacy & security", "File system", "ms-settings:privacy-broadfilesystemaccess", 2, "ic_fluent_document_48_regular"),
            ("Privacy & security", "Screenshot borders", "ms-settings:privacy-graphicscapturewithoutborder", 2, "ic_fluent_wallpaper_24_regular"),
            ("Privacy & security", "Screenshots and apps", "ms-settings:privacy-graphicscaptureprogrammatic", 2, "ic_fluent_wallpaper_24_regular"),
            // System
            ("System", "System", "ms-settings:system", 1, "ic_fluent_system_24_filled"),
            ("System", "Display", "ms-settings:display", 2, "ic_fluent_tv_48_regular"),
            ("System", "Night light", "ms-settings:nightlight", 2, "ic_fluent_lightbulb_filament_48_regular"),
            ("System", "Sound", "ms-settings:sound", 2, "ic_fluent_speaker_2_48_regular"),
            ("System", "Notifications", "ms-settings:notifications", 2, "ic_fluent_alert_48_regular"),
            ("System", "Focus", "ms-settings:quiethours", 2, "ic_fluent_target_32_regular"),
            ("System", "Power & battery", "ms-settings:powersleep", 2, "ic_fluent_power_28_regular"),
            ("System", "Storage", "ms-settings:storagesense", 2, "ic_fluent_storage_48_regular"),
            ("System", "Nearby sharing", "ms-settings:crossdevice", 2, "ic_fluent_share_48_regular"),
            ("System", "Multitasking", "ms-settings:multitasking", 2, "ic_fluent_slide_multiple_24_regular"),
            ("System", "Environment variables", "legacy-settings:environmentvariables", 2, "ic_fluent_wrench_screwdriver_32_regular"),
            ("System", "For developers", "ms-settings:developers", 2, "ic_fluent_wrench_screwdriver_32_regular"),
            ("System", "Activation", "ms-settings:activation", 2, "ic_fluent_checkmark_circle_48_regular"),
            ("System", "Troubleshoot", "ms-settings:troubleshoot", 2, "ic_fluent_wrench_24_regular"),
            ("System", "Recovery", "ms-settings:recovery", 2, "ic_fluent_arrow_counterclockwise_48_regular"),
            ("System", "Projecting to this PC", "ms-settings:project", 2, "ic_fluent_projection_screen_28_regular"),
            ("System", "Remote Desktop", "ms-settings:remotedesktop", 2, "ic_fluent_remote_20_regular"),
            ("System", "Clipboard", "ms-settings:clipboard", 2, "ic_fluent_clipboard_paste_32_regular"),
            ("System", "System components", "ms-settings:systemcomponents", 2, "ic_fluent_apps_48_regular"),
            ("System", "Optional features", "ms-settings:optionalfeatures", 2, "ic_fluent_apps_add_in_28_regular"),
            ("System", "About", "ms-settings:about", 2, "ic_fluent_info_48_regular"),
            // Time & language
            ("Time & language", "Date & time", "ms-settings:dateandtime", 2, "ic_fluent_globe_clock_24_filled"),
            ("Time & language", "Language & region", "ms-settings:regionlanguage", 2, "ic_fluent_calendar_clock_24_regular"),
            ("Time & language", "Typing", "ms-settings:typing", 2, "ic_fluent_keyboard_24_regular"),
            ("Time & language", "Speech", "ms-settings:speech", 2, "ic_fluent_person_voice_24_regular"),
            // Windows Update
            ("Windows Update", "Windows Update", "ms-settings:windowsupdate", 1, "ic_fluent_arrow_sync_checkmark_24_filled"),
            ("Windows Update", "Update history", "ms-settings:windowsupdate-history", 2, "ic_fluent_history_48_regular"),
            ("Windows Update", "Advanced options", "ms-settings:windowsupdate-options", 2, "ic_fluent_settings_cog_multiple_24_regular"),
            ("Windows Update", "Windows insider program", "ms-settings:windowsinsider-optin", 2, "ic_fluent_people_48_regular"),
        }.ToDictionary(link => $"{link.Page}/{link.DisplayName}", link => link);
}
