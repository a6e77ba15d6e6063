using System;
using System.Diagnostics;
using Microsoft.Win32;

namespace dorneVex
{
    /// <summary>
    /// Reads and sets which program opens a file extension, in HKEY_CLASSES_ROOT:
    /// extension -> ProgId -> type name, and the ProgId's shell\open\command -> the executable.
    /// Each call gives false when it can't.
    /// </summary>
    public static class FileAssociation
    {
        private const string OPEN_COMMAND_KEY = @"shell\open\command";

        public static bool ListAssociationInfo(string sExt, ref string sApp, ref string sType, ref string sFriendlyApp)
        {
            try
            {
                string sProgId = GetDefaultValue(sExt);
                if (string.IsNullOrEmpty(sProgId))
                    return false;
                string sCommand = GetDefaultValue(sProgId + "\\" + OPEN_COMMAND_KEY);
                if (string.IsNullOrEmpty(sCommand))
                    return false;

                sType = GetDefaultValue(sProgId) ?? sProgId;
                sApp = GetExecutable(sCommand);
                sFriendlyApp = GetFriendlyName(sApp);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        // Points the extension at a ProgId that is already registered; sPath is not needed for it.
        public static bool SetAssociation(string sProgId, string sExt, string sPath)
        {
            try
            {
                using (RegistryKey progIdKey = Registry.ClassesRoot.OpenSubKey(sProgId))
                {
                    if (progIdKey == null)
                        return false;
                }
                using (RegistryKey extKey = Registry.ClassesRoot.CreateSubKey(sExt))
                {
                    extKey.SetValue("", sProgId);
                }
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }

        // Registers a ProgId of the executable's own ("AcroRd32.pdf") that opens files with it.
        public static bool SetAssociationInfo(string sExePath, string sExt)
        {
            string sExeName = GetFileName(sExePath);
            int nDot = sExeName.LastIndexOf('.');
            string sProgId = (nDot > 0 ? sExeName.Substring(0, nDot) : sExeName) + sExt;
            try
            {
                using (RegistryKey commandKey = Registry.ClassesRoot.CreateSubKey(sProgId + "\\" + OPEN_COMMAND_KEY))
                {
                    commandKey.SetValue("", string.Format("\"{0}\" \"%1\"", sExePath));
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
            return SetAssociation(sProgId, sExt, sExePath);
        }

        private static string GetDefaultValue(string sKeyName)
        {
            using (RegistryKey key = Registry.ClassesRoot.OpenSubKey(sKeyName))
            {
                return key == null ? null : key.GetValue("") as string;
            }
        }

        // "\"C:\a b\x.exe\" \"%1\"" and "C:\a b\x.exe /open %1" both give the executable's path.
        private static string GetExecutable(string sCommand)
        {
            sCommand = sCommand.Trim();
            if (sCommand.StartsWith("\""))
            {
                int nEnd = sCommand.IndexOf('"', 1);
                return nEnd > 0 ? sCommand.Substring(1, nEnd - 1) : sCommand.Substring(1);
            }
            int nExe = sCommand.IndexOf(".exe", StringComparison.OrdinalIgnoreCase);
            if (nExe >= 0)
                return sCommand.Substring(0, nExe + 4);
            int nSpace = sCommand.IndexOf(' ');
            return nSpace > 0 ? sCommand.Substring(0, nSpace) : sCommand;
        }

        // The executable's file description, or its file name when it has none.
        private static string GetFriendlyName(string sApp)
        {
            try
            {
                string sDescription = FileVersionInfo.GetVersionInfo(sApp).FileDescription;
                if (!string.IsNullOrEmpty(sDescription))
                    return sDescription;
            }
            catch (Exception)
            { }
            return GetFileName(sApp);
        }

        private static string GetFileName(string sPath)
        {
            return sPath.Substring(sPath.LastIndexOfAny(new[] { '\\', '/' }) + 1);
        }
    }
}
