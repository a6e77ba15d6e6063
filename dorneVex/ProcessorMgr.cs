using System;
using System.Security.Cryptography.X509Certificates;

namespace dorneVex
{
    /// <summary>
    /// Checks who signed an installer before it runs.
    /// </summary>
    public static class ProcessorMgr
    {
        public static bool IsAdobeCertificate(string sFileName)
        {
            return IsSignedBy(sFileName, "Adobe");
        }

        public static bool IsTalneTecCertificate(string sFileName)
        {
            return IsSignedBy(sFileName, "talneTec");
        }

        // True only when the file carries an Authenticode signature whose signer names sSigner;
        // an unsigned or unreadable file gives false.
        private static bool IsSignedBy(string sFileName, string sSigner)
        {
            try
            {
                X509Certificate cert = X509Certificate.CreateFromSignedFile(sFileName);
                return cert.Subject.IndexOf(sSigner, StringComparison.OrdinalIgnoreCase) >= 0;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }
        }
    }
}
