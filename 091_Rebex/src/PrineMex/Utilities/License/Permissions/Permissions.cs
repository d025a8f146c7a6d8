namespace PrineMex.Utilities.License.Permissions
{
    public interface IDeploymentPermission
    {
        bool IsDeploymentAllowed();
    }

    public interface ISqlServerScanningPermission
    {
    }

    public interface IAssetLimit
    {
    }

    public interface IScanserverLimit
    {
    }

    public interface IRunRalvorixPermission
    {
        bool IsAllowedToRunRalvorix();
    }
}
