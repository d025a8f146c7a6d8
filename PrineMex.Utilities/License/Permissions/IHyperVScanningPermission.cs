/*
 * Exposes one licence check, whether Hyper-V scanning is allowed; ILicense inherits it with its
 * other permissions.
 */
namespace PrineMex.Utilities.License.Permissions
{
    public interface IHyperVScanningPermission
    {
        bool IsHyperVScanningAllowed();
    }
}
