using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using dorneVex.Crypto;

namespace dorneVex.Tests
{
    /// <summary>
    /// The PDF setup against a download server on 127.0.0.1 that serves the installer stand-ins;
    /// the installers put their files below this test's own temp folder.
    /// </summary>
    public class InstallFormTests : IDisposable
    {
        private const string PLUGIN_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\talneTecPDFPlugin";
        private readonly SignedInstallers installers = SignedInstallers.Get();
        private readonly TestServer server = new TestServer();
        private readonly string sDir = Support.NewTempDir();
        private readonly string sOldTempDir = Environment.GetEnvironmentVariable("TMPDIR");

        public InstallFormTests()
        {
            Support.LoadHelpers();
            ResetInstallation();
            Environment.SetEnvironmentVariable("TMPDIR", sDir);
            server.dFiles["x64/Reader_kr_install.exe"] = File.ReadAllBytes(installers.sReader);
            server.dFiles["talneTecPDFPluginSetup.exe"] = File.ReadAllBytes(installers.sPlugin);
            SetSettings(installers.sReaderEntry);
        }

        public void Dispose()
        {
            server.Dispose();
            ResetInstallation();
            Environment.SetEnvironmentVariable("TMPDIR", sOldTempDir);
        }

        private void SetSettings(string sReaderEntry)
        {
            CryptoIniMgr.IniMgr().IniParser(string.Format("[VERSION_INFO]\nPLUGIN_VERSION=1.2.0.0\n[FILE_ENC_HASH]\nFileCount=2\nFile00={0}\nFile01={1}\n",
                sReaderEntry, installers.sPluginEntry));
        }

        private static void ResetInstallation()
        {
            foreach (string sKey in new[] { ".pdf", @"Software\Adobe", "AcroExch.Document.DC", "AcroRd32.pdf" })
                Registry.ClassesRoot.DeleteSubKeyTree(sKey, false);
            Registry.LocalMachine.DeleteSubKeyTree(PLUGIN_KEY, false);
        }

        // Runs the signed installers as an earlier setup would have, and associates .pdf.
        private void InstallDirectly()
        {
            Support.Run("mono", "\"" + installers.sReader + "\"");
            Support.Run("mono", "\"" + installers.sPlugin + "\"");
            Assert.True(FileAssociation.SetAssociation("AcroExch.Document.DC", ".pdf", ""));
        }

        private static void SetPluginVersion(string sVersion)
        {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(PLUGIN_KEY, true))
            {
                key.SetValue("DisplayVersion", sVersion);
            }
        }

        private InstallForm ShowForm(bool bCheckUpdate = false)
        {
            InstallForm form = new InstallForm { sInstallPath = sDir, sDownloadUrl = server.sUrl };
            if (bCheckUpdate)
                form.isExistUpdatedPluginVersion(CryptoIniMgr.GetIniPluginVersion());
            form.Show();
            Support.PumpUntil(() => Support.Find<Button>(form, "IDC_BUTTON_CLOSE").Enabled);
            Application.DoEvents();
            return form;
        }

        private static string Text(Form form, string sName)
        {
            return Support.Find<Control>(form, sName).Text;
        }

        private static void Install(Form form, Func<bool> bDone)
        {
            Support.Find<Button>(form, "IDC_BUTTON_INSTALL").PerformClick();
            Support.PumpUntil(bDone, 120);
        }

        // Waits until all three are in place and the cancel button reads "Close".
        private static void InstallAll(Form form)
        {
            Install(form, () => Text(form, "IDC_BUTTON_CLOSE") == "Close" && Support.Find<Button>(form, "IDC_BUTTON_CLOSE").Enabled);
        }

        [Fact]
        public void Install_SetsUpTheReaderTheAssociationAndThePlugin()
        {
            Support.RunOnUiThread(() =>
            {
                InstallForm form = ShowForm();
                Assert.Equal("Adobe Acrobat Reader: Not installed", Text(form, "IDC_STATIC_ACROBAT_INSTALL"));
                Assert.Equal("talneTec PDF Plugin: Not installed", Text(form, "IDC_STATIC_PLUGIN_INSTALL"));
                Assert.Equal("(.pdf)", Text(form, "IDC_STATIC_FILETYPE"));

                InstallAll(form);
                Assert.Equal("Adobe Acrobat Reader: Installation completed", Text(form, "IDC_STATIC_ACROBAT_INSTALL"));
                Assert.Equal("talneTec PDF Plugin: Installation completed", Text(form, "IDC_STATIC_PLUGIN_INSTALL"));
                Support.PumpUntil(() => Text(form, "IDC_STATIC_DEFAULTAPP") == "AcroRd32.exe");
                Assert.Equal("Adobe Acrobat Document DC(.pdf)", Text(form, "IDC_STATIC_FILETYPE"));
                Assert.True(File.Exists(Path.Combine(sDir, "Program Files", "Adobe", "Acrobat Reader DC", "Reader", "plug_ins", "talneTecDocSign.api")));
                // The installers are deleted once they have run.
                Assert.Empty(Directory.GetFiles(sDir, "*.exe"));

                // Refresh finds all three in place.
                Support.Find<Button>(form, "IDC_BUTTON_REFRESH").PerformClick();
                Assert.False(Support.Find<Button>(form, "IDC_BUTTON_INSTALL").Enabled);
                Assert.True(form.isInstallPlugin());
                Support.Find<Button>(form, "IDC_BUTTON_CLOSE").PerformClick();
                Assert.False(form.bNotUsePdf);
            });
        }

