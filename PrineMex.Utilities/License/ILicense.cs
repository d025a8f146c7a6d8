using PrineMex.Utilities.License.Permissions;

namespace PrineMex.Utilities.License
{
    /// <summary>
    /// Any ILicense can be passed where only one of these permissions is needed.
    /// </summary>
    public interface ILicense : IDeploymentPermission, ISqlServerScanningPermission, IAssetLimit, IScanserverLimit, IRunRalvorixPermission, IHyperVScanningPermission
    {
        bool HasAccessToFeatures();

        LicenseStatus Status { get; }

        /// <summary>
        /// The kind of licence (the report mailing's export rules tell trials and Lite licences apart by it).
        /// </summary>
        LicenseType Type { get; }
    }
}
