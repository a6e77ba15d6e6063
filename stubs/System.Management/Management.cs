// Stand-in for the framework's System.Management (WMI), which Mono doesn't implement: only the
// members that PrinterSpooler calls, answering the Win32_Printer class from CUPS through libcups.
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementException : SystemException
    {
        public ManagementException(string sMessage) : base(sMessage)
        {
        }
    }

    public class ManagementScope
    {
        public ManagementScope(string sPath)
        {
        }

        // CUPS needs no connection of its own: every query asks the scheduler afresh.
        public void Connect()
        {
        }
    }

    public class ManagementObject
    {
        private readonly Dictionary<string, object> dProperties;

        internal ManagementObject(Dictionary<string, object> dProperties)
        {
            this.dProperties = dProperties;
        }

        public object this[string sPropertyName]
        {
            get
            {
                if (!dProperties.TryGetValue(sPropertyName, out object oValue))
                    throw new ManagementException("Not found: " + sPropertyName);
                return oValue;
            }
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> arrObjects;

        internal ManagementObjectCollection(List<ManagementObject> arrObjects)
        {
            this.arrObjects = arrObjects;
        }

        public IEnumerator GetEnumerator()
        {
            return arrObjects.GetEnumerator();
        }
    }

    public class ManagementObjectSearcher
    {
        private readonly string sQuery;

        public ManagementObjectSearcher(string sQuery)
        {
            this.sQuery = sQuery;
        }

        // "SELECT * FROM Win32_Printer" is the one query that the stand-in answers.
        public ManagementObjectCollection Get()
        {
            Match match = Regex.Match(sQuery, @"^\s*select\s+\*\s+from\s+(\w+)\s*$", RegexOptions.IgnoreCase);
            if (!match.Success || !match.Groups[1].Value.Equals("Win32_Printer", StringComparison.OrdinalIgnoreCase))
                throw new ManagementException("Invalid query: " + sQuery);
            return new ManagementObjectCollection(CupsPrinters.GetPrinters());
        }
    }

    internal static class CupsPrinters
    {
        private const int IPP_PSTATE_PROCESSING = 4;
        private const int IPP_PSTATE_STOPPED = 5;
        // Schemes of queues that print through another print server.
        private static readonly string[] arrNetworkSchemes = { "ipp", "ipps", "http", "https", "lpd", "smb" };

        [StructLayout(LayoutKind.Sequential)]
        private struct cups_dest_t
        {
            public IntPtr name;
            public IntPtr instance;
            public int is_default;
            public int num_options;
            public IntPtr options;
        }

        [DllImport("libcups.so.2")]
        private static extern int cupsGetDests(out IntPtr pDests);

        [DllImport("libcups.so.2")]
        private static extern void cupsFreeDests(int nDests, IntPtr pDests);

        [DllImport("libcups.so.2")]
        private static extern IntPtr cupsGetOption(string sName, int nOptions, IntPtr pOptions);

        public static List<ManagementObject> GetPrinters()
        {
            List<ManagementObject> arrPrinters = new List<ManagementObject>();
            int nDests = cupsGetDests(out IntPtr pDests);
            try
            {
                for (int i = 0; i < nDests; i++)
                {
                    cups_dest_t dest = Marshal.PtrToStructure<cups_dest_t>(pDests + i * Marshal.SizeOf<cups_dest_t>());
                    if (dest.instance != IntPtr.Zero)
                        continue;
                    Func<string, string> option = sName => Marshal.PtrToStringAnsi(cupsGetOption(sName, dest.num_options, dest.options)) ?? "";
                    string sPortName = option("device-uri");
                    int nState = int.TryParse(option("printer-state"), out int nValue) ? nValue : 0;
                    int nScheme = sPortName.IndexOf(':');
                    arrPrinters.Add(new ManagementObject(new Dictionary<string, object>
                    {
                        { "Name", Marshal.PtrToStringAnsi(dest.name) },
                        { "DriverName", option("printer-make-and-model") },
                        { "PortName", sPortName },
                        { "Network", nScheme > 0 && Array.IndexOf(arrNetworkSchemes, sPortName.Substring(0, nScheme).ToLowerInvariant()) >= 0 },
                        { "WorkOffline", nState == IPP_PSTATE_STOPPED },
                        { "ExtendedPrinterStatus", (ushort)(nState == IPP_PSTATE_STOPPED ? 7 : nState == IPP_PSTATE_PROCESSING ? 4 : 3) },
                        { "DetectedErrorState", (ushort)(nState == IPP_PSTATE_STOPPED ? 9 : 2) },
                    }));
                }
            }
            finally
            {
                cupsFreeDests(nDests, pDests);
            }
            return arrPrinters;
        }
    }
}
