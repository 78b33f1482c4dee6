/*
 * Supplies System.Text.Json metadata and a direct writer for the indexer's UpdateInput message,
 * plus lazily created metadata for its nested Entry type. Both properties of UpdateInput are
 * readable but have no usable setter, so reading JSON relies on the constructor parameter list,
 * matched by name and position. Writing skips the converter pipeline and emits the two arrays in a
 * fixed order. Entry metadata is built once, when Options first asks for it, and is then cached in
 * a field.
 */
#pragma warning disable
using System.Text.Json.Serialization;

namespace Brireno
{
    internal partial class JsonContext : global::System.Text.Json.Serialization.JsonSerializerContext, global::System.Text.Json.Serialization.Metadata.IJsonTypeInfoResolver
    {
        /// <summary>
        /// Builds metadata for UpdateInput's two properties, filling the array slots in the same
        /// order that the writer below emits them, so the array size of 2 must match the number of
        /// slots filled.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[] IPCClientIndexerUpdateInputPropInit(global::System.Text.Json.JsonSerializerOptions options)
        {
            var properties = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfo[2];

            var info0 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<global::Brireno.IPC.Client.Indexer.UpdateInput.Entry[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Brireno.IPC.Client.Indexer.UpdateInput),
                Converter = null,
                Getter = static obj => ((global::Brireno.IPC.Client.Indexer.UpdateInput)obj).newEntries,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "newEntries",
                JsonPropertyName = null
            };
            // CreatePropertyInfo ties these values to the given options, so the converter for
            // Entry[] is looked up from those options and not from this code.
            properties[0] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info0);
            var info1 = new global::System.Text.Json.Serialization.Metadata.JsonPropertyInfoValues<string[]>
            {
                IsProperty = true,
                IsPublic = true,
                IsVirtual = false,
                DeclaringType = typeof(global::Brireno.IPC.Client.Indexer.UpdateInput),
                Converter = null,
                Getter = static obj => ((global::Brireno.IPC.Client.Indexer.UpdateInput)obj).deletionPaths,
                Setter = static (obj, value) => throw new global::System.InvalidOperationException("Setting init-only properties is not supported in source generation mode."),
                IgnoreCondition = default,
                HasJsonInclude = false,
                IsExtensionData = false,
                NumberHandling = default,
                PropertyName = "deletionPaths",
                JsonPropertyName = null
            };
            properties[1] = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreatePropertyInfo(options, info1);
            return properties;
        }

        /// <summary>
        /// Writes the object straight to the writer, for example
        /// {"newEntries":[...],"deletionPaths":[...]}. A null UpdateInput becomes the JSON literal
        /// null, and the nested arrays are handed to their own array handlers.
        /// </summary>
        private void IPCClientIndexerUpdateInputSerializeHandler(global::System.Text.Json.Utf8JsonWriter writer, global::Brireno.IPC.Client.Indexer.UpdateInput value)
        {
            if (value is null)
            {
                writer.WriteNullValue();
                return;
            }

            writer.WriteStartObject();
            // The property names come from cached fields, so they are not rebuilt on each write.
            writer.WritePropertyName(PropName_newEntries);
            EntryArraySerializeHandler(writer, value.newEntries);
            writer.WritePropertyName(PropName_deletionPaths);
            StringArraySerializeHandler(writer, value.deletionPaths);
            writer.WriteEndObject();
        }

        /// <summary>
        /// Describes the two constructor parameters. Position must follow the constructor's
        /// argument order: newEntries is 0 and deletionPaths is 1. Name is what links each JSON
        /// property to its parameter.
        /// </summary>
        private static global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[] IPCClientIndexerUpdateInputCtorParamInit() => new global::System.Text.Json.Serialization.Metadata.JsonParameterInfoValues[]
        {
            new()
            {
                Name = "newEntries",
                ParameterType = typeof(global::Brireno.IPC.Client.Indexer.UpdateInput.Entry[]),
                Position = 0,
                HasDefaultValue = false,
                DefaultValue = null,
            },
            new()
            {
                Name = "deletionPaths",
                ParameterType = typeof(string[]),
                Position = 1,
                HasDefaultValue = false,
                DefaultValue = null,
            },
        };

        /// <summary>
        /// Gets metadata for the Brireno.IPC.Client.Indexer.UpdateInput.Entry type.
        /// </summary>
        public global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Brireno.IPC.Client.Indexer.UpdateInput.Entry> IPCClientIndexerUpdateInputEntry
        {
            // On first access, this asks Options for the Entry metadata, and that request leads
            // back to this context's creation method. Later reads return the cached instance.
            get => _IPCClientIndexerUpdateInputEntry ??= (global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Brireno.IPC.Client.Indexer.UpdateInput.Entry>)Options.GetTypeInfo(typeof(global::Brireno.IPC.Client.Indexer.UpdateInput.Entry));
        }

        private global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Brireno.IPC.Client.Indexer.UpdateInput.Entry> Create_IPCClientIndexerUpdateInputEntry(global::System.Text.Json.JsonSerializerOptions options)
        {
            // If the options register a custom converter for Entry, metadata built from that
            // converter is used instead, and only the resolver mark below is applied to it.
            if (!TryGetTypeInfoForRuntimeCustomConverter<global::Brireno.IPC.Client.Indexer.UpdateInput.Entry>(options, out global::System.Text.Json.Serialization.Metadata.JsonTypeInfo<global::Brireno.IPC.Client.Indexer.UpdateInput.Entry> jsonTypeInfo))
            {
                var objectInfo = new global::System.Text.Json.Serialization.Metadata.JsonObjectInfoValues<global::Brireno.IPC.Client.Indexer.UpdateInput.Entry>
                {
                    // There is no parameterless creator, so Entry is always built from the args
                    // array. Slots 0 to 5 are cast as string, string, ContentType, long, long and
                    // bool, and they must line up with the positions in Entry's constructor
                    // parameter metadata.
                    ObjectCreator = null,
                    ObjectWithParameterizedConstructorCreator = static args => new global::Brireno.IPC.Client.Indexer.UpdateInput.Entry((string)args[0], (string)args[1], (global::Brireno.IPC.Client.Indexer.UpdateInput.Entry.ContentType)args[2], (long)args[3], (long)args[4], (bool)args[5]),
                    PropertyMetadataInitializer = _ => IPCClientIndexerUpdateInputEntryPropInit(options),
                    ConstructorParameterMetadataInitializer = IPCClientIndexerUpdateInputEntryCtorParamInit,
                    SerializeHandler = IPCClientIndexerUpdateInputEntrySerializeHandler
                };

                jsonTypeInfo = global::System.Text.Json.Serialization.Metadata.JsonMetadataServices.CreateObjectInfo<global::Brireno.IPC.Client.Indexer.UpdateInput.Entry>(options, objectInfo);
                jsonTypeInfo.NumberHandling = default;
            }

            // Marks this context as the source of the metadata on both branches.
            jsonTypeInfo.OriginatingResolver = this;
            return jsonTypeInfo;
        }
    }
}
