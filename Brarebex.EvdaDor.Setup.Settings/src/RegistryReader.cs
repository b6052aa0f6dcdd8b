/*
 * Reads HKEY_LOCAL_MACHINE values through the 64-bit registry view regardless of process bitness,
 * opening the key read-only on every call. Each typed reader returns null when the key or value is
 * missing or the stored value has another type; for example, a QWORD read as a number yields null.
 */
using Microsoft.Win32;

namespace Brarebex.EvdaDor.Setup.Settings
{
    public static class RegistryReader
    {
        public static string ReadStringKey(string path, string keyName)
        {
            return ReadKey(path, keyName) as string;
        }

        public static string[] ReadStringArrayKey(string path, string keyName)
        {
            return ReadKey(path, keyName) as string[];
        }

        public static int? ReadNumberKey(string path, string keyName)
        {
            return ReadKey(path, keyName) as int?;
        }

        private static object ReadKey(string path, string keyName)
        {
            using var localMachine = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            using var key = localMachine.OpenSubKey(path, false);
            return key?.GetValue(keyName);
        }
    }
}
