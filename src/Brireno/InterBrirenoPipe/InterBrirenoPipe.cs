/*
 * Two IInterBrirenoMessage records: one holds an OAuth code, state and package name; the other
 * holds a CLI command, extension and working directory.
 */
using System.IO.Pipes;
using System.Text.Json;
using Serilog;

namespace Brireno.InterBrirenoPipe;

internal sealed record BrirenoOAuthData(string Code, string State, string PackageName) : IInterBrirenoMessage;

internal sealed record BrirenoCliData(string Cmd, string Extension, string Cwd) : IInterBrirenoMessage;
