using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using dorneVexLauncher;

namespace dorneVex.Tests
{
    public class LauncherTests : IDisposable
    {
        private readonly string sAppDir = Support.NewTempDir();
        private readonly string sTempDir = Support.NewTempDir();

        public LauncherTests()
        {
            // The programs as built, with everything beside them.
            foreach (string sFile in Directory.GetFiles(Path.Combine(Support.sRepoRoot, "bin")))
                File.Copy(sFile, Path.Combine(sAppDir, Path.GetFileName(sFile)));
            File.Delete(Path.Combine(sAppDir, "dorneVex.ini"));
        }

        public void Dispose()
        {
            Support.Run("pkill", "-f \"" + sAppDir + "\"", nExpectedExit: -1);
        }

        private void WriteSettings()
        {
            string sProgram = Path.Combine(sAppDir, "dorneVex.exe");
            File.WriteAllText(Path.Combine(sAppDir, "dorneVex.ini"),
                Support.Encrypt("[FILE_ENC_HASH]\nFileCount=1\nFile00=dorneVex.exe," + Support.EncHash(sProgram) + "\n"));
        }

        // Runs the launcher as a user does; a started dorneVex.exe first puts its helper into the
        // temp folder.
        private int RunLauncher()
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(sAppDir, "dorneVexLauncher.exe") + "\"")
            {
                UseShellExecute = false,
            };
            info.EnvironmentVariables["TMPDIR"] = sTempDir;
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        private bool ProgramStarted()
        {
            return Directory.GetFiles(sTempDir, "dorneVex.lib.talneBexPrintUtils.dll", SearchOption.AllDirectories).Any();
        }

        [Fact]
        public void Launcher_StartsACheckedProgram()
        {
            WriteSettings();

            Assert.Equal(Constants.ERR_SUCCESS, RunLauncher());
            for (int i = 0; i < 300 && !ProgramStarted(); i++)
                Thread.Sleep(100);
            Assert.True(ProgramStarted());
        }

        [Fact]
        public void Launcher_RefusesWithTheCodeOfWhatIsWrong()
        {
            Assert.Equal(Constants.ERR_FOUND_NOT_SRC_FILE & 0xff, RunLauncher());

            File.WriteAllText(Path.Combine(sAppDir, "dorneVex.ini"), "[FILE_ENC_HASH]\nFileCount=0\n");
            Assert.Equal(Constants.ERR_DATA_FORMAT & 0xff, RunLauncher());

            WriteSettings();
            File.AppendAllText(Path.Combine(sAppDir, "dorneVex.exe"), "changed");
            Assert.Equal(Constants.ERR_UNKNOWN & 0xff, RunLauncher());

            File.Delete(Path.Combine(sAppDir, "dorneVex.exe"));
            Assert.Equal(Constants.ERR_FOUND_NOT_SRC_FILE & 0xff, RunLauncher());
            Thread.Sleep(1000);
            Assert.False(ProgramStarted());
        }
    }
}
