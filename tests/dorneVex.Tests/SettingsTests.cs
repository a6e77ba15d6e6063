using System;
using System.Collections;
using System.IO;
using System.Text;
using Xunit;
using AppIni = dorneVex.Crypto.CryptoIniMgr;
using AppHelper = dorneVex.Crypto.EncryptionHelper;
using LauncherIni = dorneVexLauncher.CryptoIniMgr;
using LauncherHelper = dorneVexLauncher.EncryptionHelper;

namespace dorneVex.Tests
{
    public class SettingsTests
    {
        private static string B64(string sText)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(sText));
        }

        [Fact]
        public void Parser_KeepsSectionsKeysAndValuesByItsRules()
        {
            AppIni.IniMgr().IniParser("KEY=before any section\n  ; comment\n\t# comment\n[ A ]\nK=1\nURL=a=b\nK= 2 \n[a]\nK=lower\n[A]\nOther=3\nno equals sign\n");

            Assert.Null(AppIni.IniMgr().Get("A", "KEY"));
            Assert.Equal("2", AppIni.IniMgr().Get("A", "K"));
            Assert.Equal("a=b", AppIni.IniMgr().Get("A", "URL"));
            Assert.Equal("3", AppIni.IniMgr().Get("A", "Other"));
            Assert.Equal("lower", AppIni.IniMgr().Get("a", "K"));
            Assert.Null(AppIni.IniMgr().Get("A", "no equals sign"));

            // A new parse drops what the last one read.
            AppIni.IniMgr().IniParser("[B]\nX=1\n");
            Assert.Null(AppIni.IniMgr().Get("A", "K"));
        }

        [Fact]
        public void VersionReaders_FallBackOnMissingOrShortValues()
        {
            AppIni.IniMgr().IniParser("[VERSION_INFO]\nLAUNCHER_VERSION=1.2\nPLUGIN_VERSION=1.2.3.4\nORIG_PRINTER=x\nIGNORING_PORT=\n");
            Assert.Equal("", AppIni.GetIniCurrentVersion());
            Assert.Equal("1.0.0.0", AppIni.GetIniLauncherVersion());
            Assert.Equal("1.2.3.4", AppIni.GetIniPluginVersion());
            Assert.Equal(1, AppIni.GetIniOrgPrinter());
            Assert.Equal(1, AppIni.GetIniIgnoringPort());

            AppIni.IniMgr().IniParser("[VERSION_INFO]\nCURRENT_VERSION=2.0.0.1\nORIG_PRINTER=0\n");
            Assert.Equal("2.0.0.1", AppIni.GetIniCurrentVersion());
            Assert.Equal("1.0.0.0", AppIni.GetIniPluginVersion());
            Assert.Equal(0, AppIni.GetIniOrgPrinter());
            Assert.Equal(0, AppIni.GetIniIgnoringPort());
        }

        [Fact]
        public void Lists_StopAtTheFirstGapAndDecodeBase64()
        {
            AppIni.IniMgr().IniParser(string.Format(
                "[LIST_PORTNAME]\nPORTNAME1=usb://\nPORTNAME2=socket://\nPORTNAME4=lpd://\n" +
                "[LIST_BROWSER_TITLE]\nTITLE1={0}\nTITLE2=not base64!\n" +
                "[LIST_BROWSER_URL]\nURL1={1}\nURL2=\nURL3={1}\n" +
                "[LIST_CAPTURE_PROGRAM]\nPROGRAM1={2}\n" +
                "[EXCEPT_PRINT]\nEXCEPT_PRINT_CERT_NAME={3}\nEXCEPT_PRINT_USER_NAME_01={4}\nEXCEPT_PRINT_USER_NAME_02=%%%\nEXCEPT_PRINT_USER_NAME_03={5}\n",
                B64("인쇄 미리보기"), B64("https://print.example/"), B64("capture.exe"), B64("Signer Inc."), B64("kim"), B64("lee")));

            ArrayList arrPorts = new ArrayList { "already there" };
            Assert.Equal(3, AppIni.GetIniPortName(ref arrPorts));
            Assert.Equal(new object[] { "already there", "usb://", "socket://" }, arrPorts.ToArray());

            ArrayList arrUrls = new ArrayList();
            Assert.Equal(1, AppIni.GetIniListBrowserUrl(ref arrUrls));
            Assert.Equal("https://print.example/", arrUrls[0]);

            ArrayList arrPrograms = new ArrayList();
            Assert.Equal(1, AppIni.GetIniCapturePrograms(ref arrPrograms));
            Assert.Equal("capture.exe", arrPrograms[0]);

            // A value that is not Base64 throws after the entries before it were added.
            ArrayList arrTitles = new ArrayList();
            Assert.Throws<FormatException>(() => AppIni.GetIniListBrowserTitle(ref arrTitles));
            Assert.Equal(new object[] { "인쇄 미리보기" }, arrTitles.ToArray());

            // Here a bad entry is skipped instead.
            ArrayList arrUsers = new ArrayList();
            Assert.Equal("Signer Inc.", AppIni.GetIniExceptionProgramNames(ref arrUsers));
            Assert.Equal(new object[] { "kim", "lee" }, arrUsers.ToArray());

            AppIni.IniMgr().IniParser("[EXCEPT_PRINT]\nEXCEPT_PRINT_CERT_NAME=a\n");
            Assert.Equal("PIROGOM", AppIni.GetIniExceptionProgramNames(ref arrUsers));
        }

        [Fact]
        public void LauncherCopy_ParsesAndReadsByTheSameRules()
        {
            LauncherIni.IniMgr().IniParser(string.Format(
                "[VERSION_INFO]\nLAUNCHER_VERSION=1.0\nPLUGIN_VERSION=3.1.0.7\nIGNORING_PORT=x\n[ LIST_PORTNAME ]\nPORTNAME1=usb://\nPORTNAME3=lpd://\n" +
                "[LIST_BROWSER_TITLE]\nTITLE1={0}\n[EXCEPT_PRINT]\nEXCEPT_PRINT_USER_NAME_01=%%%\nEXCEPT_PRINT_USER_NAME_02={0}\n", B64("제목")));

            Assert.Equal("1.0.0.0", LauncherIni.GetIniLauncherVersion());
            Assert.Equal("3.1.0.7", LauncherIni.GetIniPluginVersion());
            Assert.Equal(1, LauncherIni.GetIniOrgPrinter());
            Assert.Equal(1, LauncherIni.GetIniIgnoringPort());
            ArrayList arrPorts = new ArrayList();
            Assert.Equal(1, LauncherIni.GetIniPortName(ref arrPorts));
            ArrayList arrTitles = new ArrayList();
            LauncherIni.GetIniListBrowserTitle(ref arrTitles);
            Assert.Equal("제목", arrTitles[0]);
            ArrayList arrUsers = new ArrayList();
            Assert.Equal("PIROGOM", LauncherIni.GetIniExceptionProgramNames(ref arrUsers));
            Assert.Equal(new object[] { "제목" }, arrUsers.ToArray());
        }

        [Fact]
        public void SetDecryptionIniFile_ReadsTheEncryptedFileAndKeepsTheLastOnFailure()
        {
            Support.LoadHelpers();
            string sDir = Support.NewTempDir();
            string sIni = Path.Combine(sDir, "dorneVex.ini");
            File.WriteAllText(sIni, Support.Encrypt("[VERSION_INFO]\nCURRENT_VERSION=4.5.6.7\n[LIST_PORTNAME]\nPORTNAME1=usb://\n"));

            Assert.True(AppIni.SetDecryptionIniFile(sIni));
            Assert.Equal("4.5.6.7", AppIni.GetIniCurrentVersion());

            File.WriteAllText(sIni, "[VERSION_INFO]\nCURRENT_VERSION=plain text\n");
            Assert.False(AppIni.SetDecryptionIniFile(sIni));
            Assert.False(AppIni.SetDecryptionIniFile(Path.Combine(sDir, "missing.ini")));
            Assert.Equal("4.5.6.7", AppIni.GetIniCurrentVersion());
        }

        [Fact]
        public void CheckDownloadFile_AcceptsOnlyAListedFileWithItsHash()
        {
            Support.LoadHelpers();
            string sDir = Support.NewTempDir();
            string sFile = Path.Combine(sDir, "setup.exe");
            File.WriteAllText(sFile, "installer bytes");
            string sSettings = string.Format("[FILE_ENC_HASH]\nFileCount=2\nFile00=other.exe,{0}\nFile01=x64|setup.exe,{0}\n", Support.EncHash(sFile));
            AppIni.IniMgr().IniParser(sSettings);
            LauncherIni.IniMgr().IniParser(sSettings);

            Assert.True(AppIni.CheckDownloadFile(sFile, "x64\\setup.exe"));
            Assert.True(LauncherIni.CheckDownloadFile(sFile, "x64\\setup.exe"));
            Assert.False(AppIni.CheckDownloadFile(sFile, "setup.exe"));
            Assert.False(AppIni.CheckDownloadFile(Path.Combine(sDir, "missing.exe"), "x64\\setup.exe"));

            File.AppendAllText(sFile, "changed");
            Assert.False(AppIni.CheckDownloadFile(sFile, "x64\\setup.exe"));
            Assert.False(LauncherIni.CheckDownloadFile(sFile, "x64\\setup.exe"));

            // No FileCount: nothing is listed.
            AppIni.IniMgr().IniParser("[FILE_ENC_HASH]\nFile00=setup.exe,x\n");
            Assert.False(AppIni.CheckDownloadFile(sFile, "setup.exe"));
        }

        [Fact]
        public void EncryptionHelper_DecryptsTextAndMakesTheAgentHeader()
        {
            Support.LoadHelpers();
            string sPlain;
            AppHelper.AESDecryptString(out sPlain, Support.Encrypt("hello 안녕"));
            Assert.Equal("hello 안녕", sPlain);
            AppHelper.AESDecryptString(out sPlain, Support.Encrypt("filler|payload|1700000000"), true, true);
            Assert.Equal("payload", sPlain);
            LauncherHelper.AESDecryptString(out sPlain, Support.Encrypt("payload|1700000000"), false, true);
            Assert.Equal("payload", sPlain);
            // No text from the helper: null.
            AppHelper.AESDecryptString(out sPlain, Support.Encrypt("hello"), false, false, 1);
            Assert.Null(sPlain);

            // The header carries the program's version and stays the same until renewed.
            string sHeader = AppHelper.getHttpHeaderString(false);
            Assert.Equal(sHeader, AppHelper.getHttpHeaderString(false));
            AppHelper.AESDecryptString(out sPlain, sHeader, false, true);
            Assert.Equal("1.0.0.0", sPlain);
            Assert.NotEqual(sHeader, AppHelper.getHttpHeaderString(true));
            LauncherHelper.AESDecryptString(out sPlain, LauncherHelper.getHttpHeaderString(false), false, true);
            Assert.Equal("1.0.0.0", sPlain);

            Assert.True(AppHelper.IsDownloadUrl("https://downloads.example/a.exe"));
            Assert.True(AppHelper.IsDownloadUrl("HTTP://127.0.0.1/"));
            Assert.False(AppHelper.IsDownloadUrl("ftp://downloads.example/a.exe"));
        }
    }
}
