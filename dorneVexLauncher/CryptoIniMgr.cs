/*
 * Keeps the decrypted text of an INI-style settings file in memory and offers typed readers over
 * it. SetDecryptionIniFile has the native helper decrypt a file and passes the text to IniParser,
 * which fills a section-to-key-to-value map in one lazily created shared instance. Every static
 * reader goes through IniReadValue, so until a file is loaded each one sees missing keys and falls
 * back to its default. List readers walk numbered keys from 1 up to the first missing or empty
 * entry, and most of them Base64-decode each entry as UTF-8.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Collections;
using System.Linq;

namespace dorneVexLauncher
{
    class CryptoIniMgr
    {
        private Dictionary<string, Dictionary<string, string>> _data = new Dictionary<string, Dictionary<string, string>>();
        private const String SEC_VERSION_INFO = "VERSION_INFO";
        private const String KEY_CURRENT_VERSION = "CURRENT_VERSION";
        private const String KEY_LAUNCHER_VERSION = "LAUNCHER_VERSION";
        private const String KEY_PLUGIN_VERSION = "PLUGIN_VERSION";
        private const String KEY_ORIG_PRINTER = "ORIG_PRINTER";

        private const String KEY_IGNORING_PORT = "IGNORING_PORT";




        //file list. and file hash
        private const String SEC_FILE_HASH = "FILE_ENC_HASH";
        private const String KEY_FILE_HASH_COUNT = "FileCount";
        private const String KEY_FILE_ENC_HASH = "File";

		public static CryptoIniMgr iniMgr;
		

		/// <summary>
		/// Creates the shared instance on the first call and returns that same one afterward, so
		/// data parsed once is visible to every static reader.
		/// </summary>
		public static CryptoIniMgr IniMgr()
        {
            if (iniMgr == null)
            {
                iniMgr = new CryptoIniMgr();
            }

            return iniMgr;
        }

		/// <summary>
		/// Replaces all earlier data. Lines are trimmed, and blank lines and those starting with
		/// ';' or '#' are skipped. '[name]' opens a section and merges into an existing one of that
		/// name. Other lines split at the first '=', so 'a = b=c' gives key 'a' and value 'b=c'.
		/// Pairs before any header are dropped, and a repeated key keeps its last value.
		/// </summary>
		public void IniParser(string iniContent)
		{
			using (StringReader reader = new StringReader(iniContent))
			{
				string line;
				string currentSection = null;

				_data.Clear();

				while ((line = reader.ReadLine()) != null)
				{
					line = line.Trim();

					// 주석 또는 빈 줄 무시
					if (line.StartsWith(";") || line.StartsWith("#") || string.IsNullOrWhiteSpace(line))
						continue;

					if (line.StartsWith("[") && line.EndsWith("]"))
					{
						currentSection = line.Substring(1, line.Length - 2).Trim();
						if (!_data.ContainsKey(currentSection))
							_data[currentSection] = new Dictionary<string, string>();
					}
					else if (currentSection != null && line.Contains('='))
					{
						int separatorIndex = line.IndexOf('=');
						string key = line.Substring(0, separatorIndex).Trim();
						string value = line.Substring(separatorIndex + 1).Trim();
						_data[currentSection][key] = value;
					}
				}
			}
		}

		/// <summary>
		/// Returns null when the section or the key is absent, and IniReadValue turns that into the
		/// caller's default.
		/// </summary>
		public string Get(string section, string key)
		{
			if (_data.TryGetValue(section, out var sectionData))
			{
				if (sectionData.TryGetValue(key, out var value))
				{
					return value;
				}
			}
			return null;
		}



		/// <summary>
		/// A null result from the native decryption counts as failure and leaves previously parsed
		/// data untouched.
		/// </summary>
		public static bool SetDecryptionIniFile(String strFilePath)
		{
			var strDecIni = EncryptionHelper.getDecIniFile(strFilePath);

			if (strDecIni != null)
			{
                IniMgr().IniParser(strDecIni);
				return true;
			}
			return false;
		}


        /// <summary>
        /// Puts the stored value or the default into sValue and returns its length, so an empty
        /// value and a missing key both give 0, which the list readers use as their stop signal.
        /// </summary>
        public static int IniReadValue(String sSection, String sKey, String sDef, ref String sValue)
        {
			var value = IniMgr().Get(sSection, sKey);

			if (value != null)
			{
				sValue = value;

			}
			else
			{
				sValue = sDef;
			}

			return sValue.Length;
		}



        public static bool CheckDownloadFile(String sFilePathName, String sServerFileName)
        {
            try
            {
                String sEncFileHash = null;

                // Any exception from here down, such as a non-numeric count, lands in the catch
                // and yields false.
                var sFileCount = IniMgr().Get(SEC_FILE_HASH, KEY_FILE_HASH_COUNT).Trim();

                if (sFileCount != null)
                {
                    int nFileCount = Int32.Parse(sFileCount);

                    for (int i = 0; i < nFileCount; i++)
                    {
                        // Entry keys are zero-based and padded to two digits, so i = 0 reads
                        // 'File00' and i = 12 reads 'File12'; each value holds a comma-separated
                        // name and hash.
                        String[] saEntry = IniMgr().Get(SEC_FILE_HASH, string.Format("{0}{1:D02}", KEY_FILE_ENC_HASH, i)).Split(',');

                        if (saEntry.Length >= 2)
                        {
                            // Stored names use '|' as a path separator, so 'lib|x.dll' becomes
                            // 'lib\x.dll' before the exact, case-sensitive comparison.
                            String sFileName = saEntry[0].Replace("|", "\\");
                            if (sServerFileName == sFileName)
                            {
                                sEncFileHash = saEntry[1];

                                break;
                            }
                        }
                    }
                }

                if (sEncFileHash != null)
                {
                    // The native check reports a match with 0; any other code, or no matching
                    // entry, gives false.
                    return (EncryptionHelper.checkFileEncHashByDataString(sFilePathName, sEncFileHash) == 0);
                }
            }
            catch
            { 

            }

            return false;
        }

        public static String GetIniCurrentVersion()
        {
            String sData = "";
            IniReadValue(SEC_VERSION_INFO, KEY_CURRENT_VERSION, "", ref sData);
            return sData;
        }

        public static String GetIniLauncherVersion()
        {
            String sData = "";
            IniReadValue(SEC_VERSION_INFO, KEY_LAUNCHER_VERSION, "", ref sData);

            if (sData == null || sData.Length < 6)
            {
                return "1.0.0.0";
            }

            return sData;
        }

        public static String GetIniPluginVersion()
        {
            String sData = "";
            IniReadValue(SEC_VERSION_INFO, KEY_PLUGIN_VERSION, "", ref sData);

            if (sData == null || sData.Length < 6)
            {
                return "1.0.0.0";
            }

            return sData;
        }

        /// <summary>
        /// Yields 1 both when the key is missing and when the value is not a valid integer.
        /// </summary>
        public static int GetIniOrgPrinter()
        {
            String sData = "";
            IniReadValue(SEC_VERSION_INFO, KEY_ORIG_PRINTER, "1", ref sData);
            try
            {
                return Int32.Parse(sData);
            }
            catch
            { 
                
            }

            return 1;
        }

        /// <summary>
        /// A missing key reads as 0, while a value that fails to parse returns 1.
        /// </summary>
        public static int GetIniIgnoringPort()
        {
            String sData = "0";
            IniReadValue(SEC_VERSION_INFO, KEY_IGNORING_PORT, "0", ref sData);
            try
            {
                return Int32.Parse(sData);
            }
            catch
            {

            }

            return 1;
        }

        // get list port name
        public static int GetIniPortName(ref ArrayList arrListPortName)
        {
            // Reads PORTNAME1, PORTNAME2 and so on (unpadded) from LIST_PORTNAME and appends them
            // to the caller's list, so the returned count includes anything the list already held.
            int iIndex = 1;

            String sKey = "";
            String sValue = "";

            while (true)
            {
                sKey = string.Format("PORTNAME{0:D}", iIndex);

                int nLength = IniReadValue("LIST_PORTNAME", sKey, "", ref sValue);

                if (nLength <= 0)
                {
                    break;
                }

                iIndex++;

                arrListPortName.Add(sValue);
            }

            return arrListPortName.Count;
        }

        // get list browser title
        public static int GetIniListBrowserTitle(ref ArrayList arrListBrowserTitle)
        {
            int iIndex = 1;

            String sKey = "";
            String sValue = "";

            while (true)
            {
                sKey = string.Format("TITLE{0:D}", iIndex);

                int nLength = IniReadValue("LIST_BROWSER_TITLE", sKey, "", ref sValue);

                if (nLength <= 0)
                {
                    break;
                }

                iIndex++;

                // Values are Base64 of UTF-8 text; an invalid entry throws FormatException out of
                // the method, with earlier entries already added.
                byte[] bytes = Convert.FromBase64String(sValue);
                String sData = System.Text.Encoding.UTF8.GetString(bytes);

				arrListBrowserTitle.Add(sData);
            }

            return arrListBrowserTitle.Count;
        }

        // get list browser url
        public static int GetIniListBrowserUrl(ref ArrayList arrListBrowserUrl)
        {
            // Walks URL1, URL2 and so on with the same decoding and stop rule.
            int iIndex = 1;

            String sKey = "";
            String sValue = "";

            while (true)
            {
                sKey = string.Format("URL{0:D}", iIndex);

                int nLength = IniReadValue("LIST_BROWSER_URL", sKey, "", ref sValue);

                if (nLength <= 0)
                {
                    break;
                }

                iIndex++;

                byte[] bytes = Convert.FromBase64String(sValue);
				String sData = System.Text.Encoding.UTF8.GetString(bytes);

				arrListBrowserUrl.Add(sData);
            }

            return arrListBrowserUrl.Count;
        }

		public static String GetIniExceptionProgramNames(ref ArrayList arrExceptionProgramUserNames)
		{
			String sExceptionProgramCertName = "";

			int iIndex = 1;

			String sKey = "";
			String sValue = "";
			String sData = "";

			// A value under two characters selects the built-in default name, and one that fails
			// to decode leaves the name empty.
			IniReadValue("EXCEPT_PRINT", "EXCEPT_PRINT_CERT_NAME", "", ref sValue);

			if (sValue == null || sValue.Length < 2)
			{
				sExceptionProgramCertName = "PIROGOM";
			}
			else
			{
				try
				{
					byte[] bytes = Convert.FromBase64String(sValue);
					sExceptionProgramCertName = System.Text.Encoding.UTF8.GetString(bytes);

				}
				catch { }

			}

			while (true)
			{
				// Two-digit keys, so the first read is EXCEPT_PRINT_USER_NAME_01.
				sKey = string.Format("EXCEPT_PRINT_USER_NAME_{0:D2}", iIndex);

				int nLength = IniReadValue("EXCEPT_PRINT", sKey, "", ref sValue);

				if (nLength <= 0)
				{
					break;
				}

				try
				{
					// The index advances before decoding, so an invalid Base64 entry is skipped
					// instead of being read again forever.
					iIndex++;
					byte[] bytes = Convert.FromBase64String(sValue);
					sData = System.Text.Encoding.UTF8.GetString(bytes);

					arrExceptionProgramUserNames.Add(sData);

				}
				catch { }
			}

			return sExceptionProgramCertName;
		}

		public static int GetIniCapturePrograms(ref ArrayList arrListCapturePrg)
		{
			// Walks PROGRAM1, PROGRAM2 and so on; unlike the exception list, a bad Base64 entry
			// throws out of the method.
			int iIndex = 1;

			String sKey = "";
			String sValue = "";

			while (true)
			{
				sKey = string.Format("PROGRAM{0:D}", iIndex);

				int nLength = IniReadValue("LIST_CAPTURE_PROGRAM", sKey, "", ref sValue);

				if (nLength <= 0)
				{
					break;
				}

				iIndex++;

				byte[] bytes = Convert.FromBase64String(sValue);
				String sData = System.Text.Encoding.UTF8.GetString(bytes);

				arrListCapturePrg.Add(sData);
			}

			return arrListCapturePrg.Count;
		}
	}
}
