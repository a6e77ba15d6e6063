/*
 * Routes each native call to the 64-bit or 32-bit binding according to Environment.Is64BitProcess,
 * so one build serves both process types as long as the matching library is loaded. The
 * string-returning wrappers copy the ANSI text into a managed string before handing the pointer
 * back to freeMem on the same binding.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace dorneVexLauncher
{
	public static class EncryptionHelper
	{
		/// <summary>
		/// Always returns 0; the decrypted text, or null when the native side returns a null
		/// pointer, comes back through strPlain.
		/// </summary>
		public static int AESDecryptString(out string strPlain, string strCipher, bool bWithDummy = false, bool bWithTime = false, int nVersion = 2)
		{
			IntPtr pDecMsg = IntPtr.Zero;

			if (Environment.Is64BitProcess)
			{
				pDecMsg = EncryptionDllMgr.getDecryptString(Encoding.UTF8.GetBytes(strCipher), bWithDummy, bWithTime, nVersion);
			}
			else
			{
				pDecMsg = EncryptionDllMgr32.getDecryptString(Encoding.UTF8.GetBytes(strCipher), bWithDummy, bWithTime, nVersion);
			}

			// IntPtr에서 문자열을 읽기 위해 Marshal.PtrToStringAnsi 사용
			strPlain = Marshal.PtrToStringAnsi(pDecMsg);

			// Unmanaged 메모리 해제 (DLL에서 메모리 해제가 필요한 경우)
			if (Environment.Is64BitProcess)
			{
				EncryptionDllMgr.freeMem(pDecMsg);
			}
			else
			{
				EncryptionDllMgr32.freeMem(pDecMsg);
			}

			return 0;

		}

		public static string getHttpHeaderString(bool bRenew)
		{
			IntPtr pDecHeader = IntPtr.Zero;

			byte[] szVersion = Encoding.UTF8.GetBytes(System.Windows.Forms.Application.ProductVersion);

			if (Environment.Is64BitProcess)
			{
				pDecHeader = EncryptionDllMgr.getHttpHeader(szVersion, bRenew);
			}
			else
			{
				pDecHeader = EncryptionDllMgr32.getHttpHeader(szVersion, bRenew);
			}

			// IntPtr에서 문자열을 읽기 위해 Marshal.PtrToStringAnsi 사용
			string strHdr = Marshal.PtrToStringAnsi(pDecHeader);

			// Unmanaged 메모리 해제 (DLL에서 메모리 해제가 필요한 경우)
			if (Environment.Is64BitProcess)
			{
				EncryptionDllMgr.freeMem(pDecHeader);

				return strHdr;
			}
			else
			{

				EncryptionDllMgr32.freeMem(pDecHeader);
				return strHdr;

			}
		}

		public static int checkFileEncHashByDataString(string strFile, string strEncHashString)
		{
			// Passes the native result through unchanged; the INI reader treats 0 as a hash match.
			if (Environment.Is64BitProcess)
			{
				return EncryptionDllMgr.CheckFileEncHashByDataString(strFile, strEncHashString);
			}
			else
			{
				return EncryptionDllMgr32.CheckFileEncHashByDataString(strFile, strEncHashString);
			}

		}

		/// <summary>
		/// A null result here makes SetDecryptionIniFile report failure.
		/// </summary>
		public static string getDecIniFile(string strFile)
		{
			IntPtr pDecIni = IntPtr.Zero;

			if (Environment.Is64BitProcess)
			{
				pDecIni = EncryptionDllMgr.GetDecIniFile(strFile);

				var strIni = Marshal.PtrToStringAnsi(pDecIni);

				EncryptionDllMgr.freeMem(pDecIni);

				return strIni;
			}
			else
			{
				pDecIni = EncryptionDllMgr32.GetDecIniFile(strFile);

				var strIni = Marshal.PtrToStringAnsi(pDecIni);

				EncryptionDllMgr32.freeMem(pDecIni);

				return strIni;


			}

		}
	}
}
