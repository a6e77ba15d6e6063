using System;
using System.Windows.Forms;
using Microsoft.Win32;
using System.Net;
using System.Globalization;
using System.Security.Cryptography;
using System.Management;

namespace dorneVex
{
    /// <summary>
    /// Holds the UI language helpers; sCurrentLanguage is shared static state that the other
    /// members read or overwrite.
    /// </summary>
    class Utils
    {
        #region 다국어 언어지원 Language functions.
        /// <summary>
        /// 영문판 version 품질관리팀 요청으로, 프로그램 시작시 아래 static variable 의 값만 "en-US" 으로 바꿔주시면 됩니다.
        /// </summary>
        public static string sCurrentLanguage = sDefaultLanguage;

        public const string sLanguageKorean = "ko-KR";
        public const string sLanguageEnglish = "en-US";
        public const string sDefaultLanguage = "ko-KR";

        /// <summary>
        /// Gets the current locale.
        /// 사용량이 많고, 성능관계상 APP 시작시 1회만 체크한다.
        /// </summary>
        public static string SystemLanguageInfo()
        {
            // InstalledUICulture is the language Windows was installed with, not the current
            // user's display language, so later display-language changes do not show here.
            return CultureInfo.InstalledUICulture.Name;
        }

        /// <summary>
        /// 사용자가 설치할때 한국어 또는 영어만 선택할 수 있기 때문에 이 것을 직접 사용함.
        /// </summary>
        public static string GetSetLanguageInfo()
        {
            try
            {
                // registry key is depends on os architecture(https://support.microsoft.com/kr-kr/help/896458/view-registry-settings-in-programs-that-are-running-under-wow64).
                 // 32-bit : HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall
                 // 64-bit : HKEY_LOCAL_MACHINE\SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall
                string keyName = @"SOFTWARE\WOW6432Node\Microsoft\Windows\CurrentVersion\Uninstall\dorneVex";
                // The WOW6432Node path is tried first, then the native path; if neither opens,
                // sCurrentLanguage keeps the value it already had.
                RegistryKey setupKey = Registry.LocalMachine.OpenSubKey(keyName, RegistryKeyPermissionCheck.ReadSubTree);
                if(setupKey == null)
                {
                    keyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\dorneVex";
                    setupKey = Registry.LocalMachine.OpenSubKey(keyName, RegistryKeyPermissionCheck.ReadSubTree);
                    
                }
                if (setupKey != null)
                {
                    // A missing value comes back null and falls back to sDefaultLanguage; a
                    // non-string value throws in the cast, is swallowed, and leaves
                    // sCurrentLanguage unchanged.
                    sCurrentLanguage = (string)setupKey.GetValue("CurrentLanguage");

                    if (sCurrentLanguage == null)
                    {
                        sCurrentLanguage = sDefaultLanguage;
                    }
                    setupKey.Close();
                }
            }
            catch (Exception)
            { }

            return sCurrentLanguage;
        }

        /// <summary>
        /// 설치할때 설정된 정보를 넣어주면 좋겠지만... 
        /// 이것은 task manager 와 연결돼있기때문에 동작 순서가 틀려서 사용못함.
        /// </summary>
        public static string GetUILanguage()
        {
            // The installer's registry choice from GetSetLanguageInfo is not consulted here.
            return SystemLanguageInfo();
        }
        #endregion
    }

    /// <summary>
    /// GetWebRequest runs for every request this client makes, so each one gets the timeout.
    /// </summary>
    class WebClientTimeout : WebClient
    {
        private int mTimeOutMilliSeconds;

        /// <param name="timeOutMilliSeconds">time out value in milli-sec.</param>
        public WebClientTimeout(int timeOutMilliSeconds)
        {
            mTimeOutMilliSeconds = timeOutMilliSeconds;
        }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest wr = base.GetWebRequest(address);
            // WebRequest.Timeout is in milliseconds and applies to synchronous calls only, so
            // async downloads are not bound by it.
            wr.Timeout = mTimeOutMilliSeconds;

            return wr;
        }
    }
}
