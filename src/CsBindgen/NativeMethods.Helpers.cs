using System;
using System.IO;
using System.Management;

namespace CsBindgen
{
    /// <summary>
    /// Hand-written members of NativeMethods that callers reach through CsBindgen: the machine's
    /// product identity (WMI) and the mTLS certificate generation of the native helper library.
    /// </summary>
    internal static unsafe partial class NativeMethods
    {
        internal sealed record ComputerSystemInfo(string uuid, string identifyingNumber);

        /// <summary>
        /// Reads the first Win32_ComputerSystemProduct instance; null when WMI returns none.
        /// </summary>
        public static ComputerSystemInfo? GetComputerSystemInfo()
        {
            using var searcher = new ManagementObjectSearcher("SELECT UUID, IdentifyingNumber FROM Win32_ComputerSystemProduct");
            using var results = searcher.Get();
            foreach (var item in results)
            {
                using (item)
                {
                    return new ComputerSystemInfo(
                        uuid: item["UUID"]?.ToString() ?? "",
                        identifyingNumber: item["IdentifyingNumber"]?.ToString() ?? "");
                }
            }

            return null;
        }

        /// <summary>
        /// Lets the native library write the CA, server and client certificates into
        /// certificatesPath, the .p12 files protected with password.
        /// </summary>
        public static void GenerateMtls(string certificatesPath, string password)
        {
            fixed (char* pathPtr = certificatesPath)
            fixed (char* passwordPtr = password)
            {
                if (!generate_mtls((ushort*)pathPtr, certificatesPath.Length, (ushort*)passwordPtr, password.Length))
                {
                    throw new IOException($"Native library failed to generate mTLS certificates in {certificatesPath}");
                }
            }
        }
    }
}
