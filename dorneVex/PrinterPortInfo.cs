namespace dorneVex
{
    /// <summary>
    /// One port as EnumPorts describes it: its monitor, its description and its PortType flags.
    /// </summary>
    public class PrinterPortInfo
    {
        public string sMonitorName;
        public string sDescription;
        public int nPortType;

        public PrinterPortInfo(string sMonitorName, string sDescription, int nPortType)
        {
            this.sMonitorName = sMonitorName;
            this.sDescription = sDescription;
            this.nPortType = nPortType;
        }
    }
}
