/*
 * Fills the data behind a credential-picker dialog on the first, non-postback request. The "type"
 * query value picks which tblCredentials rows go into Result, with fixed CredType lists and
 * computed sortOrder columns setting the order. An optional "currentCred" value moves that
 * credential's row to the top. On every first load, IPranges and ScanServers are filled from their
 * own queries, whatever the type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using LDB;
using Ralvorix.Data.SqlBuilder.MicrosoftSqlServer;
using LS.Controllers;
using Ralvorix.Utilities.Logging;

/// <summary>
/// Select/change credential dialog
/// </summary>
public partial class Configuration_Credentials_SelectCredential : System.Web.UI.Page
{
    #region Properties
    /// <summary>
    /// Rows for the dialog. Set only on the first request and only when "type" is given; otherwise
    /// it keeps its previous value, null on a fresh page.
    /// </summary>
    public DataTable Result
    {
        get;
        set;
    }

    public DataTable ScanServers
    {
        get;
        set;
    }

    public DataTable IPranges
    {
        get;
        set;
    }

    public string DomainFromWorkgroup
    {
        get;
        set;
    }

    public string CurrentCred
    {
        get;
        set;
    }

    public int CurrentCredType
    {
        get;
        set;
    }
    #endregion

    #region Page scripts

    /// <summary>
    /// Loads the dialog
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // These three settings stop the browser from reusing a cached copy, so each opening of the
        // dialog shows the current credentials.
        Response.CacheControl = "no-cache";
        Response.AddHeader("Pragma", "no-cache");
        Response.Expires = -1;

        // Data is loaded only on the first request; postbacks leave all three tables unset.
        if (!IsPostBack)
        {
            QueryBuilder qb = new QueryBuilder();

            if (Request.QueryString["type"] != null)
            {
                if (Request.QueryString["type"] == "windows" || Request.QueryString["type"] == "noNamepass" || Request.QueryString["type"] == "dom")
                {
                    qb.Query = @"SELECT * FROM tblCredentials WHERE Credtype=1 ORDER BY Credname ASC";

                    Result = DB.RFDataTable(qb.Query);
                }
                else if (Request.QueryString["type"] == "storage" || Request.QueryString["type"] == "github" || Request.QueryString["type"] == "aws" || Request.QueryString["type"] == "azure")
                {
                    // Maps the type to a fixed list of CredType values for the IN clauses below,
                    // for example "aws" gives "26,27".
                    string credtype = "";

                    if (Request.QueryString["type"] == "storage")
                    {
                        credtype = "8,10,18,31,20";
                    } else if (Request.QueryString["type"] == "github")
                    {
                        credtype = "25";
                    }
                    else if (Request.QueryString["type"] == "aws")
                    {
                        credtype = "26,27";
                    }
                    else if (Request.QueryString["type"] == "azure")
                    {
                        credtype = "28,29,30";
                    }

                    // First pass: credentials of the listed types, plus any credential linked in
                    // tblScanTargetCredentials under one of those types. sortOrder is text, so
                    // ORDER BY compares it as a string, which works for these single-digit values.
                    Result = DB.RFDataTable(@"SELECT *, (CASE WHEN (credtype = 31) THEN '5' WHEN (credtype = 8) THEN '2' ELSE '3' END) AS sortOrder FROM tblCredentials WHERE 
                        (CredType In (" + credtype + @") OR CredID In (SELECT distinct CredID FROM tblScanTargetCredentials WHERE CredType In (" + credtype + @"))) ORDER BY sortOrder ASC");

                    // Fallback when the first pass finds nothing: match on CredType alone, with a
                    // finer per-type ranking.
                    if (Result.Rows.Count == 0)
                    {
                        Result = DB.RFDataTable(@"SELECT *, (CASE WHEN (credtype = 26) THEN '5' WHEN (credtype = 27) THEN '5' WHEN (credtype = 8) THEN '2' WHEN (credtype = 10) THEN '3' WHEN (credtype = 18) THEN '4' WHEN (credtype = 31) THEN '5' WHEN (credtype = 20) THEN '6' ELSE '7' END) AS sortOrder FROM tblCredentials WHERE CredType In (" + credtype + @") ORDER BY sortOrder ASC");
                    }

                    // When no row has sortorder 1, rows are added from a separate UNION query
                    // built below.
                    if (Result.Select("sortorder = 1").Length == 0)
                    {

                        string credIDs = "";

                        // Lists every credential whose computed sortOrder is '1' or '7', so that
                        // those missing from Result can add a UNION branch.
                        foreach (DataRow row in DB.RFDataTable(@"SELECT CredID, sortorder FROM (SELECT CredID, (CASE WHEN (credtype = 26) THEN '5' WHEN (credtype = 27) THEN '5' WHEN (credtype = 8) THEN '2' WHEN (credtype = 10) THEN '3' WHEN (credtype = 18) THEN '4' WHEN (credtype = 31) THEN '5' WHEN (credtype = 20) THEN '6' ELSE '7' END) AS sortOrder FROM tblCredentials) s1 WHERE (sortOrder IN ('1','7')) ORDER BY sortOrder ASC").Rows)
                        {

                            int credID = int.Parse(row["CredID"].ToString());
                            int sortorder = int.Parse(row["sortorder"].ToString());

                            // Skips credentials already in Result, so a credential already shown
                            // does not add a branch.
                            if (!Result.Select(string.Concat("CredID = ", credID)).Any())
                            {
                                if (sortorder == 1)
                                {
                                    // Each branch is the same fixed SELECT, and UNION drops
                                    // duplicate rows, so repeating a branch does not duplicate
                                    // rows.
                                    credIDs += @"UNION SELECT * FROM (SELECT *, (CASE WHEN (credtype = 26) THEN '5' WHEN (credtype = 27) THEN '5' WHEN (credtype = 8) THEN '2' WHEN (credtype = 10) THEN '3' WHEN (credtype = 18) THEN '4' WHEN (credtype = 31) THEN '5' WHEN (credtype = 20) THEN '6' ELSE '7' END) AS sortOrder FROM tblCredentials)  s1 WHERE CredID IN (Select min(CredID) FROM tblCredentials WHERE credtype = 1) AND sortOrder = 1 ";
                                }
                                else if (sortorder == 7)
                                {
                                    credIDs += @"UNION SELECT * FROM (SELECT *, (CASE WHEN (credtype = 26) THEN '5' WHEN (credtype = 27) THEN '5' WHEN (credtype = 8) THEN '2' WHEN (credtype = 10) THEN '3' WHEN (credtype = 18) THEN '4' WHEN (credtype = 31) THEN '5' WHEN (credtype = 20) THEN '6' ELSE '7' END) AS sortOrder FROM tblCredentials) s1  WHERE CredID In (Select min(CredID)FROM tblCredentials WHERE credtype = 2) AND sortOrder = 7 ";
                                }
                            }
                        }
                        // Merge appends the extra rows to Result. With matching primary keys set
                        // on both tables, rows with the same key would be updated in place.
                        Result.Merge(DB.RFDataTable(@"SELECT * FROM (SELECT *, (CASE WHEN (credtype = 26) THEN '5' WHEN (credtype = 27) THEN '5' WHEN (credtype = 8) THEN '2' WHEN (credtype = 10) THEN '3' WHEN (credtype = 18) THEN '4' WHEN (credtype = 31) THEN '5' WHEN (credtype = 20) THEN '6' ELSE '7' END) AS sortOrder FROM tblCredentials) s1 WHERE CredID IN (Select min(CredID) FROM tblCredentials WHERE credtype = 1) AND sortOrder = 1 " + credIDs + "ORDER BY sortOrder ASC"));
                    }

                    int credID2 = 0;
                    // The row is moved only when "currentCred" appears in the query string.
                    if (Select(Request.QueryString, "currentCred") != null)
                    {
                        // A non-numeric value leaves credID2 at 0, so only a row with CredID 0
                        // could match.
                        int.TryParse(Request.QueryString["currentCred"], out credID2);
                        DataRow[] addedRow = Result.Select("credID = " + credID2);
                        if (addedRow != null && addedRow.Length > 0)
                        {
                            DataRow addedRowTrue = addedRow[0];
                            // The row's values are copied into a new row. The original is removed
                            // and the copy is put at index 0, so the current credential is listed
                            // first.
                            DataRow newRow = Result.NewRow();
                            newRow.ItemArray = addedRowTrue.ItemArray;
                            Result.Rows.Remove(addedRowTrue);
                            Result.Rows.InsertAt(newRow, 0);
                        }
                    }
                }
                else
                {
                    // Any type not named above uses this query, sorted by name.
                    qb.Query = @"SELECT * FROM tblCredentials WHERE NOT Credtype=1" + (Request.QueryString["type"] == "mapping" ? @" OR NOT Credtype=4" : "") + @" ORDER BY Credname ASC";

                    Result = DB.RFDataTable(qb.Query);
                }
            }                

            // IPranges holds the whole tblconfig table.
            qb.Query = @"SELECT * FROM tblconfig";
            DataTable table = DB.RFDataTable(qb.Query);
            IPranges = table;     
            
            // Clears parameters left on the builder's command before it is reused for the next
            // query.
            qb.SqlCommand.Clear();
            // Assets joined to their scan server and custom fields. Kept only are assets with
            // custom state 0 that have a first-seen time and whose scan server is active.
            qb.Query = @"SELECT tblAssets.AssetID, tblassets.assettype, ScanServer, tblassets.ServerVersion, tblassets.state, tblscanservers.Servername, tblAssetcustom.Custom8 FROM tblAssets,tblscanservers,tblAssetcustom
                            WHERE tblassets.ScanServer=tblscanservers.id AND tblassets.AssetID = tblAssetcustom.AssetID AND tblAssetCustom.state=0 AND tblAssets.firstseen IS NOT NULL AND tblscanservers.active=1";
            ScanServers = DB.RFDataTable(qb.Query);
        }
    }

    /// <summary>
    /// Helper method to find if the sent table contains a value
    /// </summary>
    /// <param name="table"></param>
    /// <param name="findme"></param>
    /// <returns></returns>
    protected string Select(System.Collections.Specialized.NameValueCollection table, string findme)
    {
        // Compares each key with ==, which is ordinal and case-sensitive, and returns the first
        // match's value. Null means the key is absent, so a key present with an empty value still
        // counts as found.
        foreach (string key in table)
        {
            if (key == findme)
            {
                return table[key];
            }
        }
        return null;
    }

    #endregion
}
