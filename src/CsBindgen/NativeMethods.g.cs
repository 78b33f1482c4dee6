// Declares the exports of the native helper library "brireno_native" (brireno_native.dll), which
// ships beside the packaged program and is not part of this repository: the native context
// (hotkeys, snippets, clipboard, recording mode), window control, media keys, confetti and the
// ui-access helper. Written beside CsBindgen.generated.cs in the same generated style, from the
// argument and return types its callers use.
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;

#pragma warning disable CS8500
#pragma warning disable CS8981

namespace CsBindgen
{
    internal static unsafe partial class NativeMethods
    {
        const string __DllName = "brireno_native";

        [DllImport(__DllName, EntryPoint = "create_native_context", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: NativeTypeName("struct NativeContext *")]
        public static extern NativeContext* create_native_context(
            [NativeTypeName("void (*)(uint32_t)")] delegate* unmanaged[Cdecl]<uint, void> binding_trigger_callback,
            [NativeTypeName("void (*)(const uint16_t *, int32_t)")] delegate* unmanaged[Cdecl]<ushort*, int, void> recording_event_callback,
            [NativeTypeName("void (*)(uint32_t)")] delegate* unmanaged[Cdecl]<uint, void> snippet_match_callback,
            [NativeTypeName("void (*)(const uint16_t *, int32_t, uint8_t, uint32_t, const uint16_t *, int32_t)")] delegate* unmanaged[Cdecl]<ushort*, int, byte, uint, ushort*, int, void> clipboard_changed_callback,
            [NativeTypeName("void (*)(const uint16_t *, int32_t, enum FfiSeverity)")] delegate* unmanaged[Cdecl]<ushort*, int, FfiSeverity, void> log_callback,
            [NativeTypeName("void (*)(const uint16_t *, int32_t)")] delegate* unmanaged[Cdecl]<ushort*, int, void> panic_callback);

        [DllImport(__DllName, EntryPoint = "destroy_native_context", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern void destroy_native_context([NativeTypeName("struct NativeContext *")] NativeContext* context);

        [DllImport(__DllName, EntryPoint = "set_system_theme", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern void set_system_theme([MarshalAs(UnmanagedType.U1)] bool is_dark);

        [DllImport(__DllName, EntryPoint = "native_context_set_clipboard_listener_enabled", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool native_context_set_clipboard_listener_enabled([NativeTypeName("struct NativeContext *")] NativeContext* context, [MarshalAs(UnmanagedType.U1)] bool enabled);

        [DllImport(__DllName, EntryPoint = "native_context_clear_clipboard", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern void native_context_clear_clipboard();

        [DllImport(__DllName, EntryPoint = "native_context_set_clipboard_to", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern void native_context_set_clipboard_to([NativeTypeName("const uint8_t *")] byte* utf8_json, int len);

        [DllImport(__DllName, EntryPoint = "native_context_paste_in_foreground_app", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern void native_context_paste_in_foreground_app([NativeTypeName("struct NativeContext *")] NativeContext* context, [NativeTypeName("const uint8_t *")] byte* utf8_json, int len, [NativeTypeName("uint8_t")] byte override_pasteboard);

        /// <summary>
        /// Returns a NUL-terminated UTF-8 string, or null when there is none; free it with
        /// deallocate_string.
        /// </summary>
        [DllImport(__DllName, EntryPoint = "native_context_get_clipboard_content", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: NativeTypeName("char *")]
        public static extern byte* native_context_get_clipboard_content();

        [DllImport(__DllName, EntryPoint = "deallocate_string", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern void deallocate_string([NativeTypeName("char *")] IntPtr ptr);

        /// <summary>
        /// Returns a NUL-terminated UTF-8 string, or null; free it with deallocate_string.
        /// </summary>
        [DllImport(__DllName, EntryPoint = "native_context_copy_text_from_foreground_app", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: NativeTypeName("char *")]
        public static extern byte* native_context_copy_text_from_foreground_app([NativeTypeName("struct NativeContext *")] NativeContext* context, [NativeTypeName("uint32_t")] uint process_id, [NativeTypeName("uint32_t")] uint timeout_ms);

        /// <summary>
        /// A null emojis pointer selects the default set. On failure error_out may receive a UTF-8
        /// string, freed with deallocate_string.
        /// </summary>
        [DllImport(__DllName, EntryPoint = "confetti_spawn", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool confetti_spawn([NativeTypeName("const uint8_t *")] byte* emojis_json, [NativeTypeName("void *")] IntPtr hwnd, [NativeTypeName("char **")] byte** error_out);

        [DllImport(__DllName, EntryPoint = "simulate_copy", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: NativeTypeName("uint8_t")]
        public static extern byte simulate_copy([NativeTypeName("struct NativeContext *")] NativeContext* context);

        [DllImport(__DllName, EntryPoint = "simulate_paste", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: NativeTypeName("uint8_t")]
        public static extern byte simulate_paste([NativeTypeName("struct NativeContext *")] NativeContext* context);

        [DllImport(__DllName, EntryPoint = "simulate_play_pause", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: NativeTypeName("uint8_t")]
        public static extern byte simulate_play_pause([NativeTypeName("struct NativeContext *")] NativeContext* context);

        [DllImport(__DllName, EntryPoint = "simulate_next_track", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: NativeTypeName("uint8_t")]
        public static extern byte simulate_next_track([NativeTypeName("struct NativeContext *")] NativeContext* context);

        [DllImport(__DllName, EntryPoint = "simulate_previous_track", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: NativeTypeName("uint8_t")]
        public static extern byte simulate_previous_track([NativeTypeName("struct NativeContext *")] NativeContext* context);

        /// <summary>
        /// Registers count hotkeys, each a UTF-16 JSON string given as pointer plus length, and
        /// writes one binding id per hotkey into out_ids (uint32 max marks a failed registration).
        /// </summary>
        [DllImport(__DllName, EntryPoint = "native_context_register_hotkeys", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern void native_context_register_hotkeys([NativeTypeName("struct NativeContext *")] NativeContext* context, [NativeTypeName("const uint16_t **")] ushort** hotkey_ptrs, [NativeTypeName("const int32_t *")] int* hotkey_lens, int count, [NativeTypeName("uint32_t *")] uint* out_ids);

        [DllImport(__DllName, EntryPoint = "native_context_unregister_hotkey", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool native_context_unregister_hotkey([NativeTypeName("struct NativeContext *")] NativeContext* context, [NativeTypeName("uint32_t")] uint binding_id);

        [DllImport(__DllName, EntryPoint = "native_context_start_recording_mode", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool native_context_start_recording_mode([NativeTypeName("struct NativeContext *")] NativeContext* context, [MarshalAs(UnmanagedType.U1)] bool dont_suppress_key_events);

        [DllImport(__DllName, EntryPoint = "native_context_stop_recording_mode", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern void native_context_stop_recording_mode([NativeTypeName("struct NativeContext *")] NativeContext* context);

        [DllImport(__DllName, EntryPoint = "native_context_register_snippets", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern void native_context_register_snippets([NativeTypeName("struct NativeContext *")] NativeContext* context, [NativeTypeName("const uint32_t *")] uint* snippet_ids, [NativeTypeName("const uint16_t **")] ushort** keyword_ptrs, [NativeTypeName("const int32_t *")] int* keyword_lens, int count);

        /// <summary>
        /// Unregisters count snippets and writes one result per id into out_results (1 = removed).
        /// </summary>
        [DllImport(__DllName, EntryPoint = "native_context_unregister_snippets", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern void native_context_unregister_snippets([NativeTypeName("struct NativeContext *")] NativeContext* context, [NativeTypeName("const uint32_t *")] uint* snippet_ids, int count, [NativeTypeName("uint8_t *")] byte* out_results);

        [DllImport(__DllName, EntryPoint = "native_context_expand_snippet", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern void native_context_expand_snippet([NativeTypeName("struct NativeContext *")] NativeContext* context, [NativeTypeName("uint32_t")] uint snippet_id, [NativeTypeName("const uint16_t *")] ushort* text, int len);

        [DllImport(__DllName, EntryPoint = "native_context_enable_snippet_auto_expansion", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern void native_context_enable_snippet_auto_expansion([NativeTypeName("struct NativeContext *")] NativeContext* context, [MarshalAs(UnmanagedType.U1)] bool enabled);

        [DllImport(__DllName, EntryPoint = "native_context_get_last_foreground_window", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: NativeTypeName("intptr_t")]
        public static extern nint native_context_get_last_foreground_window([NativeTypeName("struct NativeContext *")] NativeContext* context);

        [DllImport(__DllName, EntryPoint = "force_activate_window", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool force_activate_window([NativeTypeName("struct NativeContext *")] NativeContext* context, void* hwnd);

        [DllImport(__DllName, EntryPoint = "minimize_all_windows_except", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: NativeTypeName("uint32_t")]
        public static extern uint minimize_all_windows_except([NativeTypeName("struct NativeContext *")] NativeContext* context, [NativeTypeName("const uint32_t *")] uint* excluded_pids, [NativeTypeName("uintptr_t")] nuint excluded_pids_count, [NativeTypeName("uint8_t")] byte auto_detect_foreground);

        [DllImport(__DllName, EntryPoint = "bring_app_to_foreground_or_run", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: NativeTypeName("uint8_t")]
        public static extern byte bring_app_to_foreground_or_run([NativeTypeName("struct NativeContext *")] NativeContext* context, [NativeTypeName("const struct FfiAppWindowRequest *")] FfiAppWindowRequest* request, [NativeTypeName("uint8_t")] byte foreground_if_running, [NativeTypeName("uint8_t")] byte minimize_if_foreground);

        [DllImport(__DllName, EntryPoint = "minimize_app", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: NativeTypeName("uint32_t")]
        public static extern uint minimize_app([NativeTypeName("struct NativeContext *")] NativeContext* context, [NativeTypeName("const struct FfiAppWindowRequest *")] FfiAppWindowRequest* request);

        [DllImport(__DllName, EntryPoint = "get_frontmost_application", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: NativeTypeName("struct FrontmostApplicationInfo *")]
        public static extern FrontmostApplicationInfo* get_frontmost_application([NativeTypeName("struct NativeContext *")] NativeContext* context, [NativeTypeName("uint32_t")] uint hwnd);

        [DllImport(__DllName, EntryPoint = "close_window", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool close_window([NativeTypeName("struct NativeContext *")] NativeContext* context, void* hwnd);

        [DllImport(__DllName, EntryPoint = "set_window_pos", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool set_window_pos([NativeTypeName("struct NativeContext *")] NativeContext* context, void* hwnd, int x, int y, int width, int height, [NativeTypeName("uint32_t")] uint flags);

        [DllImport(__DllName, EntryPoint = "maximize_window", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool maximize_window([NativeTypeName("struct NativeContext *")] NativeContext* context, void* hwnd);

        [DllImport(__DllName, EntryPoint = "restore_window", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool restore_window([NativeTypeName("struct NativeContext *")] NativeContext* context, void* hwnd);

        /// <summary>
        /// On success out_array points to out_count window handles, to be released with
        /// free_window_array.
        /// </summary>
        [DllImport(__DllName, EntryPoint = "enumerate_visible_windows", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool enumerate_visible_windows([NativeTypeName("struct NativeContext *")] NativeContext* context, [NativeTypeName("uint32_t **")] uint** out_array, [NativeTypeName("uintptr_t *")] nuint* out_count);

        [DllImport(__DllName, EntryPoint = "free_window_array", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        public static extern void free_window_array([NativeTypeName("uint32_t *")] uint* array, [NativeTypeName("uintptr_t")] nuint count);

        [DllImport(__DllName, EntryPoint = "cancel_ui_access_helper_monitoring", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool cancel_ui_access_helper_monitoring([NativeTypeName("struct NativeContext *")] NativeContext* context);

        [DllImport(__DllName, EntryPoint = "graceful_shutdown", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool graceful_shutdown([NativeTypeName("struct NativeContext *")] NativeContext* context);

        /// <summary>
        /// Writes brireno_ca.pem, brireno_ca.der, brireno_client.p12 and brireno_server.p12 into
        /// the directory, the .p12 files protected with the password; both strings are UTF-16
        /// pointer plus length.
        /// </summary>
        [DllImport(__DllName, EntryPoint = "generate_mtls", CallingConvention = CallingConvention.Cdecl, ExactSpelling = true)]
        [return: MarshalAs(UnmanagedType.U1)]
        public static extern bool generate_mtls([NativeTypeName("const uint16_t *")] ushort* certificates_path, int certificates_path_len, [NativeTypeName("const uint16_t *")] ushort* password, int password_len);
    }
}

namespace CsBindgen
{
    /// <summary>
    /// Opaque native modules; only ever used behind a pointer.
    /// </summary>
    internal unsafe partial struct NativeModules
    {
    }
}

namespace CsBindgen
{
    /// <summary>Defines the type of a member as it was used in the native signature.</summary>
    [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.ReturnValue, AllowMultiple = false, Inherited = true)]
    [Conditional("DEBUG")]
    internal sealed partial class NativeTypeNameAttribute : Attribute
    {
        private readonly string _name;

        /// <summary>Initializes a new instance of the <see cref="NativeTypeNameAttribute" /> class.</summary>
        /// <param name="name">The name of the type that was used in the native signature.</param>
        public NativeTypeNameAttribute(string name)
        {
            _name = name;
        }

        /// <summary>Gets the name of the type that was used in the native signature.</summary>
        public string Name => _name;
    }
}
