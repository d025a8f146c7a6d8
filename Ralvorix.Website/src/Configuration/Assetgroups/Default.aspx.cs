using System;
using System.Data;
using LS;
using LS.CF;
using LS.Enums;

/// <summary>
/// Code-behind of configuration/Assetgroups/Default.aspx (the configuration menu's "Asset Groups", linked as
/// configuration/AssetGroups/): LS.CF.AssetGroups.Load fills the IP range locations, the static, dynamic and built-in
/// asset groups with their asset counts, and the first scanning server's name. The groups' edits are
/// AssetgroupsJson.aspx's and AssetgroupsActions.aspx's.
/// </summary>
public class configuration_Assetgroups_Default : NoViewStatePage
{
    public DataTable IprangeLocations;
    public DataTable Assetgroups;
    public DataTable AssetStandardGroups;
    public DataTable AssetgroupsDynamic;
    public string Servername;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(Permission.Configuration);
        AssetGroups.Load(ref IprangeLocations, ref Assetgroups, ref AssetStandardGroups, ref AssetgroupsDynamic, ref Servername);
    }
}
