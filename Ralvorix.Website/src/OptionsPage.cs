using System;
using System.Collections.Generic;
using System.Data;

/// <summary>
/// The code-behind of configuration/DatabaseOptions/Options.aspx, whose precompiled page is 007's
/// configuration_databaseoptions_options_aspx: what its render reads (DsTableSpace or Size for action=getsizes,
/// litData for action=assetimports) and the server options form it fills and saves (LS.CF.DatabaseOptions). Posted SQL
/// (sqltext) is not run: the database page sends SQL to DatabaseMaintenance.exe, so grdresult stays empty.
/// </summary>
public class Configuration_ScanningMethods_Options : LS.NoViewStatePage
{
    public DataTable DsTableSpace;
    public Dictionary<string, long> Size;
    public string Servername;

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Configuration);
        var litData = (System.Web.UI.WebControls.Literal)FindControl("litData");
        switch (Request["action"])
        {
            case "getsizes":
                if ((bool)Application["IsSqlServer"])
                    DsTableSpace = LS.CF.DatabaseOptions.TableSpace();
                else
                    Size = LS.CF.DatabaseOptions.TableRows();
                return;
            case "assetimports":
                litData.Text = LS.CF.DatabaseOptions.AssetImport(Request["type"]);
                return;
            case "shrinkLog":
                LS.CF.DatabaseOptions.SaveShrinkLog(string.Equals(Request["shrink"], "true", StringComparison.OrdinalIgnoreCase));
                return;
        }
        if (Request["sqltext"] == null)
            LS.CF.DatabaseOptions.LoadServerOptions(ref Servername);
    }
}
