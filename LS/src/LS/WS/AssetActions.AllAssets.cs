using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>
    /// The all-assets page's (Assets.aspx) grid data (action=getallassets) and its polls: one row of cell texts per asset
    /// of tblAssets in the positions the page's getReport reads, the filtered total in Emsg and ScanningIssues ("1"/"0")
    /// in ReturnValues. The filters s1..s55 and the sort number (orderby) are the page's column numbers.
    /// </summary>
    public static partial class AssetActions
    {
        /// <summary>
        /// The grid's cells by position (the page reads 0..73): the SQL of each, or null for a position the page reads
        /// that no table of this console holds (the computer's OU) or that it doesn't show.
        /// </summary>
        static readonly string[] GridCells = BuildGridCells();

        /// <summary>The position of the cell each sort/filter number names (filter s(n) is sort n + 1).</summary>
        static readonly Dictionary<int, int> SortCells = BuildSortCells();

        static string[] BuildGridCells()
        {
            var cells = new string[74];
            cells[0] = "tblAssets.AssetID";
            cells[1] = "tsysAssetTypes.AssetTypeIcon10";
            cells[2] = "tblAssets.AssetName";
            cells[3] = "tsysAssetTypes.AssetTypename";
            cells[4] = "tblAssets.Domain";
            cells[5] = "tsysOS.OSname";
            cells[6] = "tblAssetCustom.Model";
            cells[7] = "tblAssetCustom.Manufacturer";
            cells[8] = "tblAssets.IPAddress";
            cells[9] = "(SELECT TOP 1 tsysIPLocations.IPLocation FROM tsysIPLocations WHERE tblAssets.IPNumeric BETWEEN tsysIPLocations.StartIP AND tsysIPLocations.EndIP)";
            cells[10] = "tblAssets.Mac";
            cells[12] = "tblState.Statename";
            cells[13] = "tblAssets.Firstseen";
            cells[14] = "tblAssets.Lastseen";
            cells[15] = "tblAssets.Lasttried";
            cells[16] = "tblAssets.Description";
            cells[17] = "tblAssetCustom.PurchaseDate";
            cells[18] = "tblAssetCustom.Warrantydate";
            cells[19] = "tblAssets.FQDN";
            cells[20] = "tblAssets.DNSName";
            cells[21] = "tblAssetCustom.LastPatched";
            cells[22] = "tblAssetCustom.LastFullbackup";
            cells[23] = "tblAssetCustom.LastFullimage";
            cells[24] = "tblAssetCustom.Location";
            cells[25] = "tblAssetCustom.Building";
            cells[26] = "tblAssetCustom.Department";
            cells[27] = "tblAssetCustom.Branchoffice";
            cells[28] = "tblAssetCustom.BarCode";
            cells[29] = "tblAssetCustom.Contact";
            cells[30] = "tblAssetCustom.Serialnumber";
            cells[31] = "tblAssets.AssetUnique";
            for (int i = 0; i < 20; i++)
                cells[32 + i] = "tblAssetCustom.Custom" + (i + 1);
            cells[57] = "tblAssets.Assettype";
            cells[60] = "tblAssetCustom.State";
            cells[62] = "tsysAssetTypes.AssetTypeIcon10";
            cells[64] = "(SELECT COUNT(*) FROM tblErrors WHERE tblErrors.AssetID = tblAssets.AssetID)";
            cells[65] = "CASE WHEN tblAssetCustom.PreventCleanup = 1 THEN 'Yes' ELSE 'No' END";
            cells[66] = "tblAssets.Scanserver";
            cells[67] = "tblAssetCustom.OrderNumber";
            cells[68] = "tblAssets.Username";
            cells[69] = "tblAssets.Userdomain";
            cells[70] = "(SELECT TOP 1 tblADusers.Displayname FROM tblADusers WHERE tblADusers.Username = tblAssets.Username AND tblADusers.Userdomain = tblAssets.Userdomain)";
            cells[71] = "CASE WHEN EXISTS (SELECT 1 FROM tblSccmAsset WHERE tblSccmAsset.AssetId = tblAssets.AssetID) THEN 'SCCM' ELSE '' END";
            cells[72] = "(SELECT TOP 1 tblSccmServer.ServerName FROM tblSccmAsset INNER JOIN tblSccmSite ON tblSccmSite.SccmSiteId = tblSccmAsset.SccmSiteId INNER JOIN tblSccmServer ON tblSccmServer.SccmServerId = tblSccmSite.SccmServerId WHERE tblSccmAsset.AssetId = tblAssets.AssetID)";
            cells[73] = "(SELECT TOP 1 tblSccmServer.AssetId FROM tblSccmAsset INNER JOIN tblSccmSite ON tblSccmSite.SccmSiteId = tblSccmAsset.SccmSiteId INNER JOIN tblSccmServer ON tblSccmServer.SccmServerId = tblSccmSite.SccmServerId WHERE tblSccmAsset.AssetId = tblAssets.AssetID)";
            return cells;
        }

        static Dictionary<int, int> BuildSortCells()
        {
            var sort = new Dictionary<int, int> { { 1, 64 }, { 2, 2 }, { 3, 3 }, { 4, 4 }, { 5, 70 }, { 32, 67 }, { 53, 71 }, { 54, 72 }, { 55, 65 }, { 56, 66 } };
            for (int n = 6; n <= 52; n++)
                if (n != 32) sort[n] = n - 1;
            return sort;
        }

        /// <summary>The page of assets the grid asks for (page, top, order, orderby and the column filters).</summary>
        static JsReturnObject AllAssets()
        {
            HttpRequest request = HttpContext.Current.Request;
            var where = new List<string>();
            var parameters = new List<System.Data.IDbDataParameter>();
            for (int n = 1; n <= 55; n++)
            {
                string value = request["s" + n];
                int cell;
                if (string.IsNullOrEmpty(value) || !SortCells.TryGetValue(n + 1, out cell) || GridCells[cell] == null) continue;
                if (n == 54)
                {
                    if (value == "-1") continue;
                    where.Add("ISNULL(tblAssetCustom.PreventCleanup, 0) = @s54");
                    parameters.Add(DB.NewDBParameter("@s54", value == "1"));
                    continue;
                }
                where.Add("CAST(" + GridCells[cell] + " AS nvarchar(max)) LIKE @s" + n);
                parameters.Add(DB.NewDBParameter("@s" + n, "%" + value + "%"));
            }

            int sortCell;
            if (!int.TryParse(request["orderby"], out int orderby) || !SortCells.TryGetValue(orderby, out sortCell) || GridCells[sortCell] == null)
                sortCell = 2;
            string direction = string.Equals(request["order"], "desc", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";

            string sql = "SELECT " + string.Join(", ", GridCells.Select((c, i) => (c ?? "''") + " AS c" + i)) +
                         @" FROM tblAssets
                            LEFT JOIN tblAssetCustom ON tblAssetCustom.AssetID = tblAssets.AssetID
                            LEFT JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
                            LEFT JOIN tsysOS ON tsysOS.OScode = tblAssets.OScode
                            LEFT JOIN tblState ON tblState.State = tblAssetCustom.State" +
                         (where.Count > 0 ? " WHERE " + string.Join(" AND ", where) : "") +
                         " ORDER BY " + GridCells[sortCell] + " " + direction + ", tblAssets.AssetID";
            DataTable assets = DB.ExecuteDataset(sql, true, parameters.ToArray());

            int.TryParse(request["top"], out int top);
            if (top <= 0) top = assets.Rows.Count;
            if (!int.TryParse(request["page"], out int page) || page < 1) page = 1;

            var response = new JsReturnObject { Emsg = assets.Rows.Count.ToString() };
            foreach (DataRow row in assets.Rows.Cast<DataRow>().Skip((page - 1) * top).Take(top))
                response.AddedRows.Add(row.ItemArray.Select(CellText).ToArray());
            response.ReturnValues["ScanningIssues"] = Assets.HasScanningIssues() ? "1" : "0";
            return response;
        }

        /// <summary>The scan queue's types (tsysscanqueue.Type) the rescan page gives a normal rescan and a Wake on LAN.</summary>
        const int RescanQueueType = 1, WakeOnLanQueueType = 5;

        /// <summary>The grid's fields its editing mode may change (data-field), by table and column.</summary>
        static readonly Dictionary<string, string> EditableFields = BuildEditableFields();

        static Dictionary<string, string> BuildEditableFields()
        {
            var fields = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string column in new[] { "Assettype", "Domain", "IPAddress", "Mac", "Description", "FQDN", "DNSName" })
                fields[column] = "tblAssets." + column;
            foreach (string column in new[] { "Model", "Manufacturer", "State", "PurchaseDate", "WarrantyDate", "LastPatched", "LastFullBackup", "LastFullimage",
                "Location", "Building", "Department", "Branchoffice", "BarCode", "Contact", "Serialnumber", "OrderNumber", "PreventCleanup" })
                fields[column] = "tblAssetCustom." + column;
            for (int i = 1; i <= 20; i++)
                fields["Custom" + i] = "tblAssetCustom.Custom" + i;
            return fields;
        }

        /// <summary>The grid's checked assets: "AssetIDS", the JSON object of each asset's id and unique name.</summary>
        static List<int> CheckedAssets()
        {
            var assets = new System.Web.Script.Serialization.JavaScriptSerializer()
                .Deserialize<Dictionary<string, object>>(HttpContext.Current.Request.Form["AssetIDS"] ?? "{}");
            return assets.Keys.Select(int.Parse).ToList();
        }

        static Controllers.AssetController NewAssetController()
        {
            return new Controllers.AssetController(new DAL.AssetRepository(), new DAL.VmwareRepository(), new DAL.DalteLorRepository(),
                new DAL.AssetMacAddressRepository(), new DAL.OidRepository(), new Controllers.Azure.AzureController(new DAL.AzureRepository()),
                new Controllers.Intune.IntuneController(new DAL.IntuneRepository()), new Controllers.Aws.AwsController(new DAL.AwsRepository()));
        }

        /// <summary>The grid's delete: the checked assets with their sub data; vmsDeleted counts the cloud machines removed with them.</summary>
        static JsReturnObject RemoveAssets()
        {
            var response = new JsReturnObject();
            response.ReturnValues["vmsDeleted"] = NewAssetController().DeleteAssetsWithSubData(CheckedAssets(), true);
            return response;
        }

        /// <summary>The grid's rescan and Wake on LAN: each checked asset goes into its scan server's queue.</summary>
        static JsReturnObject QueueAssets(int queueType)
        {
            var controller = NewAssetController();
            var targets = new DAL.ScanningTargetRepository();
            return Run(() =>
            {
                foreach (int asset in CheckedAssets())
                {
                    string server = controller.GetScanServer(asset);
                    if (!string.IsNullOrEmpty(server)) targets.AddToScanQueue(asset, queueType, server);
                }
            }, "The assets could not be added to the queue.");
        }

        /// <summary>
        /// The editing mode's change of one field of one asset ("data": data, field, type, assetid): dates (type 2) in the
        /// user's date format, the cleanup flag (type 3) "on"; an asset type answers its icon.
        /// </summary>
        static JsReturnObject EditField()
        {
            var edit = new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Dictionary<string, object>>(HttpContext.Current.Request.Form["data"]);
            string field = Convert.ToString(edit["field"]), text = Convert.ToString(edit["data"]), type = Convert.ToString(edit["type"]);
            int asset = Convert.ToInt32(edit["assetid"]);
            string column;
            if (!EditableFields.TryGetValue(field, out column))
                return new JsReturnObject { Error = true, Emsg = "This field can't be edited." };
            object value = text;
            if (type == "2")
            {
                DateTime date;
                if (text == "") value = DBNull.Value;
                else if (DateTime.TryParseExact(text, User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out date)) value = date;
                else return new JsReturnObject { Error = true, Emsg = "Invalid date." };
            }
            else if (type == "3") value = text == "on";
            else if (text == "" && column.StartsWith("tblAssetCustom.")) value = DBNull.Value;
            string[] parts = column.Split('.');
            var response = Run(() => DB.ExecuteNonQuery("UPDATE " + parts[0] + " SET [" + parts[1] + "] = @value" + (parts[0] == "tblAssetCustom" ? ", Lastchanged = GETDATE()" : "") +
                " WHERE AssetID = @asset", DB.NewDBParameter("@value", value), DB.NewDBParameter("@asset", asset)), "The field could not be saved.");
            if (!response.Error && field.Equals("Assettype", StringComparison.OrdinalIgnoreCase))
                response.ReturnValue = Utils.FixDbNull<string>(DB.ExecuteScalar("SELECT AssetTypeIcon10 FROM tsysAssetTypes WHERE AssetType = @type", DB.NewDBParameter("@type", text)));
            return response;
        }

        /// <summary>The console's licence (no key: unlicensed, no limit) counts more assets than it allows.</summary>
        static bool AboveAssetLimit()
        {
            var license = (License)Controllers.CacheController.GetFromCache(Enums.CacheItem.License);
            int count = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(AssetID) FROM tblAssets WHERE Assettype <> 208", true));
            return license != null && license.AboveAssetLimit(count);
        }

        static string CellText(object value)
        {
            if (value == null || value == DBNull.Value) return "";
            if (value is DateTime) return ((DateTime)value).ToString(User.Current().DateTimeFormat);
            return HttpUtility.HtmlEncode(value.ToString());
        }
    }
}
