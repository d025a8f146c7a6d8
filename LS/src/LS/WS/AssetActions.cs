using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI.WebControls;
using LS.Enums;
using LS.WS.Exclude;

namespace LS.WS
{
    /// <summary>
    /// The asset actions page (AssetActions.aspx): the dialogs of the asset list and the asset page (comment, document,
    /// group, QR codes, relation, location, image and mass edit), the location map's save, the switch's port names and
    /// the banner's acceptance. A GET leaves the page to show the action's form; the
    /// form's post (and the asset master's direct posts) is answered here with the JSON the dialogs' callbacks parse, and
    /// ends the response. The selected assets come in the form's hidden field "addingassets" (ids, comma-separated).
    /// </summary>
    public static partial class AssetActions
    {
        /// <summary>Session key of the assets the QR code dialogs chose; QRCodes.aspx draws them.</summary>
        public const string QRCodeAssetsKey = "qrcodeassets";

        const int LocationRelationType = 14;
        const int MaxImageBytes = 4 * 1024 * 1024;

        public static void Load(object sender, EventArgs e, FileUpload fileup, TextBox txtdocname, ref string comment, ref DataTable CustomFieldValues)
        {
            HttpContext context = HttpContext.Current;
            General.CheckWebsiteAccess();
            string action = (context.Request["action"] ?? "").ToLowerInvariant();
            bool posted = context.Request.HttpMethod == "POST";

            switch (action)
            {
                case "addcomment":
                case "editcomment":
                    User.Current().CheckRoleRedirect(Permission.ManageComments);
                    if (posted) Answer(SaveComment());
                    else if (context.Request["commentid"] != null)
                        comment = Utils.FixDbNull<string>(DB.ExecuteScalar("SELECT Comment FROM tblAssetComments WHERE CommentID = @id",
                            DB.NewDBParameter("@id", context.Request["commentid"])));
                    break;

                case "deletecomment":
                    User.Current().CheckRoleRedirect(Permission.ManageComments);
                    DB.ExecuteNonQuery("DELETE FROM tblAssetComments WHERE CommentID = @id", DB.NewDBParameter("@id", IntParam("commentid")));
                    Answer(new JsReturnObject());
                    break;

                case "adddoc":
                    User.Current().CheckRoleRedirect(Permission.ManageDocumentation);
                    if (posted) Answer(SaveDocument(fileup, txtdocname));
                    break;

                case "addtogroup":
                    User.Current().CheckRoleRedirect(Permission.EditAssets);
                    if (posted) Answer(ForAssets(id => DB.ExecuteNonQuery(
                        "IF NOT EXISTS (SELECT 1 FROM tblAssetGroupLink WHERE AssetGroupID = @group AND AssetID = @asset) INSERT INTO tblAssetGroupLink (AssetGroupID, AssetID) VALUES (@group, @asset)",
                        DB.NewDBParameter("@group", IntParam("assetgroupid")), DB.NewDBParameter("@asset", id))));
                    break;

                case "addrelation":
                    User.Current().CheckRoleRedirect(Permission.EditAssets);
                    if (posted) Answer(ForAssets(id => AddRelation(IntParam("parentid"), id, IntParam("relationtype"), context.Request.Form["relationcomment"])));
                    break;

                case "addtolocation":
                    User.Current().CheckRoleRedirect(Permission.EditAssets);
                    if (posted) Answer(ForAssets(id =>
                    {
                        RemoveLocation(id);
                        AddRelation(IntParam("locationid"), id, LocationRelationType, null);
                    }));
                    break;

                case "removelocation":
                    User.Current().CheckRoleRedirect(Permission.EditAssets);
                    RemoveLocation(IntParam("assetid"));
                    Answer(new JsReturnObject());
                    break;

                case "savemap2":
                    User.Current().CheckRoleRedirect(Permission.EditAssets);
                    Answer(SaveMap());
                    break;

                case "selectasset":
                    if (posted) Answer(SelectedAssetRows());
                    break;

                case "rescanwarranty":
                    User.Current().CheckRoleRedirect(Permission.ScanAssets);
                    // The service's warranty scan takes the assets waiting in this queue.
                    DB.ExecuteNonQuery("IF NOT EXISTS (SELECT 1 FROM vSYS_SystemWarrantyQueue WHERE AssetId = @id) INSERT INTO vSYS_SystemWarrantyQueue (AssetId, TimeStamp) VALUES (@id, GETDATE())",
                        DB.NewDBParameter("@id", IntParam("id")));
                    Answer(new JsReturnObject());
                    break;

                case "qrcodes":
                case "qrcodesingle":
                    if (posted) ChooseQRCodes(action == "qrcodesingle");
                    break;

                case "imgupload":
                    User.Current().CheckRoleRedirect(Permission.EditAssets);
                    if (posted)
                    {
                        // The location page's closeIframe compares these texts.
                        context.Response.Write("<script type=\"text/javascript\">parent.closeIframe(" +
                            new JavaScriptSerializer().Serialize(UploadImage()) + ");</script>");
                        context.Response.End();
                    }
                    break;

                case "assetfieldschange":
                    User.Current().CheckRoleRedirect(Permission.EditAssets);
                    CustomFieldValues = DB.ExecuteDataset("SELECT Customname, Displayname, [Type], [Values] FROM tsysCustomNames ORDER BY Customname ASC", true);
                    if (posted) Answer(MassEdit(CustomFieldValues));
                    break;

                case "editportname":
                    User.Current().CheckRoleRedirect(Permission.MODIFY_ASSET_PORT);
                    Answer(RenamePorts());
                    break;

                case "bannershown":
                    // The main master shows the website's banner until the user accepted it in this session.
                    context.Session["bannershown"] = true;
                    break;

                case "getallassets":
                    User.Current().CheckRoleRedirect(Permission.ViewAssets);
                    Answer(AllAssets());
                    break;

                case "checkcdrscanninginprogress":
                    Answer(new JsReturnObject { ReturnValue = Assets.CdrScanningInProgress() ? "1" : "0" });
                    break;

                case "checkcdrhasinternetaccess":
                    Answer(new JsReturnObject { ReturnValue = Assets.CdrHasInternetAccess() ? "1" : "0" });
                    break;

                case "remove":
                    User.Current().CheckRoleRedirect(Permission.EditAssets);
                    Answer(RemoveAssets());
                    break;

                case "rescans":
                    User.Current().CheckRoleRedirect(Permission.RescanAssets);
                    Answer(QueueAssets(RescanQueueType));
                    break;

                case "wol":
                    User.Current().CheckRoleRedirect(Permission.WakeOnLan);
                    Answer(QueueAssets(WakeOnLanQueueType));
                    break;

                case "editcustomfield":
                    User.Current().CheckRoleRedirect(Permission.EditAssets);
                    Answer(EditField());
                    break;

                case "aboveassetlimit":
                    Answer(new JsReturnObject { Error = AboveAssetLimit() });
                    break;

                case "masseditinfo":
                    if (posted)
                    {
                        DB.ExecuteNonQuery("UPDATE tsysConfig SET MassEditInfo = 0");
                        Answer(new JsReturnObject());
                    }
                    break;
            }
        }

