using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Credentials;
using Ralvorix.Scanning;
using PrineMex.Domain.Scanning;
using Service.Deployment;

namespace PrineMex.BL.Deployment
{
    /// <summary>
    /// What the package deployers (080) call on DeploymentConfig besides its own members.
    /// </summary>
    public static partial class DeploymentConfig
    {
        /// <summary>
        /// The step types of tsysPackageSteps.StepType the deployers treat apart: a step whose conditions
        /// (tsysPackageStepConditions) go to the deployer with it.
        /// </summary>
        public enum StepType
        {
            Condition = 1
        }

        /// <summary>The older deployer's name of StepType.Condition.</summary>
        public enum TSStepType
        {
            tsUpdateRegistry = StepType.Condition
        }

        /// <summary>tsysPackages.ShutdownOption: 0 leaves the asset running.</summary>
        public enum ShutDown
        {
            FalseOption = 0
        }

        /// <summary>The Windows error number FailErrorMsg turns into the text of a deployment's result.</summary>
        public enum ErrorMessage
        {
            DeploymentError = 0
        }

        public static string FailErrorMsg(ErrorMessage errorMessage) => FailErrorMsg((int)errorMessage);

        /// <summary>The file transfer with the model's members as arguments, in their order.</summary>
        public static string FileTransfer(IScanningAsset thisScanningAsset, string rootPath, string localPackageShareFilePath, string fileName, DeploymentLogging deploymentLogging,
            string target, ICredential customCred, IScanConfig scanConfig, IFolderConnecter folderConnecter)
        {
            return FileTransfer(new FileTransferModel
            {
                ThisScanningAsset = thisScanningAsset,
                RootPath = rootPath,
                LocalPackageShareFilePath = localPackageShareFilePath,
                FileName = fileName,
                DeploymentLogging = deploymentLogging,
                Target = target,
                CustomCred = customCred,
                ScanConfig = scanConfig,
                FolderConnecter = folderConnecter
            });
        }
    }
}
