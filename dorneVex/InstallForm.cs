/*
 * Runs a dialog that checks for a PDF reader and a companion plugin, downloads and runs whichever
 * installer is missing, and makes the reader the .pdf handler. RefreshInstalledStatus reads the
 * registry and the reader's plug_ins folder to set bAcrobatInstalled and bPluginInstalled, and the
 * later steps branch on these two flags. Install runs InstallStart on a worker thread. It posts a
 * private window message so that Download runs on the UI thread, where WebClient events feed the
 * progress display and DownloadCompleted, which checks the file's hash and signature and then
 * starts InstallProcess on another worker. InstallStart polls sErrorCode and the installed flags
 * every 100 ms to move from reader to association to plugin, and ClosingHandler tells the owner
 * when the dialog closes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Threading;
using System.Diagnostics;
using Microsoft.Win32;
using System.Runtime.InteropServices;
using System.Management;
using dorneVex.Crypto;

namespace dorneVex
{
    public partial class InstallForm : Form
    {
        private const int SW_HIDE = 0;
        private const int SW_SHOW = 5;

        [DllImport("user32.dll")]
        static extern bool ShowWindow(IntPtr hWnd, int nCmdShow);
        [DllImport("user32.dll")]
        public static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
        [DllImport("user32.dll")]
        public static extern int SendMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);
        /// <summary>
        /// PostMessage queues the message and returns at once, so DownloadStart can call it from a
        /// worker thread without waiting for the UI thread.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int PostMessage(IntPtr hWnd, uint Msg, int wParam, int lParam);
        [DllImport("user32.dll", SetLastError = true)]
        private static extern uint GetWindowThreadProcessId(IntPtr hWnd, out uint ProcessId);

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Raised exactly once per close. The Close button raises it itself, and FormClosing raises
        /// it for any other way of closing; m_bConfirmClose tells the two paths apart.
        /// </summary>
        public event EventHandler ClosingHandler;
        /// <summary>
        /// False once RefreshInstalledStatus finds no reader. It also selects which row (reader or
        /// plugin) Download, the progress handler and DownloadCompleted update, and it ends
        /// InstallStart's first wait loop when InstallProcess sets it back to true.
        /// </summary>
        bool bAcrobatInstalled = false;
        /// <summary>
        /// Set by RefreshInstalledStatus and isInstalledPluginOnAcrobat. When it is false and the
        /// reader is present, InstallStart downloads the plugin.
        /// </summary>
        bool bPluginInstalled = false;
        /// <summary>
        /// Reset by Download and set by any progress event. DownloadCompleted treats it as the
        /// success flag, so a download that finishes without raising a single progress event counts
        /// as failed.
        /// </summary>
        bool bDownloading = false;
        /// <summary>
        /// Set by isExistUpdatedPluginVersion. While true, the plugin is reported as not installed
        /// even if its files are present. InstallProcess clears it before re-checking the files
        /// after the plugin installer exits.
        /// </summary>
        public bool bPluginUpdate = false;
        /// <summary>
        /// Set by the Close button when the reader, the plugin or the .pdf association is not
        /// ready. InstallForm_Load clears it.
        /// </summary>
        public bool bNotUsePdf = false;
        /// <summary>
        /// Re-entrancy guard so that a Refresh click cannot start a second status check while one
        /// is already running.
        /// </summary>
        private bool bRefreshing = false;

        /// <summary>
        /// Captured in InstallForm_Load so worker threads can post to the window without reading
        /// the Handle property from the wrong thread.
        /// </summary>
        IntPtr thisHandle = IntPtr.Zero;
        /// <summary>
        /// Base of the application-defined Win32 message range. WM_USER + 100 is the private "start
        /// download" message handled in WndProc.
        /// </summary>
        const int WM_USER = 0x400;

        /// <summary>
        /// Every file listed here must exist under the reader's plug_ins folder for the plugin to
        /// count as installed.
        /// </summary>
        string[] saPluginFileList = { "talneTecDocSign.api" };

        /// <summary>
        /// Filled by SearchAcrobatPath with each directory whose path ends at its first "plug_ins"
        /// segment. It is never cleared here, so repeated searches add to it.
        /// </summary>
        private ArrayList arrListAcrobatPath = new ArrayList();
        /// <summary>
        /// Folder where installers are downloaded, renamed and deleted. Download and
        /// DownloadCompleted put it in front of every local file name.
        /// </summary>
        public string sInstallPath = "";
        /// <summary>
        /// Reader executable path read from the registry; it may be wrapped in quotes and is null
        /// when no reader is found. isInstalledPluginOnAcrobat and the else branch of
        /// RefreshInstalledStatus strip the quotes in place.
        /// </summary>
        private string sInstallAcrobatFile = "";

        /// <summary>
        /// Base URL. Download appends the platform folder, the file name and the extension, for
        /// example base + "x64/" + "Reader_kr_install" + ".exe".
        /// </summary>
        public string sDownloadUrl = "https://downloads.vendor.example/setup/";
        public string sAcrobatFileName = "Reader_kr_install.exe";
        public string sPluginFileName = "talneTecPDFPluginSetup.exe";

        string sDownloadFileUrl = ""; // 다운로드 파일명 (Url)
        string sDownloadFileName = ""; // 다운로드 파일명 (로컬에 다운로드되는 파일명)
        string sInstallFileName = ""; // 다운로드 파일명 (설치할 파일명)

        // 설치할 제품명
        string sAcrobatDisplayName = "";
        string sPluginDisplayName = "";

        /// <summary>
        /// Set by InstallStart before each download: "x86/" or "x64/" for the reader and empty for
        /// the plugin. The same prefix is part of the key that DownloadCompleted uses for the hash
        /// check.
        /// </summary>
        string sCurrentPlatform = "";
        string sCurrentFileName = "";
        string sCurrentExtName = "";

        // 설치 파일 크기 (예상값)
        int nAcrobatFileSize = 1203200;
        int nPluginFileSize = 2224128;
        /// <summary>
        /// Shared outcome code. It is written by the checking, downloading and installing methods,
        /// and InstallStart's wait loops poll it from a worker thread.
        /// </summary>
        public string sErrorCode = "";
        private ErrorCode errcode = new ErrorCode();
        private MessageBoxEx msgbox = new MessageBoxEx();

        /// <summary>
        /// The culture is chosen before InitializeComponent because ApplyResources there loads the
        /// localized text and layout for the current UI culture. Any language other than ko-KR
        /// falls back to en-US.
        /// </summary>
        public InstallForm()
        {
            string sUILang = Utils.GetUILanguage();
            if (sUILang == "ko-KR")
            {
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(sUILang);
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(sUILang);
            }
            else
            {
                Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
                Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo("en-US");
            }

            this.InitializeComponent();
        }

        // 플러그인 버전 가져오기
        public string GetInstalledPluginVersion()
        {
            // The 32-bit registry view (WOW6432Node) is tried first and the native key only if it
            // is absent. The result is the DisplayVersion string, or "" when neither key exists.
            string sKeyName = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\talneTecPDFPlugin";
            RegistryKey registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sKeyName, RegistryKeyPermissionCheck.ReadSubTree);
            if (registryKey == null)
            {
                sKeyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\talneTecPDFPlugin";
                registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(sKeyName, RegistryKeyPermissionCheck.ReadSubTree);
            }

            if (registryKey != null)
            {
                using (registryKey)
                {
                    // The cast gives null when the key exists but has no DisplayVersion value.
                    // Callers check for both null and an empty string.
                    return (string)registryKey.GetValue("DisplayVersion");
                }
            }
            else
            {
                return "";
            }
        }

        // 업데이트 필요한 버전인지 확인
        public bool isExistUpdatedPluginVersion(string sLastVersion)
        {
            // Compares dotted version strings field by field and expects both to have at least
            // three numeric fields. A higher major or minor field gives 3, a higher third field
            // gives 1, and a fourth field is compared only when both strings have one. For
            // example, local 1.2.3 against latest 1.2.4 gives 1 (update needed), while local 1.3.0
            // against 1.2.9 gives 0.
            string sTempLocalVersion = GetInstalledPluginVersion();

            if (sTempLocalVersion != null && sTempLocalVersion.Length > 0)
            {
                string[] sa_sLocalVersion = sTempLocalVersion.Split('.');
                string[] sa_sUpdateVersion = sLastVersion.Split('.');

                int nNeedUpdate = 0;

                if (Convert.ToUInt32(sa_sUpdateVersion[0]) > Convert.ToUInt32(sa_sLocalVersion[0]))
                    nNeedUpdate = 3;
                else if (Convert.ToUInt32(sa_sUpdateVersion[0]) < Convert.ToUInt32(sa_sLocalVersion[0]))
                    nNeedUpdate = 0;
                else if (Convert.ToUInt32(sa_sUpdateVersion[1]) > Convert.ToUInt32(sa_sLocalVersion[1]))
                    nNeedUpdate = 3;
                else if (Convert.ToUInt32(sa_sUpdateVersion[1]) < Convert.ToUInt32(sa_sLocalVersion[1]))
                    nNeedUpdate = 0;
                else if (Convert.ToUInt32(sa_sUpdateVersion[2]) > Convert.ToUInt32(sa_sLocalVersion[2]))
                    nNeedUpdate = 1;
                else if (Convert.ToUInt32(sa_sUpdateVersion[2]) < Convert.ToUInt32(sa_sLocalVersion[2]))
                    nNeedUpdate = 0;
                else if (sa_sUpdateVersion.Length > 3 && sa_sLocalVersion.Length > 3 && sa_sUpdateVersion[3] != null && sa_sLocalVersion[3] != null)
                {
                    if (Convert.ToUInt32(sa_sUpdateVersion[3]) > Convert.ToUInt32(sa_sLocalVersion[3]))
                        nNeedUpdate = 1;
                    else if (Convert.ToUInt32(sa_sUpdateVersion[3]) < Convert.ToUInt32(sa_sLocalVersion[3]))
                        nNeedUpdate = 0;
                }

                // Any non-zero level counts as "update needed". The different values 3 and 1 lead
                // to the same result here.
                if (nNeedUpdate != 0)
                {
                    bPluginUpdate = true;
                    return true;
                }
            }

            // Also reached when no plugin version is registered, so a missing plugin never counts
            // as needing an update.
            bPluginUpdate = false;
            return false;
        }

        // 플러그인 (레지스트리 정보) 설치확인
        private bool isInstalledPluginByRegister()
        {
            // True only when the uninstall key has a non-empty DisplayVersion. Files on disk are
            // not checked here.
            string sTemp = GetInstalledPluginVersion();

            if (sTemp != null && sTemp.Length > 0)
                return true;
            else
                return false;
        }

        // 플러그인 (Acrobat 설치 폴더 확인)
        private bool isInstalledPluginOnAcrobat(bool bInstalled, bool bControlShow)
        {
            // bInstalled true means the caller has just run the installer, so the "already
            // installed" display is skipped. bControlShow false suppresses every label change.
            // Either way, bPluginInstalled is updated from the file check.
            bool bInstallPlugin = false;
            string sSearchPath = "";
            
            // Callers first load sInstallAcrobatFile with a non-null reader path. These two lines
            // run outside the try, and the folder taken is everything before the last backslash,
            // for example C:\Apps\Reader\Reader.exe gives C:\Apps\Reader.
            sInstallAcrobatFile = sInstallAcrobatFile.Replace("\"", "");
            sSearchPath = sInstallAcrobatFile.Substring(0, sInstallAcrobatFile.LastIndexOf('\\'));

            try
            {
                // 플러그인 파일 확인
                bInstallPlugin = true;
                for (int i = 0; i < saPluginFileList.Length; i++)
                {
                    // Checks for <reader folder>\plug_ins\<name> for each listed file and stops at
                    // the first one that is missing.
                    if (!File.Exists(string.Format("{0}\\plug_ins\\{1}", sSearchPath, saPluginFileList[i])))
                    {
                        bInstallPlugin = false;
                        break;
                    }
                }

                // A pending update overrides the file check, so the plugin is shown as needing an
                // update and will be downloaded again.
                if (bInstallPlugin == false || bPluginUpdate == true)
                {
                    bInstallPlugin = false;
                    bPluginInstalled = false;

                    if (bControlShow)
                    {
                        if (bPluginUpdate)
                            IDC_STATIC_PLUGIN_INSTALL.Text = string.Format("{0}: ", sPluginDisplayName) + StrResource.InstallFormAppNeedUpdate;
                        else
                            IDC_STATIC_PLUGIN_INSTALL.Text = string.Format("{0}: ", sPluginDisplayName) + StrResource.InstallFormAppNotInstalled;
                        IDC_STATIC_PLUGIN_FILESIZE.Text = GetDownloadSizeFormat(nPluginFileSize, nPluginFileSize);
                    }
                }
                else
                {
                    if (!bInstalled)
                    {
                        if (bControlShow)
                        {
                            // The UI change goes through a helper thread that calls Invoke. That
                            // thread blocks until the UI thread has applied the change, and the
                            // caller does not wait for it.
                            ThreadStart threadStart = delegate ()
                            {
                                Invoke(new Action(() =>
                                {
                                    IDC_PROGRESSBAR_PLUGIN_INSTALL.Value = 100;
                                    IDC_PROGRESSBAR_PLUGIN_INSTALL.Refresh();
                                    IDC_STATIC_PLUGIN_INSTALL.Text = string.Format("{0}: ", sPluginDisplayName) + StrResource.InstallFormAppAlreadyInstalled;
                                    IDC_STATIC_PLUGIN_INSTALL.Update();

                                    IDC_STATIC_PLUGIN_FILENAME.Text = "";
                                    IDC_STATIC_PLUGIN_FILESIZE.Text = StrResource.InstallFormInstalledCompleted;
                                }));
                            };
                            Thread thread = new Thread(threadStart);
                            thread.Start();
                        }
                    }

                    // Set whether or not the labels were changed, so silent callers such as
                    // isInstallPlugin and InstallProcess still get an up-to-date flag.
                    bPluginInstalled = true;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                bInstallPlugin = false;
                // Any exception from the file checks or the label updates is reported as the
                // plugin not being installed.
                sErrorCode = errcode.NOT_INSTALL_PLUGIN;
                bPluginInstalled = false;
            }

            return bInstallPlugin;
        }

        // 폼 초기화
        private void InstallForm_Load(object sender, EventArgs e)
        {
            // The handle is stored for DownloadStart, which posts from worker threads.
            thisHandle = this.Handle;

            sErrorCode = errcode.NO_ERROR;
            m_bConfirmClose = false;

            // Both flags start optimistic. RefreshInstalledStatus lowers whichever component it
            // cannot find.
            bAcrobatInstalled = true;
            bPluginInstalled = true;

            // 설치할 제품명
            sAcrobatDisplayName = "Adobe Acrobat Reader";
            sPluginDisplayName = "talneTec PDF Plugin";

            IDC_PICTURE_DEFAULTAPP.Visible = false;
            IDC_PICTURE_ACROBATAPP.Visible = false;

            string sApp = "";
            string sType = "";
            string sFriendlyApp = "";


            // Reads the current .pdf association: executable (sApp), type description (sType) and
            // display name (sFriendlyApp).
            FileAssociation.ListAssociationInfo(".pdf", ref sApp, ref sType, ref sFriendlyApp);

            IDC_STATIC_FILETYPE.Text = sType + "(.pdf)";
            IDC_STATIC_FILETYPE.Update();

            IDC_STATIC_DEFAULTAPP.Text = sFriendlyApp;
            IDC_STATIC_DEFAULTAPP.Update();

            // The reader counts as the handler when the associated executable path contains either
            // reader executable name, ignoring case. The icon shown depends on this.
            if (!sApp.ToLower().Contains("acrord32.exe") && !sApp.ToLower().Contains("acrobat.exe"))
            {
                IDC_PICTURE_DEFAULTAPP.Visible = true;
                IDC_PICTURE_ACROBATAPP.Visible = false;
            }
            else
            {
                IDC_PICTURE_DEFAULTAPP.Visible = false;
                IDC_PICTURE_ACROBATAPP.Visible = true;
            }

            IDC_PICTURE_DEFAULTAPP.Update();
            IDC_PICTURE_ACROBATAPP.Update();

            // The status check runs before bNotUsePdf is cleared. Neither of them depends on the
            // other.
            RefreshInstalledStatus();
            bNotUsePdf = false;
        }

        bool m_bConfirmClose = false;
        
        private void InstallForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // After the Close button the handler has already been raised, so it is skipped here to
            // avoid a second notification.
            if (!m_bConfirmClose)
            {
                if (ClosingHandler != null)
                    ClosingHandler(this, EventArgs.Empty);
            }
        }

        // 다운로드 및 설치정보 표시형식
        string GetDownloadSizeFormat(int nDownloaded, int nTotal)
        {
            // Bytes to Kb with integer division. Example: 1203200 and 2224128 bytes show as 1,175 Kb
            // and 2,172 Kb.
            return string.Format("{0:0,0} Kb / {1:0,0} Kb", nDownloaded / 1024, nTotal / 1024);
        }

        // 어도비 경로 찾기
        private void SearchAcrobatPath(string sPath)
        {
            // Walks the whole tree under sPath depth first. A directory is recorded only when its
            // path ends exactly at its first "plug_ins": C:\X\plug_ins is added, but
            // C:\X\plug_ins\sub and C:\X\plug_ins_old are not. Every subdirectory is still
            // searched.
            try
            {
                string[] sDirList;
                string sTemp;

                sDirList = System.IO.Directory.GetDirectories(sPath);
                foreach (string sDir in sDirList)
                {
                    int nIndex = sDir.IndexOf("plug_ins");
                    if (nIndex >= 0)
                    {
                        sTemp = sDir.Substring(0, (nIndex + 8));
                        if (sDir.Equals(sTemp))
                            arrListAcrobatPath.Add(sDir);
                    }

                    // Each recursive call has its own try, so an unreadable subtree is logged and
                    // skipped while its siblings are still searched.
                    SearchAcrobatPath(sDir);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }
        }

        // 아크로뱃 설치여부 확인
        public string CheckAcrobatInstall()
        {
            // Registry.GetValue returns null when the key does not exist and the given default ""
            // when the default value is missing. Both cases lead to a null result.
            Object oReaderPath = Microsoft.Win32.Registry.GetValue(@"HKEY_CLASSES_ROOT\Software\Adobe\Acrobat\Exe", string.Empty, string.Empty);

            if (oReaderPath != null)
            {
                string sReaderPath = oReaderPath.ToString();

                if (sReaderPath.Length > 0)
                {
                    // Quotes are removed only to test whether the file exists. The returned path
                    // keeps its original quoting.
                    if (System.IO.File.Exists(sReaderPath.Replace("\"", "")))
                        return sReaderPath;
                }
            }
            return null;
        }

        // 플러그인 설치여부 체크

        public bool isInstallPlugin()
        {
            // Both the registry entry and the plug_ins files must be present. As a side effect it
            // sets sInstallAcrobatFile, and it changes no controls.
            if (isInstalledPluginByRegister())
            {
                sInstallAcrobatFile = CheckAcrobatInstall();
                if (sInstallAcrobatFile == null)
                    return false;

                return isInstalledPluginOnAcrobat(false, false);
            }
            return false;
        }

        // PDF 파일연결이 Acrobat인지 확인
        public bool isDefaultPdfAcrobat()
        {
            string sApp = "";
            string sType = "";
            string sFriendlyApp = "";

            FileAssociation.ListAssociationInfo(".pdf", ref sApp, ref sType, ref sFriendlyApp);

            // Uses the same case-insensitive substring match on the associated executable as
            // InstallForm_Load and the display methods.
            if (sApp.ToLower().Contains("acrord32.exe") || sApp.ToLower().Contains("acrobat.exe"))
                return true;
            else
                return false;
        }

        // PDF 파일 형식연결 확인
        private void CheckDefaultPdfToAcrobatWithDisplay()
        {
            // Only reads the association. The result is reported through sErrorCode (already set,
            // or set error), and InstallStart's association wait loop watches for the error value.
            IDC_GROUP_FILETYPE.Text = StrResource.InstallFormFileConnectionChecking;
            IDC_GROUP_FILETYPE.Update();

            string sApp = "";
            string sType = "";
            string sFriendlyApp = "";


            FileAssociation.ListAssociationInfo(".pdf", ref sApp, ref sType, ref sFriendlyApp);

            IDC_GROUP_FILETYPE.Text = StrResource.InstallFormFileConnectionChecked;
            IDC_GROUP_FILETYPE.Update();

            if (sApp.ToLower().Contains("acrord32.exe") || sApp.ToLower().Contains("acrobat.exe"))
            {
                IDC_STATIC_FILETYPE.Text = sType + "(.pdf)";
                IDC_STATIC_FILETYPE.Update();
                IDC_STATIC_DEFAULTAPP.Text = sFriendlyApp;
                IDC_STATIC_DEFAULTAPP.Update();
                IDC_PICTURE_DEFAULTAPP.Visible = false;
                IDC_PICTURE_DEFAULTAPP.Update();
                IDC_PICTURE_ACROBATAPP.Visible = true;
                IDC_PICTURE_ACROBATAPP.Update();
                sErrorCode = errcode.ALREADY_SET_PDF_DEFAULT;
            }
            else
            {
                IDC_STATIC_FILETYPE.Text = sType + "(.pdf)";
                IDC_STATIC_FILETYPE.Update();
                IDC_STATIC_DEFAULTAPP.Text = sFriendlyApp;
                IDC_STATIC_DEFAULTAPP.Update();
                IDC_PICTURE_DEFAULTAPP.Visible = true;
                IDC_PICTURE_DEFAULTAPP.Update();
                IDC_PICTURE_ACROBATAPP.Visible = false;
                IDC_PICTURE_ACROBATAPP.Update();


                sErrorCode = errcode.SET_PDF_DEFAULT_ERR;

            }
        }

        // PDF 파일 형식연결
        private void SetDefaultPdfToAcrobatWithDisplay()
        {
            // Makes the reader the .pdf handler when it is not already. It first tries a ProgID
            // derived from the reader path, then falls back to associating the executable
            // directly, and reports the outcome through the group box text and sErrorCode.
            IDC_GROUP_FILETYPE.Text = StrResource.InstallFormFileConnectionChecking;
            IDC_GROUP_FILETYPE.Update();

            string sApp = "";
            string sType = "";
            string sFriendlyApp = "";

            FileAssociation.ListAssociationInfo(".pdf", ref sApp, ref sType, ref sFriendlyApp);

            if (!sApp.ToLower().Contains("acrord32.exe") && !sApp.ToLower().Contains("acrobat.exe"))
            {
                bool bRet = false;

                // The ProgID is chosen from the reader path. For other paths the text between the
                // last space and the first dot is used: C:\Apps\Reader 11.0\Reader.exe gives "11"
                // and so AcroExch.Document.11. Without a space or a dot, the plain
                // AcroExch.Document is used.
                if (sInstallAcrobatFile.Contains("Acrobat Reader DC"))
                    bRet = FileAssociation.SetAssociation("AcroExch.Document.DC", ".pdf", sInstallPath);
                else if (sInstallAcrobatFile.Contains("Acrobat DC"))
                    bRet = FileAssociation.SetAssociation("Acrobat.Document.DC", ".pdf", sInstallPath);
                else
                {
                    int nIndex1 = sInstallAcrobatFile.IndexOf(".");
                    int nIndex2 = sInstallAcrobatFile.LastIndexOf(" ");

                    if (nIndex1 >= 0 && nIndex2 >= 0)
                        bRet = FileAssociation.SetAssociation(string.Format("AcroExch.Document.{0}", sInstallAcrobatFile.Substring(nIndex2 + 1, nIndex1 - nIndex2 - 1)), ".pdf", sInstallPath);
                    else
                        bRet = FileAssociation.SetAssociation("AcroExch.Document", ".pdf", sInstallPath);
                }

                // The change may show up with a delay, so the association is polled every 500 ms
                // for at most 6 rounds (about 3 seconds) until the associated executable differs
                // from the one before.
                if (bRet == true)
                {
                    int nCount = 0;

                    string sTemp = sApp;
                    do
                    {
                        System.Threading.Thread.Sleep(500);
                        FileAssociation.ListAssociationInfo(".pdf", ref sApp, ref sType, ref sFriendlyApp);

                        nCount++;
                        if (nCount >= 6) break;
                    } while (sApp.Equals(sTemp));
                }
                else
                {
                    // Used only when the ProgID association failed. Success here also counts as
                    // success for the group box text.
                    if (FileAssociation.SetAssociationInfo(sInstallAcrobatFile, ".pdf") == true)
                        bRet = true;
                }

                if (bRet == true)
                    IDC_GROUP_FILETYPE.Text = StrResource.InstallFormFileConnectionChecked;
                else
                    IDC_GROUP_FILETYPE.Text = StrResource.InstallFormFileConnectionCheckFail;

                IDC_GROUP_FILETYPE.Update();

                if (sApp.ToLower().Contains("acrord32.exe") || sApp.ToLower().Contains("acrobat.exe"))
                {
                    IDC_STATIC_FILETYPE.Text = sType + "(.pdf)";
                    IDC_STATIC_FILETYPE.Update();
                    IDC_STATIC_DEFAULTAPP.Text = sFriendlyApp;
                    IDC_STATIC_DEFAULTAPP.Update();
                    IDC_PICTURE_DEFAULTAPP.Visible = false;
                    IDC_PICTURE_DEFAULTAPP.Update();
                    IDC_PICTURE_ACROBATAPP.Visible = true;
                    IDC_PICTURE_ACROBATAPP.Update();
                }
                else
                {
                    // Setting this error ends InstallStart's association wait loop. When the
                    // association did switch to the reader, the loop ends through
                    // isDefaultPdfAcrobat instead.
                    sErrorCode = errcode.SET_PDF_DEFAULT_ERR;
                }
            }
            else
            {
                IDC_GROUP_FILETYPE.Text = StrResource.InstallFormFileConnectionChecked;
                IDC_GROUP_FILETYPE.Update();

                if (sApp.ToLower().Contains("acrord32.exe") || sApp.ToLower().Contains("acrobat.exe"))
                {
                    IDC_STATIC_FILETYPE.Text = sType + "(.pdf)";
                    IDC_STATIC_FILETYPE.Update();
                    IDC_STATIC_DEFAULTAPP.Text = sFriendlyApp;
                    IDC_STATIC_DEFAULTAPP.Update();
                    IDC_PICTURE_DEFAULTAPP.Visible = false;
                    IDC_PICTURE_DEFAULTAPP.Update();
                    IDC_PICTURE_ACROBATAPP.Visible = true;
                    IDC_PICTURE_ACROBATAPP.Update();
                }
                // The already-set code is used even though nothing was changed.
                sErrorCode = errcode.ALREADY_SET_PDF_DEFAULT;
            }
        }

        // 설치 수행
        private void InstallProcess()
        {
            // The signature is checked again just before launch because InstallProcess can run on
            // a file that was verified earlier. A reader installer that fails the check also sets
            // the error that ends InstallStart's wait loop.
            if (bAcrobatInstalled == false)
            {
                if (!ProcessorMgr.IsAdobeCertificate(sInstallFileName))
                {
                    sErrorCode = errcode.NOT_INSTALL_ACROBAT;
                    return;
                }
            }
            else
            {
                if (!ProcessorMgr.IsTalneTecCertificate(sInstallFileName))
                {
                    return;
                }
            }
            // Runs on a worker thread started by DownloadCompleted, because WaitForExit blocks
            // until the installer ends.
            Process installer = new Process();
            installer.StartInfo.FileName = sInstallFileName;
            installer.Start();

            installer.WaitForExit();
            installer.Close();

            if (bAcrobatInstalled == false)
            {
                // A reader installer that exits without leaving a detectable reader is treated as
                // cancelled. The buttons are enabled again, and the error code releases
                // InstallStart's wait loop.
                sInstallAcrobatFile = CheckAcrobatInstall();
                if (sInstallAcrobatFile == null)
                {
                    ThreadStart threadStart = delegate ()
                    {
                        Invoke(new Action(() =>
                        {
                            IDC_STATIC_ACROBAT_INSTALL.Text = string.Format("{0}: ", sAcrobatDisplayName) + StrResource.InstallFormCanceledInstall;
                            IDC_STATIC_ACROBAT_INSTALL.Update();
                            IDC_BUTTON_INSTALL.Enabled = true;
                            IDC_BUTTON_CLOSE.Enabled = true;
                        }));
                    };
                    Thread thread = new Thread(threadStart);
                    thread.Start();
                    sErrorCode = errcode.NOT_INSTALL_ACROBAT;
                    return;
                }
                else
                {
                    // The installer is deleted only after a successful reader install, so a
                    // cancelled run leaves it in place, and the next attempt can reuse it through
                    // WndProc's File.Exists check.
                    DeleteFile(sInstallFileName);
                }

                ThreadStart completedStart = delegate ()
                {
                    Invoke(new Action(() =>
                    {
                        IDC_STATIC_ACROBAT_INSTALL.Text = string.Format("{0}: ", sAcrobatDisplayName) + StrResource.InstallFormCompletedInstall;
                        IDC_STATIC_ACROBAT_INSTALL.Update();
                    }));
                };
                Thread completedThread = new Thread(completedStart);
                completedThread.Start();

                // Setting this flag ends InstallStart's first wait loop and lets it continue with
                // the association step and the plugin.
                bAcrobatInstalled = true;
            }
            else
            {
                // The update flag is cleared so the following check looks only at the plug_ins
                // files. Without this, a successful update would still be reported as not
                // installed.
                this.bPluginUpdate = false;
                isInstalledPluginOnAcrobat(true, false);

                ThreadStart threadStart = delegate ()
                {
                    Invoke(new Action(() =>
                    {
                        if (bPluginInstalled == false)
                        {
                            IDC_STATIC_PLUGIN_INSTALL.Text = string.Format("{0}: ", sPluginDisplayName) + StrResource.InstallFormCanceledInstall;
                            IDC_STATIC_PLUGIN_INSTALL.Update();
                            IDC_BUTTON_INSTALL.Enabled = true;
                            IDC_BUTTON_CLOSE.Enabled = true;
                            sErrorCode = errcode.NOT_INSTALL_PLUGIN;
                        }
                        else
                        {
                            IDC_STATIC_PLUGIN_INSTALL.Text = string.Format("{0}: ", sPluginDisplayName) + StrResource.InstallFormCompletedInstall;
                            IDC_STATIC_PLUGIN_INSTALL.Update();
                            IDC_PROGRESSBAR_PLUGIN_INSTALL.Value = 100;
                            IDC_PROGRESSBAR_PLUGIN_INSTALL.Refresh();
                            IDC_STATIC_PLUGIN_FILESIZE.Text = GetDownloadSizeFormat(nPluginFileSize, nPluginFileSize);

                            DeleteFile(sInstallFileName);

                            if (bAcrobatInstalled == true && bPluginInstalled == true)
                            {
                                IDC_STATIC_CONTENT.Text = StrResource.InstallFormReadyVerifier;
                                IDC_STATIC_CONTENT2.Text = "";
                                IDC_BUTTON_CLOSE.Text = StrResource.Close;
                            }
                            else
                                IDC_BUTTON_INSTALL.Enabled = true;
                            IDC_BUTTON_CLOSE.Enabled = true;
                        }
                    }));
                };
                Thread thread = new Thread(threadStart);
                thread.Start();
            }
        }

        // 설치상태 확인
        private void RefreshInstalledStatus()
        {
            // Disables both buttons while checking and enables Close again at the end. Install
            // stays enabled only while the reader, the plugin or the .pdf association is still
            // missing.
            if (bRefreshing) return;

            bRefreshing = true;

            IDC_BUTTON_INSTALL.Enabled = false;
            IDC_BUTTON_CLOSE.Enabled = false;

            sInstallAcrobatFile = CheckAcrobatInstall();
            if (sInstallAcrobatFile != null)
            {
                // 아크로뱃 설치 준비완료
                IDC_PROGRESSBAR_ACROBAT_INSTALL.Value = 100;
                IDC_PROGRESSBAR_ACROBAT_INSTALL.Refresh();
                IDC_STATIC_ACROBAT_FILENAME.Text = "";
                IDC_STATIC_ACROBAT_FILESIZE.Text = StrResource.InstallFormInstalledCompleted;

                // The association display is queued to the UI thread through a helper thread.
                // Because this method is already running on the UI thread, the display is updated
                // only after this method returns.
                ThreadStart threadStart = delegate ()
                {
                    Invoke(new Action(() => { 
                        CheckDefaultPdfToAcrobatWithDisplay();
                    }));
                };
                Thread thread = new Thread(threadStart);
                thread.Start();

                /////////////////
                // Plugin 설치확인
                //
                IDC_STATIC_PLUGIN_INSTALL.Text = string.Format("{0}: ", sPluginDisplayName) + StrResource.InstallFormAppInstallChecking;
                IDC_STATIC_PLUGIN_INSTALL.Update();

                if (bPluginUpdate)
                {
                    IDC_STATIC_PLUGIN_INSTALL.Text = string.Format("{0}: ", sPluginDisplayName) + StrResource.InstallFormAppNeedUpdate;
                    IDC_STATIC_PLUGIN_FILESIZE.Text = GetDownloadSizeFormat(0, nPluginFileSize);
                    bPluginInstalled = false;
                }
                else
                { 
                    if (isInstalledPluginByRegister())
                    {
                        isInstalledPluginOnAcrobat(false, true);
                    }
                    else
                    {
                        // Strips the quotes so that later uses of the path, such as the ProgID
                        // choice and SetAssociationInfo, get an unquoted path.
                        sInstallAcrobatFile = sInstallAcrobatFile.Replace("\"", "");
                        IDC_STATIC_PLUGIN_INSTALL.Text = string.Format("{0}: ", sPluginDisplayName) + StrResource.InstallFormAppNotInstalled;
                        IDC_STATIC_PLUGIN_FILESIZE.Text = GetDownloadSizeFormat(0, nPluginFileSize);
                        bPluginInstalled = false;
                    }
                }
            }
            else
            {
                // Without a reader the plugin cannot be checked, so it is marked missing as well,
                // and both rows show the expected download size.
                bAcrobatInstalled = false;
                IDC_STATIC_ACROBAT_INSTALL.Text = string.Format("{0}: ", sAcrobatDisplayName) + StrResource.InstallFormAppNotInstalled;
                IDC_STATIC_ACROBAT_FILESIZE.Text = GetDownloadSizeFormat(0, nAcrobatFileSize);

                bPluginInstalled = false;

                IDC_STATIC_PLUGIN_INSTALL.Text = string.Format("{0}: ", sPluginDisplayName) + StrResource.InstallFormAppNotInstalled;
                IDC_STATIC_PLUGIN_FILESIZE.Text = GetDownloadSizeFormat(0, nPluginFileSize);
            }

            // The association is read again directly here, not taken from the deferred display
            // check.
            if (bAcrobatInstalled == true && bPluginInstalled == true && isDefaultPdfAcrobat() == true)
            {
                IDC_STATIC_CONTENT.Text = StrResource.InstallFormReadyVerifier;
                IDC_STATIC_CONTENT2.Text = "";
                IDC_BUTTON_INSTALL.Enabled = false;
                IDC_BUTTON_CLOSE.Text = StrResource.Close;
            }
            else
            {
                IDC_BUTTON_INSTALL.Enabled = true;
            }

            IDC_BUTTON_CLOSE.Enabled = true;

            bRefreshing = false;
        }

        // 상태 재확인
        private void IDC_BUTTON_REFRESH_Click(object sender, EventArgs e)
        {
            RefreshInstalledStatus();
        }

        private void IDC_CHECK_NOTUSE_PDF_Click(object sender, EventArgs e)
        {

        }

        // 설치 버튼
        private void IDC_BUTTON_INSTALL_Click(object sender, EventArgs e)
        {
            // The Enabled check stops repeated clicks from starting a second install thread. The
            // error code is reset so that the wait loops in InstallStart do not end on a stale
            // value.
            if (IDC_BUTTON_INSTALL.Enabled == false) return;

            IDC_BUTTON_INSTALL.Enabled = false;
            IDC_BUTTON_CLOSE.Enabled = false;
            sErrorCode = errcode.NO_ERROR;

            ThreadStart threadStart = delegate ()
            {
                InstallStart();

                this.Invoke(new Action(() =>
                {
                }));
            };
            Thread thread = new Thread(threadStart);
            thread.Start();
        }

        // 닫기
        private void IDC_BUTTON_CLOSE_Click(object sender, EventArgs e)
        {
            // Sets bNotUsePdf when the reader, the plugin or the .pdf association is still
            // missing.
            if (bAcrobatInstalled != true || bPluginInstalled != true || isDefaultPdfAcrobat() != true)
                bNotUsePdf = true;

            // Must be set before ClosingHandler is raised and Close is called, so that FormClosing
            // does not raise the handler a second time.
            m_bConfirmClose = true;

            if (ClosingHandler != null)
                ClosingHandler(this, EventArgs.Empty);
            this.Close();
        }

        // 설치 시작
        private void InstallStart()
        {
            // Runs on a worker thread and handles the components in order: reader, then .pdf
            // association, then plugin. Each stage that waits does so by polling every 100 ms
            // until InstallProcess, DownloadCompleted or the association code changes the shared
            // flags or sErrorCode.
            if (bAcrobatInstalled == false)
            {
                this.sCurrentExtName = Path.GetExtension(this.sAcrobatFileName);
                this.sCurrentFileName = Path.GetFileNameWithoutExtension(this.sAcrobatFileName);

                // The reader download is taken from a platform subfolder chosen by the process
                // bitness, not the OS bitness: "x86/" for a 32-bit process, "x64/" otherwise.
                if (Environment.Is64BitProcess == false)
                    this.sCurrentPlatform = "x86/";
                else
                    this.sCurrentPlatform = "x64/";

                ThreadStart threadStart = delegate ()
                {
                    DownloadStart();

                    this.Invoke(new Action(() =>
                    {
                        this.IDC_STATIC_ACROBAT_INSTALL.Text = string.Format("{0}: ", sAcrobatDisplayName) + StrResource.InstallFormStartDownloading;
                        this.IDC_STATIC_ACROBAT_INSTALL.Update();
                    }));
                };
                Thread thread = new Thread(threadStart);
                thread.Start();

                // Ends when the reader install succeeds (bAcrobatInstalled) or any reader failure
                // sets NOT_INSTALL_ACROBAT. Neither value is ever set, so the loop keeps waiting.
                do
                {
                    Thread.Sleep(100);
                } while (sErrorCode.Equals(errcode.NOT_INSTALL_ACROBAT) == false && bAcrobatInstalled == false);
            }

            if (bAcrobatInstalled == true)
            {
                ThreadStart threadStart = delegate ()
                {
                    this.Invoke(new Action(() =>
                    {
                        SetDefaultPdfToAcrobatWithDisplay();
                    }));
                };
                Thread thread = new Thread(threadStart);
                thread.Start();

                // Ends when the association points to the reader or
                // SetDefaultPdfToAcrobatWithDisplay reports SET_PDF_DEFAULT_ERR.
                do
                {
                    Thread.Sleep(100);
                } while (sErrorCode.Equals(errcode.SET_PDF_DEFAULT_ERR) == false && isDefaultPdfAcrobat() == false);
            }
            if (bAcrobatInstalled == true && bPluginInstalled == false)
            {
                this.sCurrentExtName = Path.GetExtension(this.sPluginFileName);
                this.sCurrentFileName = Path.GetFileNameWithoutExtension(this.sPluginFileName);
                // The plugin has no platform folder, so its URL is just the base plus the file
                // name.
                this.sCurrentPlatform = "";

                ThreadStart threadStart = delegate ()
                {
                    DownloadStart();

                    this.Invoke(new Action(() =>
                    {
                        this.IDC_STATIC_PLUGIN_INSTALL.Text = string.Format("{0}: ", sPluginDisplayName) + StrResource.InstallFormStartDownloading;
                        this.IDC_STATIC_PLUGIN_INSTALL.Update();
                    }));
                };
                Thread thread = new Thread(threadStart);
                thread.Start();
            }
            else
            {
                // Reached when the reader failed or the plugin was already present. Install stays
                // enabled unless everything is ready.
                this.Invoke(new Action(() =>
                {
                    if (bAcrobatInstalled == true && bPluginInstalled == true && isDefaultPdfAcrobat() == true)
                    {
                        IDC_BUTTON_INSTALL.Enabled = false;
                        IDC_BUTTON_CLOSE.Text = StrResource.Close;
                    }
                    else
                        IDC_BUTTON_INSTALL.Enabled = true;
                    IDC_BUTTON_CLOSE.Enabled = true;
                }));
            }
        }

        // 파일명 변경
        private void RenameFile(string sSrcFileName, string sDestFileName)
        {
            // A missing source does nothing. Only IOException is caught, which includes a
            // destination that already exists, and that case is only logged.
            if (File.Exists(sSrcFileName))
            {
                try
                {
                    File.Move(sSrcFileName, sDestFileName);
                }
                catch (IOException iox)
                {
                    Console.WriteLine(iox.ToString());
                }
            }
        }

        // 파일 삭제
        private void DeleteFile(string sFileName)
        {
            // A missing file does nothing. Only IOException is caught and logged.
            if (File.Exists(sFileName))
            {
                try
                {
                    File.Delete(sFileName);
                }
                catch (IOException iox)
                {
                    Console.WriteLine(iox.ToString());
                }
            }
        }

        // 파일 다운로드 시작
        private void DownloadStart()
        {
            // Download is moved onto the UI thread through the window's message queue, so the
            // WebClient started there raises its progress and completion events on the UI thread,
            // where they can update controls directly.
            PostMessage(thisHandle, WM_USER + 100, 0, 0);
        }

        // Form.WndProc() 재정의
        protected override void WndProc(ref Message m)
        {
            // The base handler runs first, so the form processes every message as usual before the
            // private message is checked.
            base.WndProc(ref m);
            switch (m.Msg)
            {
                case (WM_USER + 100):
                    // sInstallFileName still holds the path from the previous download. On the
                    // first pass it is empty, so File.Exists is false and the download runs. An
                    // installer left from an earlier attempt skips the download and goes straight
                    // to verification.
                    if (!File.Exists(sInstallFileName))
                    {
                        Download();
                    }
                    else
                    {
                        DownloadCompleted(true);
                    }
                    break;
            }
        }

        // 파일 다운로드
        private void Download()
        {
            bDownloading = false;

            if (this.bAcrobatInstalled == false)
            {
                this.IDC_PROGRESSBAR_ACROBAT_INSTALL.Visible = true;
                this.IDC_STATIC_ACROBAT_INSTALL.Text = string.Format("{0}: ", sAcrobatDisplayName) + StrResource.InstallFormDownloading;
                this.IDC_STATIC_ACROBAT_INSTALL.Update();
                this.IDC_STATIC_ACROBAT_FILENAME.Text = StrResource.InstallFormDownloadFileName + this.sCurrentFileName + this.sCurrentExtName;
                this.IDC_STATIC_ACROBAT_FILENAME.Update();
            }
            else
            {
                this.IDC_PROGRESSBAR_PLUGIN_INSTALL.Visible = true;
                this.IDC_STATIC_PLUGIN_INSTALL.Text = string.Format("{0}: ", sPluginDisplayName) + StrResource.InstallFormDownloading;
                this.IDC_STATIC_PLUGIN_INSTALL.Update();
                this.IDC_STATIC_PLUGIN_FILENAME.Text = StrResource.InstallFormDownloadFileName + this.sCurrentFileName + this.sCurrentExtName;
                this.IDC_STATIC_PLUGIN_FILENAME.Update();
            }

            try
            {
                // For the reader with a .exe name, the URL is base + "x64/Reader_kr_install.exe",
                // and both the download path and the install path are
                // <sInstallPath>\Reader_kr_install.exe, so no rename happens later.
                this.sDownloadFileUrl = string.Format("{0}{1}{2}{3}", this.sDownloadUrl, this.sCurrentPlatform, this.sCurrentFileName, this.sCurrentExtName);
                this.sDownloadFileName = string.Format("{0}\\{1}{2}", this.sInstallPath, this.sCurrentFileName, this.sCurrentExtName);
                this.sInstallFileName = string.Format("{0}\\{1}.exe", this.sInstallPath, this.sCurrentFileName);

                NewWebClient client = new NewWebClient();
                client.DownloadProgressChanged += new DownloadProgressChangedEventHandler(WebClientEventProgressChanged);
                client.DownloadFileCompleted += new AsyncCompletedEventHandler(WebClientEventDownloadCompleted);
                // Returns at once. The result arrives through the completion handler, and an
                // exception thrown while starting the download is reported as a failed download.
                client.DownloadFileAsync(new System.Uri(this.sDownloadFileUrl), this.sDownloadFileName);
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.ToString());
                DownloadCompleted(false);
            }
        }

        // 파일 다운로드 변경시
        private void WebClientEventProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            double current = e.BytesReceived;
            double total = e.TotalBytesToReceive;
            // Percentage of the bytes received, truncated to an int. For example, 601600 of
            // 1203200 bytes gives 50.
            double percentage = current / total * 100;

            if (this.bAcrobatInstalled == false)
            {
                this.IDC_PROGRESSBAR_ACROBAT_INSTALL.Value = (int)percentage;
                this.IDC_PROGRESSBAR_ACROBAT_INSTALL.Refresh();
                this.IDC_STATIC_ACROBAT_FILESIZE.Text = GetDownloadSizeFormat((int)current, (int)total);
                this.IDC_STATIC_ACROBAT_FILESIZE.Update();
            }
            else
            {
                this.IDC_PROGRESSBAR_PLUGIN_INSTALL.Value = (int)percentage;
                this.IDC_PROGRESSBAR_PLUGIN_INSTALL.Refresh();
                this.IDC_STATIC_PLUGIN_FILESIZE.Text = GetDownloadSizeFormat((int)current, (int)total);
                this.IDC_STATIC_PLUGIN_FILESIZE.Update();
            }
            bDownloading = true;
        }

        // 파일 다운로드 완료시
        private void WebClientEventDownloadCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Success is judged only by whether at least one progress event arrived.
            DownloadCompleted(bDownloading);
        }

        // 파일 다운로드 완료(파일존재 여부 체크)
        private void DownloadCompleted(bool bComplete)
        {
            // The paths are rebuilt because WndProc can call this method without running Download
            // in the same pass.
            this.sDownloadFileUrl = string.Format("{0}{1}{2}{3}", this.sDownloadUrl, this.sCurrentPlatform, this.sCurrentFileName, this.sCurrentExtName);
            this.sDownloadFileName = string.Format("{0}\\{1}{2}", this.sInstallPath, this.sCurrentFileName, this.sCurrentExtName);
            this.sInstallFileName = string.Format("{0}\\{1}.exe", this.sInstallPath, this.sCurrentFileName);

            if (bComplete == true)
            {
                // 파일명 변경 (.exe로)
                if (!this.sCurrentExtName.ToLower().Contains(".exe"))
                    RenameFile(this.sDownloadFileName, this.sInstallFileName);

                // 파일 존재 체크 성공이면 파일해쉬 체크 수행
                if (File.Exists(this.sInstallFileName))
                {
                    // Hash lookup key: platform folder, file name and extension, with forward
                    // slashes turned into backslashes, so "x64/Reader_kr_install.exe" becomes
                    // "x64\Reader_kr_install.exe".
                    string sUrlPath = sCurrentPlatform + sCurrentFileName + sCurrentExtName;
                    sUrlPath = sUrlPath.Replace("/", "\\");
                    if (CryptoIniMgr.CheckDownloadFile(this.sInstallFileName, sUrlPath) == false)
                    {
                        bComplete = false;
                    }

                    // Reader installers must carry the Adobe signature; plugin installers must
                    // carry the talneTec one.
                    if (bAcrobatInstalled == false)
                    {
                        // A reader installer must pass the reader signature check and a plugin
                        // installer the plugin signature check. A failure in either is treated
                        // like a failed download.
                        if (!ProcessorMgr.IsAdobeCertificate(this.sInstallFileName))
                        {
                            bComplete = false;
                        }
                    }
                    else
                    {
                        if (!ProcessorMgr.IsTalneTecCertificate(this.sInstallFileName))
                        {
                            bComplete = false;
                        }
                    }
                }
                else
                    bComplete = false;
            }

            // 설치 수행 스레드로 별도처리
            if (bComplete == true)
            {
                if (bAcrobatInstalled == false)
                {
                    IDC_STATIC_ACROBAT_INSTALL.Text = string.Format("{0}: ", sAcrobatDisplayName) + StrResource.InstallFormCompletedDownload;
                    IDC_STATIC_ACROBAT_INSTALL.Update();

                    // Sleeps on the UI thread so the "download completed" text is visible for half
                    // a second before "installing" replaces it.
                    Thread.Sleep(500);

                    IDC_STATIC_ACROBAT_INSTALL.Text = string.Format("{0}: ", sAcrobatDisplayName) + StrResource.InstallFormInstalling;
                    IDC_STATIC_ACROBAT_INSTALL.Update();
                }
                else
                {
                    IDC_STATIC_PLUGIN_INSTALL.Text = string.Format("{0}: ", sPluginDisplayName) + StrResource.InstallFormCompletedDownload;
                    IDC_STATIC_PLUGIN_INSTALL.Update();

                    Thread.Sleep(500);

                    IDC_STATIC_PLUGIN_INSTALL.Text = string.Format("{0}: ", sPluginDisplayName) + StrResource.InstallFormInstalling;
                    IDC_STATIC_PLUGIN_INSTALL.Update();
                }

                if (File.Exists(this.sInstallFileName))
                {
                    // InstallProcess runs on a worker thread because it waits for the installer to
                    // exit. Running it here would block the UI thread that is handling these
                    // events.
                    ThreadStart threadStart = delegate ()
                    {
                        InstallProcess();

                        this.Invoke(new Action(() =>
                        {

                        }));
                    };
                    Thread thread = new Thread(threadStart);
                    thread.Start();
                }
                else
                {
                    if (bAcrobatInstalled == false)
                    {
                        IDC_STATIC_ACROBAT_INSTALL.Text = string.Format("1. {0}: ", sAcrobatDisplayName) + StrResource.InstallFormFailNotExistFile;
                        IDC_STATIC_ACROBAT_INSTALL.Update();
                        sErrorCode = errcode.NOT_INSTALL_ACROBAT;
                    }
                    IDC_BUTTON_INSTALL.Enabled = true;
                    IDC_BUTTON_CLOSE.Enabled = true;
                }
            }
            else
            {
                // The file is deleted so a later attempt downloads it again, not reusing a copy
                // that failed verification. Only a reader failure sets the error that ends
                // InstallStart's wait loop.
                DeleteFile(this.sInstallFileName);

                if (bAcrobatInstalled == false)
                {
                    IDC_STATIC_ACROBAT_INSTALL.Text = string.Format("{0}: ", sAcrobatDisplayName) + StrResource.InstallFormDownloadFail;
                    IDC_STATIC_ACROBAT_INSTALL.Update();
                    sErrorCode = errcode.NOT_INSTALL_ACROBAT;
                }
                else
                {
                    IDC_STATIC_PLUGIN_INSTALL.Text = string.Format("{0}: ", sPluginDisplayName) + StrResource.InstallFormDownloadFail;
                    IDC_STATIC_PLUGIN_INSTALL.Update();
                }
                IDC_BUTTON_INSTALL.Enabled = true;
                IDC_BUTTON_CLOSE.Enabled = true;
            }
        }

        /// <summary>
        /// WebClient subclass that sets the Timeout of each request it creates to 10000 ms (10
        /// seconds).
        /// </summary>
        public class NewWebClient : WebClient
        {
            protected override WebRequest GetWebRequest(System.Uri address)
            {
                WebRequest w = base.GetWebRequest(address);
                w.Timeout = 10000;
                return w;
            }
        }

        delegate void SafeCallDelegate(double percentage);
    }
}
