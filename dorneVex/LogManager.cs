using System;
using System.IO;

namespace dorneVex
{
    /// <summary>
    /// Appends dated lines to one log file; the download helpers write their steps through it.
    /// </summary>
    public class LogManager
    {
        private readonly string sLogFilePath;
        private readonly object oLock = new object();

        public LogManager(string sLogFilePath)
        {
            this.sLogFilePath = sLogFilePath;
        }

        // One line a call: "yyyy-MM-dd HH:mm:ss.fff [type] message".
        public void LOG(string sType, string sMessage)
        {
            lock (oLock)
            {
                File.AppendAllText(sLogFilePath, string.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}{3}", DateTime.Now, sType, sMessage, Environment.NewLine));
            }
        }
    }
}
