namespace dorneVex
{
    /// <summary>
    /// Result codes of the PDF setup; InstallForm keeps the last one in sErrorCode and compares
    /// them as strings.
    /// </summary>
    public class ErrorCode
    {
        public readonly string NO_ERROR = "0000";
        public readonly string NOT_INSTALL_ACROBAT = "1001";
        public readonly string NOT_INSTALL_PLUGIN = "1002";
        public readonly string SET_PDF_DEFAULT_ERR = "2001";
        public readonly string ALREADY_SET_PDF_DEFAULT = "2002";
    }
}
