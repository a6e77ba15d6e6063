/*
 * Binds the native helper library's exports and loads that library from a resource embedded in the
 * assembly. LoadMyDll copies the resource into a new random folder under the temp path, keeping
 * the resource name as the file name, and loads it. Because the DllImport attributes use that same
 * name, later calls to the imported functions resolve to the module already loaded, so LoadMyDll
 * must run before them. Pointers returned by the string-producing exports go back through freeMem.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

namespace dorneVexLauncher
{
	public static class EncryptionDllMgr
	{
		private const string strDllName = "dorneVexLauncher.lib.talneBexPrintUtils.dll"; // Ensure this matches your resource name

		[DllImport("kernel32", SetLastError = true, CharSet = CharSet.Unicode)]
		private static extern IntPtr LoadLibrary(string lpFileName);

		[DllImport("kernel32", SetLastError = true)]
		private static extern bool FreeLibrary(IntPtr hModule);

		[DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr getDecryptString([In] byte[] ct, bool bWithDummy, bool bWithTime, int nVersion);

		[DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr getHttpHeader([In] byte[] szVersion, bool bRenew);

		[DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
		public static extern int CheckFileEncHashByDataString(string strFile, string strEncHashString);


		[DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
		public static extern IntPtr GetDecIniFile(string strFile);

		[DllImport(strDllName, CallingConvention = CallingConvention.Cdecl)]
		public static extern void freeMem(IntPtr p);

		private static IntPtr hModule = IntPtr.Zero;

		public static void LoadMyDll()
		{
			// Repeated calls do nothing while a handle is held; a failed load throws and leaves
			// the handle at zero.
			if (hModule == IntPtr.Zero)
			{
				hModule = LoadLibrary(ExtractEmbeddedDll(strDllName));

				if (hModule == IntPtr.Zero)
				{
					throw new Exception("DLL 로드 실패");
				}
			}
		}

		public static void UnloadMyDll()
		{
			if (hModule != IntPtr.Zero)
			{
				// Resetting the handle lets a later LoadMyDll extract and load a fresh copy.
				FreeLibrary(hModule);
				hModule = IntPtr.Zero;
			}
		}

		private static string ExtractEmbeddedDll(string resourceName)
		{
			// Extract the embedded DLL and save it to a temporary location
			using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName))
			{
				if (stream == null)
					throw new DllNotFoundException("DLL resource not found.");

				// Save to a new temporary directory
				string tempDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
				Directory.CreateDirectory(tempDir);
				string tempPath = Path.Combine(tempDir, resourceName);

				// CreateNew refuses to overwrite an existing file, and the random folder gives
				// each extraction its own location.
				using (FileStream fileStream = new FileStream(tempPath, FileMode.CreateNew, FileAccess.Write, FileShare.None))
				{
					stream.CopyTo(fileStream);
				}

				return tempPath;
			}
		}

	}
}
