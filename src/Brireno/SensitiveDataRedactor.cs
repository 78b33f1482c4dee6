/*
 * Replaces known sensitive fragments with "<redacted_...>" placeholders, ignoring case. The
 * fragments start as the OS user name and machine name, and Add can register more at runtime.
 * Redact is called directly by the log buffers. As a Serilog enricher, the class also rewrites
 * string properties of log events. A reader-writer lock lets many Redact calls run in parallel
 * while Add takes exclusive access.
 */
using System.Collections.Concurrent;
using Serilog.Core;
using Serilog.Events;

namespace Brireno;

internal sealed class SensitiveDataRedactor : ILogEventEnricher
{
    public static SensitiveDataRedactor Instance = new();
    
    private readonly ReaderWriterLockSlim _fragmentsLock = new();
    private readonly Dictionary<string, string>  _fragments;
    
    private SensitiveDataRedactor()
    {
        // Initial fragments must be non-blank and longer than two characters, so very short names
        // are not replaced everywhere. Add does not apply this length rule.
        _fragments = MakeInitialFragments()
            .Where(item => !string.IsNullOrWhiteSpace(item.Key) && item.Key.Length > 2)
            .ToDictionary(kv => kv.Key, kv => ToRedactedMask(kv.Value), StringComparer.OrdinalIgnoreCase);
    }

    private static string ToRedactedMask(string mask)
    {
        return $"<redacted_{mask}>";
    }

    private static Dictionary<string, string> MakeInitialFragments()
    {
        var fragments = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { Environment.UserName, "username" },
        };
        // TryAdd keeps the username mask if the machine name equals the user name, ignoring case.
        fragments.TryAdd(Environment.MachineName, "hostname");
        return fragments;
    }

    public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
    {
        // ToList takes a snapshot because AddOrUpdateProperty changes Properties during the loop.
        // Only scalar string values are rewritten; structured, sequence and non-string values are
        // left unchanged.
        foreach (var (key, value) in logEvent.Properties.ToList())
        {
            if (value is not ScalarValue scalarValue) continue;
            if (scalarValue.Value is not string stringValue) continue;

            var redacted = Redact(stringValue);
            if (stringValue == redacted) continue;
            
            logEvent.AddOrUpdateProperty(propertyFactory.CreateProperty(key, redacted));
        }
    }

    public void Add(string key, string mask)
    {
        // Null or empty keys and masks are ignored. An existing key gets its mask replaced.
        if (string.IsNullOrEmpty(key) || string.IsNullOrEmpty(mask)) return;
        
        _fragmentsLock.EnterWriteLock();
        try
        {
            _fragments[key] = ToRedactedMask(mask);
        }
        finally
        {
            _fragmentsLock.ExitWriteLock();
        }
    }

    public string Redact(string value)
    {
        if (string.IsNullOrEmpty(value)) return value;
        
        var result = value;
        _fragmentsLock.EnterReadLock();
        try
        {
            foreach (var kv in _fragments)
            {
                // For a user name of "user1", "C:\Users\USER1\log" becomes
                // "C:\Users\<redacted_username>\log".
                result = result.Replace(kv.Key, kv.Value, StringComparison.OrdinalIgnoreCase);
            }
        }
        finally
        {
            _fragmentsLock.ExitReadLock();
        }

        return result;
    }
}
