/*
 * Loads a native helper library embedded in the assembly and exposes its decrypt, hash-check,
 * URL-check and header calls to managed code. EncryptionDllMgr and EncryptionDllMgr32 bind the
 * same calls to a 64-bit and a 32-bit library name, and EncryptionHelper picks one on each call
 * from Environment.Is64BitProcess. LoadMyDll on the matching class should run before any helper
 * call, so the DllImport name resolves to the extracted copy already loaded. Calls that return
 * text copy the native ANSI string into a managed string, then pass the pointer to the same
 * library's freeMem.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.InteropServices;
using System.Reflection;
using System.IO;
using System.Windows.Forms;

namespace dorneVex.Crypto
{
    /// <summary>
    /// hModule holds the handle of the extracted copy: it is zero until LoadMyDll succeeds, and
    /// zero again after UnloadMyDll.
    /// </summary>
    public static  class EncryptionDllMgr
    {
        private static IntPtr hModule = IntPtr.Zero;
        /// <summary>
        /// This name serves as the manifest resource name, as the extracted file name and as the
        /// DllImport name. That shared name is what lets the imports below match the module that
        /// LoadLibrary loaded.
        /// </summary>
        private const string strDllName = "dorneVex.lib.talneBexPrintUtils.dll";
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibrary(string lpFileName);
        [DllImport("kernel32", SetLastError = true)]
        private static extern bool FreeLibrary(IntPtr hModule);
        [DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool isDownloadUrl(string strUrl);
        [DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr getDecryptString(byte[] ct, bool bWithDummy, bool bWithTime, int nVersion);
        [DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr getHttpHeader(byte[] szVersion, bool bRenew);
        [DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CheckFileEncHashByDataString(string strFile, string strEncHashString);
        [DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetDecIniFile( string strFile);

        [DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void freeMem(IntPtr p);

        /// <summary>
        /// Does nothing once a handle is held, so repeated calls extract only once. Each first load
        /// writes a fresh copy into a new temp folder.
        /// </summary>
        public  static   void LoadMyDll()
        {
            if (hModule == System.IntPtr.Zero)
            {
                hModule = LoadLibrary(ExtractEmbeddedDll(strDllName));
                if (hModule == System.IntPtr.Zero)
                {
                    throw new System.Exception("DLL 로드 실패");
                }

            }
            
        }
        /// <summary>
        /// Resetting hModule lets a later LoadMyDll extract and load the library again.
        /// </summary>
        public static void UnloadMyDll()
        {
            if (hModule != System.IntPtr.Zero)
            {
                FreeLibrary(hModule);
                hModule = System.IntPtr.Zero;
            }
        }

        /// <summary>
        /// Writes the resource to the temp path under a new random folder named with resourceName
        /// and returns that full path. Throws DllNotFoundException when the resource is absent.
        /// </summary>
        private static string ExtractEmbeddedDll(string resourceName)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    throw new DllNotFoundException("DLL resource not found.");

                string dir;
                // Draws random names until one matches neither an existing folder nor an existing
                // file, so the new folder never reuses existing data.
                do
                {
                    dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()); // 영구적 경로 대신 Temp
                } while (Directory.Exists(dir) || File.Exists(dir));
                Directory.CreateDirectory(dir);

                var path = Path.Combine(dir, resourceName);
                // CreateNew fails rather than overwrite an existing file, and FileShare.None
                // blocks other access while the bytes are copied.
                using (FileStream fs = new FileStream(path, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                {
                    stream.CopyTo(fs);
                }

                return path;
            }
        }
    }
    /// <summary>
    /// Mirror of EncryptionDllMgr bound to the 32-bit library name. Its signatures must stay in
    /// step with that class, because EncryptionHelper calls both the same way.
    /// </summary>
    public static class EncryptionDllMgr32
    {
        private static IntPtr hModule = IntPtr.Zero;
        private const string strDllName = "dorneVex.lib.talneBexPrintUtils32.dll";
        [DllImport("kernel32", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern IntPtr LoadLibrary(string lpFileName);
        [DllImport("kernel32", SetLastError = true)]
        private static extern bool FreeLibrary(IntPtr hModule);
        [DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern bool isDownloadUrl(string strUrl);
        [DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr getDecryptString(byte[] ct, bool bWithDummy, bool bWithTime, int nVersion);
        [DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr getHttpHeader(byte[] szVersion , bool bRenew);
        [DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr GetDecIniFile(string strFile);
        [DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern int CheckFileEncHashByDataString(string strFile, string strEncHashString);

        [DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
        public static extern void freeMem(IntPtr p);

        public static void LoadMyDll()
        {
            if (hModule == System.IntPtr.Zero)
            {
                hModule = LoadLibrary(ExtractEmbeddedDll(strDllName));
                if (hModule == System.IntPtr.Zero)
                {
                    throw new System.Exception("DLL 로드 실패");
                }
            }

        }
        public static void UnloadMyDll()
        {
            if (hModule != System.IntPtr.Zero)
            {
                FreeLibrary(hModule);
                hModule = System.IntPtr.Zero;
            }
        }

        private static string ExtractEmbeddedDll(string resourceName)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
            {
                if (stream == null)
                    throw new DllNotFoundException("DLL resource not found.");

                string dir;
                do
                {
                    dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()); // 영구적 경로 대신 Temp
                } while (Directory.Exists(dir) || File.Exists(dir));
                Directory.CreateDirectory(dir);

                var path = Path.Combine(dir, resourceName);
                using (FileStream fs = new FileStream(path, FileMode.CreateNew, FileAccess.Write, FileShare.None))
                {
                    stream.CopyTo(fs);
                }

                return path;
            }
        }
    }

    public static class EncryptionHelper
    {
        
        /// <summary>
        /// Each wrapper branches on Is64BitProcess, so the call reaches the binding whose library
        /// matches the process bitness.
        /// </summary>
        public static bool  IsDownloadUrl( string strUrl )
        {
            if (System.Environment.Is64BitProcess)
            {
                return EncryptionDllMgr.isDownloadUrl(strUrl);
            }
            else
            {

                return EncryptionDllMgr32.isDownloadUrl(strUrl);
            }
        }


        /// <summary>
        /// Returns 0 on every path, so the result is only in strPlain. The cipher text goes over as
        /// UTF-8 bytes, and the flags and version pass through unchanged, with nVersion defaulting
        /// to 2.
        /// </summary>
        public static int    AESDecryptString(out string  strPlain ,string strCipher , bool bWithDummy = false , bool bWithTime = false  , int  nVersion = 2  )
        {
            IntPtr p = IntPtr.Zero;
            if (System.Environment.Is64BitProcess)
            {
                p = EncryptionDllMgr.getDecryptString(Encoding.UTF8.GetBytes(strCipher), bWithDummy, bWithTime, nVersion);
            }
            else
            {
                p = EncryptionDllMgr32.getDecryptString(Encoding.UTF8.GetBytes(strCipher), bWithDummy, bWithTime, nVersion);
            }
            // The managed copy must be taken before the pointer is handed to freeMem. A null
            // pointer gives strPlain null.
            strPlain = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(p);
            if (System.Environment.Is64BitProcess)
            {
                EncryptionDllMgr.freeMem(p);
            }
            else
            {
                EncryptionDllMgr32.freeMem(p);
            }
            return 0;
        }


        /// <summary>
        /// Sends the application's ProductVersion as UTF-8 bytes together with bRenew, and returns
        /// the native text as a managed string.
        /// </summary>
        public static    string     getHttpHeaderString(bool bRenew)
        {
            IntPtr p = IntPtr.Zero;


            byte[] szVersion = Encoding.UTF8.GetBytes(System.Windows.Forms.Application.ProductVersion);
            if (System.Environment.Is64BitProcess)
            {
                p = EncryptionDllMgr.getHttpHeader(szVersion, bRenew);
            }
            else
            {
                p = EncryptionDllMgr32.getHttpHeader(szVersion, bRenew);
            }
            string    strOut =  System.Runtime.InteropServices.Marshal.PtrToStringAnsi(p);
            if (System.Environment.Is64BitProcess)
            {
                EncryptionDllMgr.freeMem(p);
                return strOut;
            }
            else
            {
                EncryptionDllMgr32.freeMem(p);
                return strOut;
            }

        }

        /// <summary>
        /// Returns the native result unchanged, and CheckDownloadFile counts only 0 as a match.
        /// </summary>
        public  static     int  checkFileEncHashByDataString(string strFile , string strEncHashString)
        {

            if (System.Environment.Is64BitProcess)
            {
                return EncryptionDllMgr.CheckFileEncHashByDataString(strFile, strEncHashString);
            }
            else
            {
                return EncryptionDllMgr32.CheckFileEncHashByDataString(strFile, strEncHashString);
            }
        }

        /// <summary>
        /// Returns null when the native call gives a null pointer, which SetDecryptionIniFile
        /// reports as failure.
        /// </summary>
        public static string  getDecIniFile( string strFile)
        {
            IntPtr p = IntPtr.Zero;
            if (System.Environment.Is64BitProcess)
            {
                p = EncryptionDllMgr.GetDecIniFile(strFile);
            }
            else
            {
                p = EncryptionDllMgr32.GetDecIniFile(strFile);
            }
            string strOut = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(p);
            if (System.Environment.Is64BitProcess)
            {
                EncryptionDllMgr.freeMem(p);
                return strOut;
            }
            else
            {
                EncryptionDllMgr32.freeMem(p);
                return strOut;
            }


        }

    }
}
