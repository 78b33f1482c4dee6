/*
 * Maps each backend send failure to a fixed readable message. Request failures pass through the
 * backend's own text, and any other exception falls back to its Message.
 */
using uniffi.xray_backend_coordinator;

namespace Brireno;

internal static class SendExceptionEx
{
    /// <summary>
    /// The bridge uses this to build error responses, so the page always receives a plain string.
    /// </summary>
    internal static string SerializableMessage(this SendException ex)
    {
        return ex switch
        {
            SendException.Timeout => "The request timed out.",
            SendException.ProcessTerminated => "The backend process was terminated.",
            SendException.FailedToSerialize => "Failed to serialize the request.",
            SendException.FailedToDeserialize => "Failed to deserialize the response.",
            SendException.RequestException reqEx => reqEx.v1, // This contains the actual error message from the backend
            SendException.InternalCommunicationException => "An internal communication error occurred.",
            _ => ex.Message
        };
    }
} 