        static void Answer(JsReturnObject response)
        {
            HttpContext.Current.Response.Write(response.GetJson());
            HttpContext.Current.Response.End();
        }

        static int IntParam(string name)
        {
            return int.Parse(HttpContext.Current.Request[name]);
        }

        /// <summary>The assets the dialog was opened for: the form's "addingassets", else the page's assetid.</summary>
        public static List<int> SelectedAssets()
        {
            HttpRequest request = HttpContext.Current.Request;
            string ids = request.Form["addingassets"];
            if (string.IsNullOrEmpty(ids)) ids = request["assetid"];
            return (ids ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(id => int.Parse(id.Trim())).ToList();
        }

        static JsReturnObject ForAssets(Action<int> change)
        {
            return Run(() =>
            {
                List<int> assets = SelectedAssets();
                if (assets.Count == 0)
                    throw new LS.Exceptions.CustomException("No assets selected.");
                assets.ForEach(change);
            }, "The action could not be performed.");
        }

        /// <summary>The dialogs' answer to a change: its own message for a refused one, else the failure text (logged).</summary>
        static JsReturnObject Run(Action change, string failure)
        {
            JsReturnObject response = new JsReturnObject();
            try
            {
                change();
            }
            catch (Exception ex)
            {
                response.Error = true;
                response.Emsg = ex is LS.Exceptions.CustomException ? ex.Message : failure;
                if (!(ex is LS.Exceptions.CustomException)) ErrorLogging.LogToFile(ex);
            }
            return response;
        }

        static JsReturnObject SaveComment()
        {
            HttpRequest request = HttpContext.Current.Request;
            string text = request.Form["comment"];
            if (string.IsNullOrWhiteSpace(text))
                return new JsReturnObject { Error = true, Emsg = "Please enter a comment." };
            if (request["commentid"] != null)
            {
                DB.ExecuteNonQuery("UPDATE tblAssetComments SET Comment = @comment WHERE CommentID = @id",
                    DB.NewDBParameter("@comment", text), DB.NewDBParameter("@id", IntParam("commentid")));
                return new JsReturnObject();
            }
            return ForAssets(id => DB.ExecuteNonQuery("INSERT INTO tblAssetComments (AssetId, Comment, AddedBy) VALUES (@asset, @comment, @by)",
                DB.NewDBParameter("@asset", id), DB.NewDBParameter("@comment", text), DB.NewDBParameter("@by", User.Current().WindowsName)));
        }

        static JsReturnObject SaveDocument(FileUpload fileup, TextBox txtdocname)
        {
            if (fileup == null || !fileup.HasFile)
                return new JsReturnObject { Error = true, Emsg = "No file selected." };
            string name = string.IsNullOrWhiteSpace(txtdocname.Text) ? Path.GetFileName(fileup.FileName) : txtdocname.Text.Trim();
            byte[] data = fileup.FileBytes;
            return ForAssets(id => DB.ExecuteNonQuery("INSERT INTO tblAssetDocs (AssetID, DocName, FileName, DocData, AddedBy, Added) VALUES (@asset, @name, @file, @data, @by, GETDATE())",
                DB.NewDBParameter("@asset", id), DB.NewDBParameter("@name", name), DB.NewDBParameter("@file", Path.GetFileName(fileup.FileName)),
                DB.NewDBParameter("@data", data), DB.NewDBParameter("@by", User.Current().WindowsName)));
        }

        static void AddRelation(int parent, int child, int type, string comments)
        {
            if (parent == child)
                throw new LS.Exceptions.CustomException("An asset can't be related to itself.");
            // The relation's RelationID (which the location page reads its pin by) is the next free number.
            DB.ExecuteNonQuery(@"IF NOT EXISTS (SELECT 1 FROM tblAssetRelations WHERE ParentAssetID = @parent AND ChildAssetID = @child AND Type = @type)
                INSERT INTO tblAssetRelations (RelationID, ParentAssetID, ChildAssetID, Type, Comments)
                SELECT ISNULL(MAX(RelationID), 0) + 1, @parent, @child, @type, @comments FROM tblAssetRelations",
                DB.NewDBParameter("@parent", parent), DB.NewDBParameter("@child", child), DB.NewDBParameter("@type", type),
                DB.NewDBParameter("@comments", (object)comments ?? DBNull.Value));
        }

        /// <summary>
        /// The location page's save: "relationsadd" ("tempid|assetid;...") puts the new pins' assets in the location,
        /// "delete" (relation ids) takes pins out, "Relations" ({relation id: "left;top"}, new pins by their temporary
        /// negative id) places the pins, and an uploaded "(temp)" map image becomes the location's image.
        /// </summary>
        static JsReturnObject SaveMap()
        {
            HttpContext context = HttpContext.Current;
            return Run(() =>
            {
                int location = IntParam("assetid");
                var serializer = new JavaScriptSerializer();
                var deleted = serializer.Deserialize<List<string>>(context.Request.Form["delete"] ?? "[]").Where(id => id != "").Select(int.Parse).ToList();
                var added = new Dictionary<int, int>();
                foreach (string pin in (context.Request.Form["relationsadd"] ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] parts = pin.Split('|');
                    int temporary = int.Parse(parts[0]), asset = int.Parse(parts[1]);
                    if (deleted.Contains(temporary)) continue;
                    RemoveLocation(asset);
                    AddRelation(location, asset, LocationRelationType, null);
                    added[temporary] = (int)DB.ExecuteScalar("SELECT RelationID FROM tblAssetRelations WHERE ParentAssetID = @location AND ChildAssetID = @asset AND Type = @type",
                        DB.NewDBParameter("@location", location), DB.NewDBParameter("@asset", asset), DB.NewDBParameter("@type", LocationRelationType));
                }
                foreach (int relation in deleted.Where(id => id > 0))
                    DB.ExecuteNonQuery("DELETE FROM tblAssetRelations WHERE RelationID = @id AND ParentAssetID = @location AND Type = @type",
                        DB.NewDBParameter("@id", relation), DB.NewDBParameter("@location", location), DB.NewDBParameter("@type", LocationRelationType));
                foreach (var pin in serializer.Deserialize<Dictionary<string, string>>(context.Request.Form["Relations"] ?? "{}"))
                {
                    int relation = int.Parse(pin.Key);
                    if (relation < 0 && !added.TryGetValue(relation, out relation)) continue;
                    string[] position = pin.Value.Split(';');
                    DB.ExecuteNonQuery("UPDATE tblAssetRelations SET posX = @x, posY = @y WHERE RelationID = @id AND ParentAssetID = @location",
                        DB.NewDBParameter("@x", position[0]), DB.NewDBParameter("@y", position[1]), DB.NewDBParameter("@id", relation), DB.NewDBParameter("@location", location));
                }
                string image = context.Server.MapPath("~/assetpictures/" + location + "(temp).jpg");
                if (File.Exists(image))
                {
                    string saved = context.Server.MapPath("~/assetpictures/" + location + ".jpg");
                    File.Delete(saved);
                    File.Move(image, saved);
                }
            }, "The location could not be saved.");
        }

        /// <summary>
        /// The asset selection dialog's answer (the location page adds them as pins): per chosen asset its id, name,
        /// type icon, last user (name, domain, display name), and the two columns of further users (none here).
        /// </summary>
        static JsReturnObject SelectedAssetRows()
        {
            JsReturnObject response = new JsReturnObject();
            foreach (int asset in SelectedAssets())
                foreach (DataRow row in DB.ExecuteDataset(@"SELECT tblAssets.AssetID, tblAssets.AssetName, tsysAssetTypes.AssetTypeIcon16, tblAssets.Username, tblAssets.Userdomain,
                        ISNULL(tblADusers.Displayname, tblAssets.Username) AS Displayname FROM tblAssets
                        LEFT JOIN tsysAssetTypes ON tsysAssetTypes.AssetType = tblAssets.Assettype
                        LEFT JOIN tblADusers ON tblADusers.Username = tblAssets.Username AND tblADusers.Userdomain = tblAssets.Userdomain
                        WHERE tblAssets.AssetID = @asset", DB.NewDBParameter("@asset", asset)).Rows)
                    response.AddedRows.Add(row.ItemArray.Select(v => v == DBNull.Value ? "" : v.ToString()).Concat(new[] { "", "" }).ToArray());
            return response;
        }

        static void RemoveLocation(int asset)
        {
            DB.ExecuteNonQuery("DELETE FROM tblAssetRelations WHERE ChildAssetID = @asset AND Type = @type",
                DB.NewDBParameter("@asset", asset), DB.NewDBParameter("@type", LocationRelationType));
        }

        /// <summary>
        /// Keeps the chosen assets for QRCodes.aspx and answers the options the dialog's callback puts in its address:
        /// type, color, size, showname (JPG) or type, orientation, document, color, papertype, url, textalign,
        /// titleposition (PDF).
        /// </summary>
        static void ChooseQRCodes(bool single)
        {
            HttpContext context = HttpContext.Current;
            List<int> assets = SelectedAssets();
            if (assets.Count == 0)
                Answer(new JsReturnObject { Error = true, Emsg = "No assets selected." });
            context.Session[QRCodeAssetsKey] = assets;
            string[] fields = single
                ? new[] { "type", "color", "size", "showname" }
                : new[] { "type", "orientation", "document", "color", "papertype", "url", "textalign", "titleposition" };
            context.Response.Write(new JavaScriptSerializer().Serialize(fields.Select(f => context.Request.Form[f] ?? "")));
            context.Response.End();
        }

        /// <summary>A location's new map image, kept as "(temp)" until the map is saved.</summary>
        static string UploadImage()
        {
            HttpContext context = HttpContext.Current;
            HttpPostedFile file = context.Request.Files.Count > 0 ? context.Request.Files[0] : null;
            if (file == null || file.ContentLength == 0)
                return "error: no file selected";
            if (file.ContentLength > MaxImageBytes)
                return "Error: filesize exeeded";
            try
            {
                string folder = context.Server.MapPath("~/assetpictures/");
                Directory.CreateDirectory(folder);
                using (System.Drawing.Image image = System.Drawing.Image.FromStream(file.InputStream))
                    image.Save(Path.Combine(folder, IntParam("assetid") + "(temp).jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
                return "ok";
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                return "Error: during uploading script";
            }
        }

        /// <summary>The switch's port names the asset page edits: "ports" maps each port's ifIndex to its new name.</summary>
        static JsReturnObject RenamePorts()
        {
            return Run(() =>
            {
                var ports = new JavaScriptSerializer().Deserialize<Dictionary<string, string>>(HttpContext.Current.Request.Form["ports"]);
                foreach (var port in ports)
                    DB.ExecuteNonQuery("UPDATE tblSNMPInfo SET Portname = @name WHERE AssetID = @asset AND IfIndex = @ifindex",
                        DB.NewDBParameter("@name", port.Value), DB.NewDBParameter("@asset", IntParam("assetid")), DB.NewDBParameter("@ifindex", int.Parse(port.Key)));
            }, "The port name could not be saved.");
        }

        /// <summary>Sets the posted fields of tblAssetCustom on every chosen asset: the custom fields and the asset's state.</summary>
        static JsReturnObject MassEdit(DataTable customFields)
        {
            HttpRequest request = HttpContext.Current.Request;
            List<string> columns = customFields.AsEnumerable().Select(r => r["Customname"].ToString()).Where(n => n != "").ToList();
            columns.Add("State");
            List<string> changed = columns.Where(c => request.Form[c] != null).ToList();
            if (changed.Count == 0)
                return new JsReturnObject { Error = true, Emsg = "Nothing to change." };
            // The column names come from the list above, never from the request.
            string set = string.Join(", ", changed.Select((c, i) => "[" + c + "] = @v" + i));
            return ForAssets(id => DB.ExecuteNonQuery("UPDATE tblAssetCustom SET " + set + ", Lastchanged = GETDATE() WHERE AssetID = @asset",
                changed.Select((c, i) => DB.NewDBParameter("@v" + i, request.Form[c] == "" ? DBNull.Value : request.Form[c]))
                    .Concat(new[] { DB.NewDBParameter("@asset", id) }).ToArray()));
        }
    }
}
