using System.IO;
using Microsoft.Win32;
using Xunit;

namespace dorneVex.Tests
{
    public class SystemTests
    {
        private const string UNINSTALL_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\dorneVex";
        private const string WOW_UNINSTALL_KEY = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\dorneVex";

        private static void SetDefault(string sKey, string sValue)
        {
            using (RegistryKey key = Registry.ClassesRoot.CreateSubKey(sKey))
            {
                key.SetValue("", sValue);
            }
        }

        [Fact]
        public void SetLanguage_ComesFromTheSetupKeyWow6432NodeFirst()
        {
            try
            {
                // No key: the language stays as it was.
                Utils.sCurrentLanguage = "xx-XX";
                Assert.Equal("xx-XX", Utils.GetSetLanguageInfo());

                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(UNINSTALL_KEY))
                {
                    key.SetValue("CurrentLanguage", "en-US");
                }
                Assert.Equal("en-US", Utils.GetSetLanguageInfo());

                // The WOW6432Node key wins; without the value it gives the default language.
                Registry.LocalMachine.CreateSubKey(WOW_UNINSTALL_KEY).Close();
                Assert.Equal(Utils.sDefaultLanguage, Utils.GetSetLanguageInfo());
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(UNINSTALL_KEY, false);
                Registry.LocalMachine.DeleteSubKeyTree(WOW_UNINSTALL_KEY, false);
                Utils.sCurrentLanguage = Utils.sDefaultLanguage;
            }
        }

        [Fact]
        public void FileAssociation_ReadsAndSetsTheExtensionsProgram()
        {
            try
            {
                SetDefault(".dvx", "dvx.file");
                SetDefault("dvx.file", "DorneVex test file");
                SetDefault(@"dvx.file\shell\open\command", @"""/opt/dvx\Viewer\viewer.exe"" ""%1""");
                SetDefault(@"dvx.other\shell\open\command", @"/opt/dvx\Other\other.exe /open ""%1""");

                string sApp = "", sType = "", sFriendlyApp = "";
                Assert.True(FileAssociation.ListAssociationInfo(".dvx", ref sApp, ref sType, ref sFriendlyApp));
                Assert.Equal(@"/opt/dvx\Viewer\viewer.exe", sApp);
                Assert.Equal("DorneVex test file", sType);
                Assert.Equal("viewer.exe", sFriendlyApp);

                // Only a registered ProgId can be pointed at.
                Assert.False(FileAssociation.SetAssociation("dvx.missing", ".dvx", ""));
                Assert.True(FileAssociation.SetAssociation("dvx.other", ".dvx", ""));
                Assert.True(FileAssociation.ListAssociationInfo(".dvx", ref sApp, ref sType, ref sFriendlyApp));
                Assert.Equal(@"/opt/dvx\Other\other.exe", sApp);
                Assert.Equal("dvx.other", sType);

                Assert.True(FileAssociation.SetAssociationInfo(@"/opt/dvx\Tool\Tool.exe", ".dvy"));
                Assert.True(FileAssociation.ListAssociationInfo(".dvy", ref sApp, ref sType, ref sFriendlyApp));
                Assert.Equal(@"/opt/dvx\Tool\Tool.exe", sApp);
                Assert.Equal("Tool.exe", sFriendlyApp);

                sApp = "unchanged";
                Assert.False(FileAssociation.ListAssociationInfo(".dvz", ref sApp, ref sType, ref sFriendlyApp));
                Assert.Equal("unchanged", sApp);
            }
            finally
            {
                foreach (string sKey in new[] { ".dvx", ".dvy", "dvx.file", "dvx.other", "Tool.dvy" })
                    Registry.ClassesRoot.DeleteSubKeyTree(sKey, false);
            }
        }

        [Fact]
        public void ProcessorMgr_AcceptsOnlyTheRightSigner()
        {
            SignedInstallers installers = SignedInstallers.Get();

            Assert.True(ProcessorMgr.IsAdobeCertificate(installers.sReader));
            Assert.False(ProcessorMgr.IsTalneTecCertificate(installers.sReader));
            Assert.True(ProcessorMgr.IsTalneTecCertificate(installers.sPlugin));
            Assert.False(ProcessorMgr.IsAdobeCertificate(installers.sPlugin));
            Assert.False(ProcessorMgr.IsAdobeCertificate(installers.sUnsigned));
            Assert.False(ProcessorMgr.IsTalneTecCertificate(Path.Combine(installers.sDir, "missing.exe")));
        }
    }

    /// <summary>
    /// The installer stand-in's signed copies from stubs/installers/sign.sh, made once.
    /// </summary>
    sealed class SignedInstallers
    {
        private static SignedInstallers instance;
        public string sDir, sReader, sPlugin, sUnsigned, sReaderEntry, sPluginEntry;

        public static SignedInstallers Get()
        {
            if (instance == null)
            {
                string sDir = Support.NewTempDir();
                string sUnsigned = Path.Combine(Support.sRepoRoot, "stubs", "out", "installers", "InstallerStandIn.exe");
                string[] arrEntries = Support.Run("bash", string.Format("\"{0}\" \"{1}\" \"{2}\"",
                    Path.Combine(Support.sRepoRoot, "stubs", "installers", "sign.sh"), sDir, sUnsigned)).Trim().Split('\n');
                instance = new SignedInstallers
                {
                    sDir = sDir,
                    sReader = Path.Combine(sDir, "x64", "Reader_kr_install.exe"),
                    sPlugin = Path.Combine(sDir, "talneTecPDFPluginSetup.exe"),
                    sUnsigned = sUnsigned,
                    sReaderEntry = arrEntries[0],
                    sPluginEntry = arrEntries[1],
                };
            }
            return instance;
        }
    }
}
