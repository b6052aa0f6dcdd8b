/*
 * P/Invoke declarations for local memory, certificate context properties and crypto provider
 * contexts, plus revocation flags and a key provider info struct. Every import sets SetLastError,
 * so Marshal.GetLastWin32Error gives the cause of a failed call.
 */
using System;
using System.Runtime.ConstrainedExecution;
using System.Runtime.InteropServices;
using System.Security;

namespace Brarebex.EvdaDor.Security.X509Certificates
{
    internal static class SafeNativeMethods
    {
        /// <summary>
        /// Revocation check flags, each a distinct bit, so END_CERT | CACHE_ONLY gives 0x90000000.
        /// </summary>
        internal const UInt32 CERT_CHAIN_REVOCATION_CHECK_CACHE_ONLY = 0x80000000;
        internal const UInt32 CERT_CHAIN_REVOCATION_CHECK_END_CERT = 0x10000000;
        internal const UInt32 CERT_CHAIN_REVOCATION_CHECK_CHAIN = 0x20000000;
        internal const UInt32 CERT_CHAIN_REVOCATION_CHECK_CHAIN_EXCLUDE_ROOT = 0x40000000;

        /// <summary>
        /// A sequential Unicode layout marshals the fields in declaration order as wide strings.
        /// Reordering or retyping a field changes the native layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct CryptKeyProvInfo
        {
            internal string pwszContainerName;
            internal string pwszProvName;
            internal uint dwProvType;
            internal CryptContextFlags dwFlags;
            internal uint cProvParam;
            internal IntPtr rgProvParam;
            internal uint dwKeySpec;
        }

        /// <summary>
        /// Declared as not corrupting state in constrained execution regions, and skips the
        /// unmanaged code security check. It frees memory from LocalAlloc.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        [ReliabilityContract(Consistency.WillNotCorruptState, Cer.Success)]
        [SuppressUnmanagedCodeSecurity]
        internal static extern IntPtr LocalFree(IntPtr handle);

        /// <summary>
        /// The size is IntPtr, so it is pointer-sized in both 32-bit and 64-bit processes.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr LocalAlloc([In] uint uFlags, [In] IntPtr sizetdwBytes);

        /// <summary>
        /// pcbData is passed by reference so the native call can write back the data size.
        /// </summary>
        [DllImport("crypt32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool CertGetCertificateContextProperty([In] IntPtr pCertContext, [In] CryptParameter dwPropId, [In, Out] IntPtr pvData, [In, Out] ref uint pcbData);

        /// <summary>
        /// The same native function under another signature. Here pvData is by ref and receives a
        /// pointer-sized value directly.
        /// </summary>
        [DllImport("crypt32.dll", EntryPoint = "CertGetCertificateContextProperty", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool CertGetCertificateContextProperty([In] IntPtr pCertContext, [In] CryptParameter dwPropId, ref IntPtr pvData, ref int pcbData);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool CryptAcquireContext(ref IntPtr hProv, string containerName, string providerName, int providerType, CryptContextFlags flags);

        [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern bool CryptSetProvParam(IntPtr hProv, CryptParameter dwParam, [In] byte[] pbData, uint dwFlags);

        /// <summary>
        /// Takes CertificateProperty ids, while the getters take CryptParameter ids.
        /// </summary>
        [DllImport("CRYPT32.DLL", SetLastError = true)]
        internal static extern bool CertSetCertificateContextProperty(IntPtr pCertContext, CertificateProperty propertyId, uint dwFlags, IntPtr pvData);
    }
}
