using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using dorneVex.Crypto;

namespace dorneVex
{
    static class Program
    {
        private const string INI_FILE_NAME = "dorneVex.ini";

        /// <summary>
        /// Loads the helper, reads the settings beside the program, shows the PDF setup dialog when
        /// something is missing or out of date, then the printer choice; on OK the chosen printer
        /// and count go to standard output.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // The helper has to match the process bitness.
            if (Environment.Is64BitProcess)
                EncryptionDllMgr.LoadMyDll();
            else
                EncryptionDllMgr32.LoadMyDll();

            CryptoIniMgr.SetDecryptionIniFile(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, INI_FILE_NAME));

            InstallForm installForm = new InstallForm();
            installForm.sInstallPath = Path.GetTempPath().TrimEnd(Path.DirectorySeparatorChar);
            installForm.sDownloadUrl = ConfigurationManager.AppSettings["DownloadUrl"];

            // The update check runs first: it sets bPluginUpdate, which the form reads on Load.
            if (installForm.isExistUpdatedPluginVersion(CryptoIniMgr.GetIniPluginVersion())
                || installForm.CheckAcrobatInstall() == null
                || !installForm.isInstallPlugin()
                || !installForm.isDefaultPdfAcrobat())
            {
                installForm.ShowDialog();
            }

            PrintForm printForm = new PrintForm();
            System.Collections.ArrayList arrListPortName = printForm.arrListPortName;
            CryptoIniMgr.GetIniPortName(ref arrListPortName);
            if (printForm.ShowDialog() == DialogResult.OK)
            {
                Console.WriteLine("{0} {1}", printForm.m_sPrinterName, printForm.m_iPrintCount);
            }

            if (Environment.Is64BitProcess)
                EncryptionDllMgr.UnloadMyDll();
            else
                EncryptionDllMgr32.UnloadMyDll();
        }
    }
}
