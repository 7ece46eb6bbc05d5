using System.Linq;
using System.Management;

namespace SimpleEdi.Helper
{
    internal static class FingerPrint
    {
        /// <summary>
        /// The machine's identifier: the UUID of its system board, read through WMI. Null when WMI
        /// gives none.
        /// </summary>
        public static string GetIdentifier()
        {
            using (var searcher = new ManagementObjectSearcher("SELECT UUID FROM Win32_ComputerSystemProduct"))
            {
                return searcher.Get().Cast<ManagementObject>().Select(item => item["UUID"]?.ToString()).FirstOrDefault();
            }
        }
    }
}
