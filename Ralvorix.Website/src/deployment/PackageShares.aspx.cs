using System;
using System.Data;
using System.Linq;
using LS;
using LS.Controllers;

/// <summary>
/// Code-behind of the deployment security options (PackageShares.aspx): the deployment run mode and
/// default package share from tsysConfig and the IP range locations with their shares.
/// </summary>
public class deployment_PackageShares : NoViewStatePage
{
    public DataRow Settings;
    public DataRow PackageShare;
    public DataTable IprangeLocations;
    /// <summary>Whether a location's stored share password is encoded with another key than the current one.</summary>
    public bool hasherror;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.DeploymentRead);

        ConfigController config = new ConfigController();
        Settings = config.GetConfig("DeploymentRunMode").Rows[0];
        PackageShare = config.GetConfig("DefaultPackageShare", "DefaultShareUsername", "DefaultSharePassword", "DefaultShareKeyHash").Rows[0];
        LS.CF.AssetGroups.Load(ref IprangeLocations);

        string currentHash = ((CredentialEncryption)Application["CredentialEncryption"]).credentialEncryptionHash.ToString();
        hasherror = IprangeLocations.Rows.Cast<DataRow>().Any(row => row["SharePassword"].ToString() != "" && row["ShareKeyHash"].ToString() != currentHash);
    }
}
