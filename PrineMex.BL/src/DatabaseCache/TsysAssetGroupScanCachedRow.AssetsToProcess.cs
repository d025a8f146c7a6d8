/*
 * Collects the assets a scheduled scan should process on this server from three deferred sources.
 * The first is the assets returned by the report query that also appear among this server's asset
 * targets, the second is the members of a static or dynamic asset group, and the third is the
 * assets matched by the free-text filter. Each source runs its own query on the shared connection
 * only when enumeration reaches it, and tags its rows with a ScanMethodDescription naming that
 * source. GetAssetsToProcess chains them in that fixed order and keeps duplicates, so an asset
 * found by two sources is returned twice.
 */
using System.Data;
using PrineMex.Domain.Assets;
using PrineMex.Utilities;
using PrineMex.Utilities.BaseClasses;
using PrineMex.Utilities.Caching;
using PrineMex.Utilities.Data;
using PrineMex.DL;
using PrineMex.DL.Infrastructure;
using PrineMex.DL.Repositories;

namespace PrineMex.BL.DatabaseCache;

public partial class TsysAssetGroupScanCachedRow : CachedSchedule, ICachedData<int>
{

    /// <summary>
    /// Yields nothing unless BiFquery is set and its report returns at least one row. Results
    /// follow the report's row order: for each report asset ID, every target row with the same ID
    /// is yielded. A report listing ID 5 twice therefore yields that target twice, and report IDs
    /// missing from this server's targets are dropped.
    /// </summary>
    IEnumerable<AssetScanInfo> GetAssetsToScan(IDbConnection connection)
    {
        List<int> assets = new List<int>();
        List<int> assetsfrombif = new List<int>();

        if (!string.IsNullOrEmpty(this.BiFquery))
        {
            // The stored query text is first turned into report SQL; each report row is then read
            // through its AssetID column.
            string tmp = DB.Instance.GetReportSQL(this.BiFquery);
            DataTable dtreport = DB.Instance.ExecuteDataset(connection, tmp);
            if (dtreport.Rows.Count > 0)
            {
                DataTable dsTargets = DB.Instance.ExecuteDataset(connection, @"SELECT tblAssetTargets.AssetID FROM tblAssetTargets WHERE ThisServer=@thisserver", DB.Instance.NewDBParameter("@thisserver",this.TsysAsServers.ThisServer));
                foreach (DataRow r in dsTargets.Rows)
                {
                    assets.Add(Utils.FixDbNullInt(r["AssetID"]));
                }
                foreach (DataRow r in dtreport.Rows)
                    assetsfrombif.Add(Utils.FixDbNullInt(r["AssetID"]));

                // The nested scan compares every report ID with every target row, so 100 report
                // rows against 1,000 targets make 100,000 comparisons.
                foreach (int i in assetsfrombif)
                {
                    foreach (DataRow r in dsTargets.Rows)
                    {
                        if (Utils.FixDbNullInt(r["AssetID"]) == i)
                        {
                            yield return
                                        new AssetScanInfo()
                                        {
                                            AssetID = Utils.FixDbNullInt(r["AssetID"]),
                                            IPAddress = Utils.FixDbNull<string>(r["IPAddress"]),
                                            DNSName = Utils.FixDbNull<string>(r["DNSname"]),
                                            Assettype = (AssetTypes)Utils.FixDbNullInt(r["scanstatustype"]),
                                            ScanMethodDescription = "reportSQL: " + this.BiFquery
                                        };
                        }
                    }
                }
            }
        }
    }

