// Stand-in for the two installers that InstallForm downloads: run as Reader_kr_install.exe it
// leaves what the reader's installer leaves where InstallForm looks, run as
// talneTecPDFPluginSetup.exe what the plugin's installer leaves. Files go under
// "<temp folder>/Program Files", entries into the (Mono) registry.
using System;
using System.IO;
using System.Reflection;
using Microsoft.Win32;

namespace dorneVex.Stubs
{
    static class InstallerStandIn
    {
        private const string READER_EXE_KEY = @"HKEY_CLASSES_ROOT\Software\Adobe\Acrobat\Exe";
        private const string READER_PROG_ID = "AcroExch.Document.DC";
        private const string PLUGIN_UNINSTALL_KEY = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\talneTecPDFPlugin";

        static int Main()
        {
            string sName = Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location);
            if (sName.Equals("Reader_kr_install", StringComparison.OrdinalIgnoreCase))
                return InstallReader();
            if (sName.Equals("talneTecPDFPluginSetup", StringComparison.OrdinalIgnoreCase))
                return InstallPlugin();
            Console.Error.WriteLine("Run as Reader_kr_install.exe or talneTecPDFPluginSetup.exe.");
            return 2;
        }

        // The reader: AcroRd32.exe in "...\Adobe\Acrobat Reader DC\Reader", the path that
        // HKCR\Software\Adobe\Acrobat\Exe names (quoted, with backslashes), and its ProgId.
        static int InstallReader()
        {
            string sRoot = Path.Combine(Path.GetTempPath(), "Program Files");
            string sReaderDir = Path.Combine(sRoot, "Adobe", "Acrobat Reader DC", "Reader");
            Directory.CreateDirectory(Path.Combine(sReaderDir, "plug_ins"));
            File.WriteAllText(Path.Combine(sReaderDir, "AcroRd32.exe"), "Stand-in for the reader's program file.\n");

            string sExePath = sRoot + @"\Adobe\Acrobat Reader DC\Reader\AcroRd32.exe";
            Registry.SetValue(READER_EXE_KEY, "", "\"" + sExePath + "\"");
            Registry.SetValue(@"HKEY_CLASSES_ROOT\" + READER_PROG_ID, "", "Adobe Acrobat Document DC");
            Registry.SetValue(@"HKEY_CLASSES_ROOT\" + READER_PROG_ID + @"\shell\open\command", "", "\"" + sExePath + "\" \"%1\"");
            Console.WriteLine("Installed " + sExePath);
            return 0;
        }

        // The plugin: talneTecDocSign.api in the reader's plug_ins folder, and its uninstall entry
        // with this program's version.
        static int InstallPlugin()
        {
            string sReader = Registry.GetValue(READER_EXE_KEY, "", null) as string;
            if (string.IsNullOrEmpty(sReader))
            {
                Console.Error.WriteLine("The reader is not installed.");
                return 1;
            }
            sReader = sReader.Replace("\"", "");
            string sPlugins = sReader.Substring(0, sReader.LastIndexOf('\\')) + @"\plug_ins";
            Directory.CreateDirectory(sPlugins);
            File.WriteAllText(sPlugins + @"\talneTecDocSign.api", "Stand-in for the plugin.\n");

            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(PLUGIN_UNINSTALL_KEY))
            {
                key.SetValue("DisplayName", "talneTec PDF Plugin");
                key.SetValue("DisplayVersion", Assembly.GetEntryAssembly().GetName().Version.ToString());
            }
            Console.WriteLine("Installed the plugin in " + sPlugins);
            return 0;
        }
    }
}
