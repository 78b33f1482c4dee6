/*
 * Envelope pairing a type's Version number with its serialized JSON.
 */
using System.Net.Mime;
using Brireno.Utils;
using uniffi.xray_backend_coordinator;

namespace Brireno;

internal record VersionedData(uint Version, string Data);
