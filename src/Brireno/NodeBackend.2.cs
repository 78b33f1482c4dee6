/*
 * Defines the configuration objects exchanged as JSON with the Node backend and adds them to the
 * shared JsonContext. StdinConfig bundles Sentry settings, the user and access token, extension
 * paths and preferences, feature flags and endpoint overrides. FeatureFlags and the legacy key and
 * iv data are separate nested types. Every property is nullable and init-only, so a field missing
 * from the JSON leaves its property null. The generation options here turn off indentation and
 * include fields. App.NodeConfig is exposed under the generated property AppNodeConfig.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Windows;
using Serilog;
using Path = System.IO.Path;
using File = System.IO.File;
using Encoding = System.Text.Encoding;

namespace Brireno;

public class NodeBackend
{
    public class StdinConfig
    {
        public string? sentry_dsn { get; init; }
        public string? sentry_environment { get; init; }
        public string? sentry_release { get; init; }
        public string? user_access_token { get; init; }
        public UserIPC? user { get; init; }
        public string? extension_environment { get; init; }
        public string? installation_id { get; init; }
        public Dictionary<string, string>? additional_headers { get; init; }
        public string[]? extension_paths { get; init; }
        public Dictionary<string, ExtensionPreferenceValue[]>? extension_preferences { get; init; }
        public Dictionary<string, ExtensionPreferenceValue>? command_preferences { get; init; }
        public FeatureFlags? feature_flags { get; init; }
        public string? api_base_url_override { get; init; }
        public string? ignore_certificate_errors_for_host { get; init; }
        public string? font_family { get; init; }
    }

    /// <summary>
    /// Each flag is a nullable bool, so an unset flag stays distinct from an explicit false.
    /// </summary>
    public class FeatureFlags
    {
        public bool? grid_layout_enabled { get; init; }
        public bool? toggle_window_and_show_current_or_next_command_enabled { get; init; }
        public bool? quicklink_reload_enabled { get; init; }
        public bool? no_view_sets_basic_command_ui { get; init; }
    }

    /// <summary>
    /// This type is exposed in the context under the generated property name
    /// DatabaseEncryptionKeyData rather than under its own type name.
    /// </summary>
    public class LegacyDatabaseEncryptionKeyData
    {
        public string? key { get; init; }
        public string? iv { get; init; }
    }
}

[JsonSourceGenerationOptions(WriteIndented = false, GenerationMode = JsonSourceGenerationMode.Default, IncludeFields = true)]
[JsonSerializable(typeof(App.NodeConfig), TypeInfoPropertyName = "AppNodeConfig")]
[JsonSerializable(typeof(NodeBackend.StdinConfig))]
[JsonSerializable(typeof(NodeBackend.LegacyDatabaseEncryptionKeyData), TypeInfoPropertyName = "DatabaseEncryptionKeyData")]
[JsonSerializable(typeof(VersionedData))]
internal partial class JsonContext : JsonSerializerContext;
