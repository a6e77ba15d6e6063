/*
 * Holds decrypted settings text as sections of key/value pairs in one shared instance, and answers
 * typed lookups over that data. SetDecryptionIniFile has to run first: it asks EncryptionHelper to
 * decrypt a file and feeds the text to IniParser. Every later getter then reads that same parsed
 * data, through IniReadValue or Get. The list getters walk numbered keys until one is absent or
 * empty, and decode each value as Base64 UTF-8 text where the list stores encoded values.
 * CheckDownloadFile looks up a file's expected hash in the FILE_ENC_HASH section and hands the
 * comparison to the native helper.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace dorneVex.Crypto
{
    /// <summary>
    /// Parsed data lives in the instance, and every static member reaches it through the shared
    /// instance that IniMgr returns.
    /// </summary>
    class CryptoIniMgr
    {
        private const string SEC_VERSION_INFO = "VERSION_INFO";
        private const string KEY_CURRENT_VERSION = "CURRENT_VERSION";
        private const string KEY_LAUNCHER_VERSION = "LAUNCHER_VERSION";
        private const string KEY_PLUGIN_VERSION = "PLUGIN_VERSION";
        private const string KEY_ORIG_PRINTER = "ORIG_PRINTER";
        private const string KEY_IGNORING_PORT = "IGNORING_PORT";

        /// <summary>
        /// The count key FileCount says how many entries this section holds; entries are named File
        /// plus a two-digit index.
        /// </summary>
        private const string SEC_FILE_HASH = "FILE_ENC_HASH";
        private const string KEY_FILE_HASH_COUNT = "FileCount";
        private const string KEY_FILE_ENC_HASH = "File";

        /// <summary>
        /// Maps section name to a map of key to value. Both levels use default string comparers, so
        /// names are case-sensitive, and a repeated key keeps the last value read.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> _data = new Dictionary<string, Dictionary<string, string>>();

        public static CryptoIniMgr iniMgr;
        /// <summary>
        /// Creates the shared instance on first call and returns that same instance on every later
        /// call.
        /// </summary>
        public static CryptoIniMgr IniMgr()
        {
          if (iniMgr == null)
            iniMgr = new CryptoIniMgr();
            return iniMgr;
        }

        public void IniParser(string iniContent)
        {
            using (var reader = new StringReader(iniContent))
            {
                string line;
                string currentSection = null;
                // Clearing first makes each parse replace all earlier settings rather than merge
                // with them.
                _data.Clear();
                while ((line = reader.ReadLine()) != null)
                {
                    line = line.Trim();
                    // comment line or whitepaces
                    if (line.StartsWith(";") || line.StartsWith("#") || string.IsNullOrWhiteSpace(line)) continue;

                    // A header such as [VERSION_INFO] opens a section. A header seen again reuses
                    // the existing dictionary, so keys from both blocks end up merged.
                    if (line.StartsWith("[") && line.EndsWith("]"))
                    {
                        currentSection = line.Substring(1, line.Length - 2).Trim();
                        if (!_data.ContainsKey(currentSection))
                        {
                            _data[currentSection] = new Dictionary<string, string>();
                        }
                    }
                    else if (currentSection != null && line.Contains('='))
                    {
                        // Splits at the first '=', so a value may itself contain '='; for example
                        // "A = b=c" gives key "A" and value "b=c". Lines before any header, or
                        // lines without '=', are dropped.
                        int idx = line.IndexOf('=');
                        string key = line.Substring(0, idx).Trim();
                        string value = line.Substring(idx + 1).Trim();
                        _data[currentSection][key] = value;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when either the section or the key is missing; a key present with an empty
        /// value returns an empty string instead.
        /// </summary>
        public string Get(string section, string key)
        {
            if (_data.TryGetValue(section, out var values))
            {
                if (values.TryGetValue(key, out var val))
                    return val;
            }
            return null;
        }

        /// <summary>
        /// Returns false and leaves the earlier parsed data in place when the decrypted text is
        /// null, which is what a null native pointer turns into.
        /// </summary>
        public static bool  SetDecryptionIniFile(string strFilePath )
        {
            string  strDec = Crypto.EncryptionHelper.getDecIniFile(strFilePath );
            if (strDec != null)
            {
                IniMgr().IniParser( strDec );
                return true ;
            }


            return false;
        }

        /// <summary>
        /// Writes the value, or sDef, to sValue and returns its length; an absent key with
        /// an empty default and a key with an empty value both return 0, which the list readers
        /// treat as end of list.
        /// </summary>
        public static int IniReadValue(string sSection, string sKey, string sDef, ref string sValue)
        {
            string sSetting = IniMgr().Get(sSection, sKey);
            if (sSetting != null)
            {
                sValue = sSetting;
            }
            else
            {
                sValue = sDef;
            }
            return sValue.Length;
        }


        /// <summary>
        /// Returns true only when the server name is listed and the native check returns 0. Any
        /// exception, such as a missing FileCount or entry key or a count int.Parse rejects, lands
        /// in the empty catch and gives false.
        /// </summary>
        public static bool    CheckDownloadFile(string sFilePathName, string sServerFileName)
        {
            try
            {
                string encHash = null;
                string szCount = (IniMgr().Get(SEC_FILE_HASH, KEY_FILE_HASH_COUNT)).Trim();
                if (szCount != null)
                {
                    int filecount = int.Parse(szCount);
                    for (int i = 0; i < filecount; i++)
                    {
                        // The D02 format pads the index, so i = 0 reads File00 and i = 12 reads
                        // File12. Each value is split as "name,hash", and an entry with fewer than
                        // two parts is passed over.
                        string[] saEntry = IniMgr().Get(SEC_FILE_HASH, string.Format("{0}{1:D02}", KEY_FILE_ENC_HASH, i)).Split(',');
                        if (saEntry.Length >= 2)
                        {
                            // Stored names use '|' for the path separator, so "bin|a.dll" matches
                            // a server name of "bin\a.dll". The comparison is exact and
                            // case-sensitive.
                            string strFileName = saEntry[0].Replace("|", "\\");
                            
                            if (sServerFileName == strFileName)
                            {
                                encHash = saEntry[1];
                                // The first matching entry wins, and later duplicates are never
                                // read.
                                break;
                            }

                        }
                        
                    }
                }
                if (encHash != null)
                {
                    return (EncryptionHelper.checkFileEncHashByDataString(sFilePathName, encHash) == 0);
                }

            }
            catch
            { }
            return false;

        }


		
		
        /// <summary>
        /// Gives an empty string when the key is absent.
        /// </summary>
        public static string GetIniCurrentVersion()
        {
            string sCurrentVersion = "";
            CryptoIniMgr.IniReadValue(CryptoIniMgr.SEC_VERSION_INFO, CryptoIniMgr.KEY_CURRENT_VERSION, "", ref sCurrentVersion);
            return sCurrentVersion;
        }

        public static string GetIniLauncherVersion()
        {
            string sLauncherVersion = "";
            CryptoIniMgr.IniReadValue(CryptoIniMgr.SEC_VERSION_INFO, CryptoIniMgr.KEY_LAUNCHER_VERSION, "", ref sLauncherVersion);
            if (sLauncherVersion == null || sLauncherVersion.Length < 6)
                return "1.0.0.0";
            return sLauncherVersion;
        }

        /// <summary>
        /// Same absent-key handling and six-character floor as the launcher version.
        /// </summary>
        public static string GetIniPluginVersion()
        {
            string sPluginVersion = "";
            CryptoIniMgr.IniReadValue(CryptoIniMgr.SEC_VERSION_INFO, CryptoIniMgr.KEY_PLUGIN_VERSION, "", ref sPluginVersion);
            if (sPluginVersion == null || sPluginVersion.Length < 6)
                return "1.0.0.0";
            return sPluginVersion;
        }

        /// <summary>
        /// An absent key parses the default "1", and a value int.Parse rejects, such as "abc", also
        /// ends in 1.
        /// </summary>
        public static int GetIniOrgPrinter()
        {
            string sOrgPrinter = "";
            CryptoIniMgr.IniReadValue(CryptoIniMgr.SEC_VERSION_INFO, CryptoIniMgr.KEY_ORIG_PRINTER, "1", ref sOrgPrinter);
            try
            {
                return int.Parse(sOrgPrinter);
            }
            catch
            { }
            return 1;
        }

        public static int GetIniIgnoringPort()
        {
            string sIgnoringPort = "0";
            CryptoIniMgr.IniReadValue(CryptoIniMgr.SEC_VERSION_INFO, CryptoIniMgr.KEY_IGNORING_PORT, "0", ref sIgnoringPort);
            try
            {
                return int.Parse(sIgnoringPort);
            }
            catch
            {
            }
            // An absent key parses the default "0" and returns 0, but a present value that
            // int.Parse rejects returns 1.
            return 1;
        }

        /// <summary>
        /// Appends to the caller's list without clearing it, so the returned count includes any
        /// items already there. Keys run PORTNAME1, PORTNAME2 and so on, and the walk stops at the
        /// first missing or empty key, so PORTNAME1 followed by PORTNAME3 yields one name.
        /// </summary>
        public static int GetIniPortName(ref System.Collections.ArrayList arrListPortName)
        {
            int nEntryIndex = 1;
            string sEntryKey = "";
            string sPortName = "";
            while (true)
            {
                sEntryKey = string.Format("PORTNAME{0:D}", nEntryIndex);
                if (CryptoIniMgr.IniReadValue("LIST_PORTNAME", sEntryKey, "", ref sPortName) <= 0)
                    break;
                nEntryIndex++;
                arrListPortName.Add(sPortName);
            }
            return arrListPortName.Count;
        }

        //BROWSER TITLE LIST
        public static int GetIniListBrowserTitle(ref System.Collections.ArrayList arrListBrowserTitle)
        {
            // Same numbering and stop rule as the port list, over TITLE1, TITLE2 and so on. A
            // value that is not valid Base64 throws FormatException out of this method.
            int nEntryIndex = 1;
            string sEntryKey = "";
            string sTitle = "";
            while (true)
            {
                sEntryKey = string.Format("TITLE{0:D}", nEntryIndex);
                if (CryptoIniMgr.IniReadValue("LIST_BROWSER_TITLE", sEntryKey, "", ref sTitle) <= 0)
                    break;
                nEntryIndex++;

                byte[] arrEncString = System.Convert.FromBase64String(sTitle);
                string decstr =  Encoding.UTF8.GetString(arrEncString);
                arrListBrowserTitle.Add(decstr);
            }
            return arrListBrowserTitle.Count;
        }

        //BROWSER URL LIST
        public static int GetIniListBrowserUrl(ref System.Collections.ArrayList arrListBrowserUrl)
        {
            // Same walk as the title list, over URL keys in LIST_BROWSER_URL.
            int nEntryIndex = 1;
            string sEntryKey = "";
            string sUrl = "";
            while (true)
            {
                sEntryKey = string.Format("URL{0:D}", nEntryIndex);
                if (CryptoIniMgr.IniReadValue("LIST_BROWSER_URL", sEntryKey, "", ref sUrl) <= 0)
                    break;
                nEntryIndex++;
                byte[] arrEncString = System.Convert.FromBase64String(sUrl);
                string decstr = Encoding.UTF8.GetString(arrEncString);
                arrListBrowserUrl.Add(decstr);
            }
            return arrListBrowserUrl.Count;
        }

        /// <summary>
        /// Returns the decoded certificate name and fills the caller's list, which is not cleared
        /// first, with decoded user names.
        /// </summary>
        public static string GetIniExceptionProgramNames(ref System.Collections.ArrayList arrExceptionProgramUserNames)
        {
            string sCertNameBase64EncString = "";
            int nEntryIndex = 1;
            string sEntryKey = "";
            string sValueBase64EncString = "";

            string sExceptCertName = "";

            CryptoIniMgr.IniReadValue("EXCEPT_PRINT", "EXCEPT_PRINT_CERT_NAME", "", ref sCertNameBase64EncString);
            // A value under two characters counts as unset, so the built-in name is used. A value
            // that fails to decode leaves the name empty.
            if (sCertNameBase64EncString == null || sCertNameBase64EncString.Length < 2)
            {
                sExceptCertName = "PIROGOM";
            }
            else
            {
                try
                {
                    byte[] arrEncString = System.Convert.FromBase64String(sCertNameBase64EncString);
                    sExceptCertName = Encoding.UTF8.GetString(arrEncString);
                }
                catch { }
            }

            while (true)
            {
                // D2 pads the index, so 1 reads EXCEPT_PRINT_USER_NAME_01 and 10 reads
                // EXCEPT_PRINT_USER_NAME_10.
                sEntryKey = string.Format("EXCEPT_PRINT_USER_NAME_{0:D2}", nEntryIndex);
                if (CryptoIniMgr.IniReadValue("EXCEPT_PRINT", sEntryKey, "", ref sValueBase64EncString) <= 0)
                    break;
                try
                {
                    // The index advances before decoding. An entry with bad Base64 is therefore
                    // skipped by the catch instead of being read again on every pass, which would
                    // never end.
                    nEntryIndex++;
                    byte[] arrEncString = System.Convert.FromBase64String(sValueBase64EncString);
                    string decstr = Encoding.UTF8.GetString(arrEncString);
                    arrExceptionProgramUserNames.Add(decstr);
                }
                catch { }
            }

            return sExceptCertName;
        }

        /// <summary>
        /// Same walk over PROGRAM1, PROGRAM2 and so on in LIST_CAPTURE_PROGRAM. Unlike the
        /// exception list, bad Base64 here throws out of the method.
        /// </summary>
        public static int GetIniCapturePrograms(ref System.Collections.ArrayList arrListCapturePrg)
        {
            int nEntryIndex = 1;
            string sEntryKey = "";
            string sPrg = "";
            while (true)
            {
                sEntryKey = string.Format("PROGRAM{0:D}", nEntryIndex);
                if (CryptoIniMgr.IniReadValue("LIST_CAPTURE_PROGRAM", sEntryKey, "", ref sPrg) <= 0)
                    break;
                nEntryIndex++;
                byte[] arrEncString = System.Convert.FromBase64String(sPrg);
                string decstr = Encoding.UTF8.GetString(arrEncString);
                arrListCapturePrg.Add(decstr);
            }//while(true)

            return arrListCapturePrg.Count;
        }
    }
}
