namespace Brireno.IPC.Handlers;

/// <summary>
/// Marks a given handler for registration in the DI resolver at IPC server startup.
///
/// Use this attribute where possible to avoid the need to manually register each individual handler.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = true)]
class IPCHandler : Attribute
{
}
