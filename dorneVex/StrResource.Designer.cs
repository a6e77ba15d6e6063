namespace dorneVex
{
    /// <summary>
    /// Typed access to the texts in StrResource.resx.
    /// </summary>
    internal class StrResource
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("dorneVex.StrResource", typeof(StrResource).Assembly);
                return resourceMan;
            }
        }

        internal static string Close
        {
            get { return ResourceManager.GetString("Close"); }
        }

        internal static string InstallFormAppAlreadyInstalled
        {
            get { return ResourceManager.GetString("InstallFormAppAlreadyInstalled"); }
        }

        internal static string InstallFormAppInstallChecking
        {
            get { return ResourceManager.GetString("InstallFormAppInstallChecking"); }
        }

        internal static string InstallFormAppNeedUpdate
        {
            get { return ResourceManager.GetString("InstallFormAppNeedUpdate"); }
        }

        internal static string InstallFormAppNotInstalled
        {
            get { return ResourceManager.GetString("InstallFormAppNotInstalled"); }
        }

        internal static string InstallFormCanceledInstall
        {
            get { return ResourceManager.GetString("InstallFormCanceledInstall"); }
        }

        internal static string InstallFormCompletedDownload
        {
            get { return ResourceManager.GetString("InstallFormCompletedDownload"); }
        }

        internal static string InstallFormCompletedInstall
        {
            get { return ResourceManager.GetString("InstallFormCompletedInstall"); }
        }

        internal static string InstallFormDownloadFail
        {
            get { return ResourceManager.GetString("InstallFormDownloadFail"); }
        }

        internal static string InstallFormDownloadFileName
        {
            get { return ResourceManager.GetString("InstallFormDownloadFileName"); }
        }

        internal static string InstallFormDownloading
        {
            get { return ResourceManager.GetString("InstallFormDownloading"); }
        }

        internal static string InstallFormFailNotExistFile
        {
            get { return ResourceManager.GetString("InstallFormFailNotExistFile"); }
        }

        internal static string InstallFormFileConnectionCheckFail
        {
            get { return ResourceManager.GetString("InstallFormFileConnectionCheckFail"); }
        }

        internal static string InstallFormFileConnectionChecked
        {
            get { return ResourceManager.GetString("InstallFormFileConnectionChecked"); }
        }

        internal static string InstallFormFileConnectionChecking
        {
            get { return ResourceManager.GetString("InstallFormFileConnectionChecking"); }
        }

        internal static string InstallFormInstalledCompleted
        {
            get { return ResourceManager.GetString("InstallFormInstalledCompleted"); }
        }

        internal static string InstallFormInstalling
        {
            get { return ResourceManager.GetString("InstallFormInstalling"); }
        }

        internal static string InstallFormReadyVerifier
        {
            get { return ResourceManager.GetString("InstallFormReadyVerifier"); }
        }

        internal static string InstallFormStartDownloading
        {
            get { return ResourceManager.GetString("InstallFormStartDownloading"); }
        }

        internal static string PrintCheckOfflinePrinter
        {
            get { return ResourceManager.GetString("PrintCheckOfflinePrinter"); }
        }

        internal static string PrintNotSupported
        {
            get { return ResourceManager.GetString("PrintNotSupported"); }
        }

        internal static string PrintNotSupportedPrinter
        {
            get { return ResourceManager.GetString("PrintNotSupportedPrinter"); }
        }

        internal static string PrintOffline
        {
            get { return ResourceManager.GetString("PrintOffline"); }
        }

        internal static string PrintReady
        {
            get { return ResourceManager.GetString("PrintReady"); }
        }

        internal static string PrintSetDefPrinter
        {
            get { return ResourceManager.GetString("PrintSetDefPrinter"); }
        }
    }
}
