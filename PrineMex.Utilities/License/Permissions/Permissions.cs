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
        bool IsOverAssetLimit(System.Data.IDbConnection connection);
    }

    public interface IScanserverLimit
    {
    }

    public interface IRunRalvorixPermission
    {
        bool IsAllowedToRunRalvorix();
    }
}
