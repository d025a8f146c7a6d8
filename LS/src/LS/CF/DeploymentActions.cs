using LS.Controllers;

namespace LS.CF
{
    /// <summary>Code of the deployment pages.</summary>
    public static partial class DeploymentActions
    {
        /// <summary>
        /// Whether the default package share (tsysConfig.DefaultPackageShare, set on the package
        /// shares page) is filled in: deployments take their packages from it.
        /// </summary>
        public static bool IsShareFilledIn()
        {
            return new ConfigController().GetConfig("DefaultPackageShare").Rows[0]["DefaultPackageShare"].ToString().Trim() != "";
        }
    }
}
