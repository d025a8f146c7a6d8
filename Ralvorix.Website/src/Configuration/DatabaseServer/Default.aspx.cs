/*
 * Loads database server details for a configuration page after two permission checks and with
 * caching turned off. On SQL Server it fills three tables with version, server name and space
 * usage, and reads the log-shrink setting. On any backend it reads the schema version and asset
 * count. Results are exposed as public fields, and DefaultPassword flags a connection string whose
 * password equals either of two fixed literals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

public partial class Configuration_DatabaseServer_Default : LS.NoViewStatePage
{
    public DataTable Dsname;
    public DataTable Dsspace;
    public DataTable Dssql;

    public Dictionary<string, long> Size;

    public int Schemaversion;
    public int TotalAssets;
    public bool DefaultPassword;
    public bool ShrinkLog;


    

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.ConfigurationMenu);
        LS.User.Current().CheckRoleRedirect(LS.Enums.Permission.Name_DatabaseInformation_Read);

        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;


        // When the application flag is false, the three tables stay null and ShrinkLog stays
        // false.
        if ((bool)Context.Application["IsSqlServer"])
        {
            Dssql = LS.DB.ExecuteDataset("select @@version as theversion");
            Dsname = LS.DB.ExecuteDataset("select SERVERPROPERTY('ServerName') as name");
            Dsspace = LS.DB.ExecuteDataset("execute sp_spaceused");
            // The stored column is inverted, so true here means log files may be shrunk.
            ShrinkLog = !(bool)LS.DB.ExecuteScalar("SELECT DoNotShrinkLogFiles FROM tsysConfig");
        }

        Schemaversion = (int)LS.DB.ExecuteScalar("SELECT Schemaversion FROM Tsysconfig");
        TotalAssets = (int)LS.DB.ExecuteScalar("SELECT Count(AssetID) FROM tblAssets");
        

        if ((bool)Context.Application["IsSqlServer"])
        {
            try
            {
                SqlConnectionStringBuilder myCon = new SqlConnectionStringBuilder(Context.Application["connectionstring"].ToString());
                if (myCon.Password == "mysecretpassword0*" || myCon.Password == "Mysecretpassword0*")
                {
                    DefaultPassword = true;
                }
            }
            catch
            {
            }
        }


    }
     
}
