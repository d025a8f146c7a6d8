namespace TorbeRo.Backup.BackupService.Properties
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;

    [DebuggerNonUserCode]
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    internal class Resource
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Resource()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("TorbeRo.Backup.BackupService.Properties.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static byte[] EldosDriverPublisher
        {
            get { return (byte[])ResourceManager.GetObject("EldosDriverPublisher", resourceCulture); }
        }

        internal static string strCancelled
        {
            get { return ResourceManager.GetString("strCancelled", resourceCulture); }
        }

        internal static string strCreatingVirtualMachine
        {
            get { return ResourceManager.GetString("strCreatingVirtualMachine", resourceCulture); }
        }

        internal static string strDiskNotFound
        {
            get { return ResourceManager.GetString("strDiskNotFound", resourceCulture); }
        }

        internal static string strFailed
        {
            get { return ResourceManager.GetString("strFailed", resourceCulture); }
        }

        internal static string strFailedRestorePointNotDefined
        {
            get { return ResourceManager.GetString("strFailedRestorePointNotDefined", resourceCulture); }
        }

        internal static string strFailedSourceWritingLogIsEmpty
        {
            get { return ResourceManager.GetString("strFailedSourceWritingLogIsEmpty", resourceCulture); }
        }

        internal static string strFinishedRestoreVirtualMachine
        {
            get { return ResourceManager.GetString("strFinishedRestoreVirtualMachine", resourceCulture); }
        }

        internal static string strFreezingBackColdStorageFiles
        {
            get { return ResourceManager.GetString("strFreezingBackColdStorageFiles", resourceCulture); }
        }

        internal static string strPreparingConfigFile
        {
            get { return ResourceManager.GetString("strPreparingConfigFile", resourceCulture); }
        }

        internal static string strRestart
        {
            get { return ResourceManager.GetString("strRestart", resourceCulture); }
        }

        internal static string strRestoringVMDisks
        {
            get { return ResourceManager.GetString("strRestoringVMDisks", resourceCulture); }
        }

        internal static string strUploading
        {
            get { return ResourceManager.GetString("strUploading", resourceCulture); }
        }
    }
}