        /// <summary>
        /// The group is read from the cached TblAssetGroups by Groupid. A dynamic group's members
        /// come from the query builder in DynamicGroupRepository, and a static group's members come
        /// from its assignment table for this server. For a dynamic group with id 3 named Servers,
        /// the description reads "Group: 3 - Servers - Dynamic".
        /// </summary>
        IEnumerable<AssetScanInfo> GetAssetsFromGroup( IDbConnection connection)
    {

        var gr = this.TblAssetGroups.GetData(this.Groupid);
        DataTable dtTargets;
        if (gr.Dynamic)
        {
            var rep = new DynamicGroupRepository();
            dtTargets = rep.Querybuilder(gr.Id, this.ThisServer, connection);
        }
        else
        {
            dtTargets = DB.Instance.ExecuteDataset(connection, "select tblassetgroups_assets.assetid from tblassetgroups_assets where groupid=@group and thisserver=@thisserver", DB.Instance.NewDBParameter("@thisserver",this.ThisServer), DB.Instance.NewDBParameter("@group", gr.Id));
        }
        
        foreach (DataRow r in dtTargets.Rows)
        {
            yield return
                       new AssetScanInfo()
                       {
                           AssetID = Utils.FixDbNullInt(r["assetid"]),
                           IPAddress = Utils.FixDbNull<string>(r["IPAddress"]),
                           DNSName = Utils.FixDbNull<string>(r["DNSname"]),
                           Assettype = (AssetTypes)Utils.FixDbNullInt(r["scanstatustype"]),
                           ScanMethodDescription = "Group: " + gr.Id + " - " + gr.Name + (gr.Dynamic ? " - Dynamic" : string.Empty)
                       };
        }
    }

    /// <summary>
    /// Selects distinct assets on this server whose custom asset type and attribute id both equal
    /// the type parameter and whose attribute value contains a dot. A filterID of 71 is the one
    /// case queried with type 52 instead; every other value, zero included, is used as given.
    /// </summary>
    IEnumerable<AssetScanInfo> GetAssetsFromFreetext( IDbConnection connection, int filterID)
    {
        DataTable dt;
        if (filterID == 71) {
            dt = DB.Instance.ExecuteDataset(connection, "Select distinct aa.AssetID, aa.IPAddress, aa.DNSName,stat.scanstatustype from tblassets_assetattributes aa, tblassetcustom with(nolock),tblassetscanstatus stat  where tblassetcustom.thisserver=@thisserver and aa.assetid = tblassetcustom.assetid and stat.assetid=aa.assetid and stat.thisserver=tblassetcustom.thisserver and tblassetcustom.assettypeid = @type and ((AttributeId = @type and AttributeValue like '%.%'))", DB.Instance.NewDBParameter("@thisserver",this.ThisServer), DB.Instance.NewDBParameter("@type", 52));
        }
        else
        {
            dt = DB.Instance.ExecuteDataset(connection, "Select distinct aa.AssetID, aa.IPAddress, aa.DNSName,stat.scanstatustype from tblassets_assetattributes aa, tblassetcustom with(nolock),tblassetscanstatus stat  where tblassetcustom.thisserver=@thisserver and aa.assetid = tblassetcustom.assetid and stat.assetid=aa.assetid and stat.thisserver=tblassetcustom.thisserver  and tblassetcustom.assettypeid=@type and ((AttributeId = @type and AttributeValue like '%.%'))", DB.Instance.NewDBParameter("@thisserver",this.ThisServer), DB.Instance.NewDBParameter("@type", filterID));
        }
        
            foreach (DataRow r in dt.Rows)
            {
                // The description records the filter id as passed, so it reads "Freetext:71" even
                // though that query ran with type 52.
                yield return                    
                                new AssetScanInfo(){
                                AssetID = Utils.FixDbNullInt(r["AssetID"]),
                                IPAddress = Utils.FixDbNull<string>(r["IPAddress"]),
                                DNSName = Utils.FixDbNull<string>(r["DNSName"]),
                                Assettype = (AssetTypes)Utils.FixDbNullInt(r["scanstatustype"]),
                                ScanMethodDescription = "Freetext:" + filterID.ToString()
                            };
            }
    }

    /// <summary>
    /// Concat keeps all three iterators deferred, so no query runs until the caller enumerates, and
    /// a caller that stops early never runs the later sources' queries.
    /// </summary>
    protected override IEnumerable<AssetScanInfo> GetAssetsToProcess(IDbConnection connection)
    {
        return GetAssetsToScan(connection).Concat(GetAssetsFromGroup(connection)).Concat(GetAssetsFromFreetext(connection, Filterid));
    }
}