        [Fact]
        public void Install_RefusesAnInstallerWithAWrongHashOrNoSignature()
        {
            Support.RunOnUiThread(() =>
            {
                InstallForm form = ShowForm();
                Action failedInstall = () =>
                {
                    Install(form, () => Text(form, "IDC_STATIC_ACROBAT_INSTALL") == "Adobe Acrobat Reader: Download failed"
                        && Support.Find<Button>(form, "IDC_BUTTON_INSTALL").Enabled);
                    // The code ends InstallStart's wait for the reader; the pause lets that thread see it.
                    Assert.Equal("1001", form.sErrorCode);
                    Assert.False(File.Exists(Path.Combine(sDir, "Reader_kr_install.exe")));
                    Stopwatch watch = Stopwatch.StartNew();
                    Support.PumpUntil(() => watch.ElapsedMilliseconds > 500);
                };

                // The settings hold the hash of another file.
                SetSettings("x64|Reader_kr_install.exe," + installers.sPluginEntry.Split(',')[1]);
                failedInstall();

                // The hash matches, but nobody signed the file.
                server.dFiles["x64/Reader_kr_install.exe"] = File.ReadAllBytes(installers.sUnsigned);
                SetSettings("x64|Reader_kr_install.exe," + Support.EncHash(installers.sUnsigned));
                failedInstall();

                // Neither ran.
                Assert.Null(form.CheckAcrobatInstall());
                Assert.False(Directory.Exists(Path.Combine(sDir, "Program Files")));

                // With the signed installer and its hash, the next attempt installs all three.
                server.dFiles["x64/Reader_kr_install.exe"] = File.ReadAllBytes(installers.sReader);
                SetSettings(installers.sReaderEntry);
                InstallAll(form);
                Assert.Equal("talneTec PDF Plugin: Installation completed", Text(form, "IDC_STATIC_PLUGIN_INSTALL"));
                Support.Find<Button>(form, "IDC_BUTTON_CLOSE").PerformClick();
                Assert.False(form.bNotUsePdf);
            });
        }

        [Fact]
        public void Install_UpdatesAnOlderPlugin()
        {
            InstallDirectly();
            SetPluginVersion("1.1.0.0");
            Support.RunOnUiThread(() =>
            {
                InstallForm form = ShowForm(true);
                Assert.Equal("talneTec PDF Plugin: Update needed", Text(form, "IDC_STATIC_PLUGIN_INSTALL"));
                Assert.True(Support.Find<Button>(form, "IDC_BUTTON_INSTALL").Enabled);

                InstallAll(form);
                Assert.Equal("talneTec PDF Plugin: Installation completed", Text(form, "IDC_STATIC_PLUGIN_INSTALL"));
                Assert.Empty(Directory.GetFiles(sDir, "*.exe"));
                Support.Find<Button>(form, "IDC_BUTTON_CLOSE").PerformClick();
                Assert.False(form.bNotUsePdf);
            });
        }

        // Runs dorneVex.exe's start in this process, closing the setup dialog and choosing OK in
        // the printer dialog; gives the dialogs in the order shown.
        private static List<string> RunStart(out string sOutput)
        {
            List<string> arrShown = new List<string>();
            List<Form> arrSeen = new List<Form>();
            MethodInfo main = typeof(InstallForm).Assembly.GetType("dorneVex.Program").GetMethod("Main", BindingFlags.Static | BindingFlags.NonPublic);
            sOutput = Support.CaptureConsole(() =>
            {
                Task start = Support.RunOnUiThreadAsync(() => main.Invoke(null, null));
                while (!start.Wait(300))
                {
                    Form form;
                    try
                    {
                        form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && !arrSeen.Contains(f));
                    }
                    catch (InvalidOperationException)
                    {
                        continue;
                    }
                    if (form is InstallForm)
                        form.BeginInvoke(new Action(form.Close));
                    else if (form is PrintForm)
                        form.BeginInvoke(new Action(Support.Find<Button>(form, "IDC_BUTTON_OK").PerformClick));
                    else
                        continue;
                    arrSeen.Add(form);
                    arrShown.Add(form.GetType().Name);
                }
            });
            return arrShown;
        }

        [Fact]
        public void Start_ShowsTheSetupOnlyWhenSomethingIsMissingOrOld()
        {
            string sIni = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dorneVex.ini");
            File.WriteAllText(sIni, Support.Encrypt("[VERSION_INFO]\nPLUGIN_VERSION=1.2.0.0\n[LIST_PORTNAME]\nPORTNAME1=socket://\n"));
            try
            {
                string sOutput;
                Assert.Equal(new[] { "InstallForm", "PrintForm" }, RunStart(out sOutput));
                Assert.Contains("office 1", sOutput.Split('\n').Select(s => s.Trim()));

                InstallDirectly();
                Assert.Equal(new[] { "PrintForm" }, RunStart(out sOutput));

                SetPluginVersion("1.1.0.0");
                Assert.Equal(new[] { "InstallForm", "PrintForm" }, RunStart(out sOutput));
            }
            finally
            {
                File.Delete(sIni);
            }
        }
    }
}
