using System;
using System.Diagnostics;
using System.IO;

namespace dorneVexLauncher
{
    static class Program
    {
        private const string INI_FILE_NAME = "dorneVex.ini";
        private const string PROGRAM_FILE_NAME = "dorneVex.exe";

        /// <summary>
        /// Checks dorneVex.exe beside the launcher against the settings' hash and starts it; the
        /// exit code is one of the Constants.
        /// </summary>
        [STAThread]
        static int Main()
        {
            string sAppDir = AppDomain.CurrentDomain.BaseDirectory;
            string sIniPath = Path.Combine(sAppDir, INI_FILE_NAME);
            string sProgramPath = Path.Combine(sAppDir, PROGRAM_FILE_NAME);

            if (Environment.Is64BitProcess)
                EncryptionDllMgr.LoadMyDll();
            else
                EncryptionDllMgr32.LoadMyDll();

            if (!File.Exists(sIniPath) || !File.Exists(sProgramPath))
                return Constants.ERR_FOUND_NOT_SRC_FILE;

            if (!CryptoIniMgr.SetDecryptionIniFile(sIniPath))
                return Constants.ERR_DATA_FORMAT;

            if (!CryptoIniMgr.CheckDownloadFile(sProgramPath, PROGRAM_FILE_NAME))
                return Constants.ERR_UNKNOWN;

            try
            {
                Process.Start(sProgramPath);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return Constants.ERR_UNKNOWN;
            }
            return Constants.ERR_SUCCESS;
        }
    }
}
