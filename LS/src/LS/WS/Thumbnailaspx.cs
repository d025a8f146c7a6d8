/*
 * Picks a thumbnail source from request values and hands it to a ThumbImage method, then marks the
 * response as a JPEG image. A missing "uid" is first resolved from "domain" and "user". The
 * choices are checked in order: a forced metro tile, a helpdesk picture file for the uid, an
 * Active Directory user (picture from the database, then a picture file, then a metro tile), an
 * asset picture, and finally a default metro tile. Every exception is caught and dropped, so the
 * headers at the end are always added.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Web;

namespace LS.WS
{
    // Writes a thumbnail of a user or an asset.
    public static class Thumbnailaspx
    {
        //-------------------------------------------------------------------
        // This function handles incomming calls to display a thumbnail 
        // 
        //-------------------------------------------------------------------
        public static void Load(object sender, EventArgs e)
        {
            HttpContext Context = HttpContext.Current;
            try
            {
                string path;
                string path2;

                // Stays empty unless a stored directory picture is found; it is passed on as the
                // image data in every case.
                byte[] img = new byte[0];


                // Half mode applies only when "half" is exactly "1".
                var half = Context.Request["half"] != null && Context.Request["half"] == "1";

                int uid = 0;
                try
                {
                    // TryParse leaves uid at 0 for a missing or non-numeric value.
                    int.TryParse(Context.Request["uid"], out uid);
                }
                catch { }

                //no userid supplied but user + domain
                if (uid == 0 && Context.Request["domain"] != null && Context.Request["user"] != null)
                {
                    // Resolves the user id from domain and name, ignoring blank entries and
                    // non-positive ids; the first row found is used.
                    var tmp = DB.ExecuteDataset("SELECT userid FROM htblusers WHERE userdomain = @p1 AND username = @p2 AND userid > 0 AND userdomain IS NOT NULL AND username IS NOT NULL AND userdomain <> '' AND username <> ''", true, DB.NewDBParameter("@p1", Context.Request["domain"]), DB.NewDBParameter("@p2", Context.Request["user"]));
                    if (tmp.Rows.Count > 0) uid = int.Parse(tmp.Rows[0]["userid"].ToString());
                }

                // A forced metro tile skips every picture lookup.
                if (Context.Request["forcemetro"]!=null && Context.Request["forcemetro"]=="1")
                {
                    ThumbImage.MakeMetroThumbnail(Context.Request["user"].ToString(CultureInfo.InvariantCulture), "",
                        Convert.ToInt32(Context.Request["size"]), half, uid,
                        (Context.Request["name"] == null ? "" : Context.Request["name"].ToString()));

                } else
                if (File.Exists(Context.Server.MapPath("~/helpdesk\\pictures\\") + uid + ".jpg"))
                {
                    // The helpdesk picture is named after the uid, so with uid 0 the file checked
                    // is 0.jpg.
                    path2 = "helpdesk\\pictures\\" + uid + ".jpg";
                    path2 = Context.Server.MapPath(path2);

                    var path3 = Context.Server.MapPath("~/images") + "\\nopicture.png";
                    
                    // Convert.ToInt32 returns 0 for a missing "size"; a non-numeric size throws
                    // and is silently caught.
                    ThumbImage.MakeHelpdeskuserthumbnail(path2, path3, Convert.ToInt32(Context.Request["size"]), img,  uid + ".jpg", half);
                    
                    
                }
                else
                {
                    try
                    {
                        //AD USER

                        #region AD USER
                        if ((Context.Request["adforce"] != null && Context.Request["domain"] != null &&
                            Context.Request["domain"] != "") ||
                            (Context.Request["domain"] != null && Context.Request["user"] != null) ||
                            (Context.Request["userdomain"] != null && Context.Request["username"] != null))
                        {
                            // Uses "domain" when present, otherwise "userdomain"; the user name
                            // below falls back from "user" to "username" in the same way.
                            var domain =
                                (Context.Request["domain"] ?? Context.Request["userdomain"])
                                    .ToString(CultureInfo.InvariantCulture);

                            var username =
                                (Context.Request["user"] ?? Context.Request["username"])
                                    .ToString(CultureInfo.InvariantCulture);

                            try
                            {

                                if (!string.IsNullOrWhiteSpace(domain) && !string.IsNullOrWhiteSpace(Context.Request["user"]) && Context.Request["user"].IndexOfAny(@"?<>:|""/*".ToCharArray()) == -1)
                                {
                                    try
                                    {
                                        path = @"userpictures\" + General.PathCombine(domain, Context.Request["user"]);
                                    }
                                    catch
                                    {
                                        // If combining the domain and user fails, the generic
                                        // userpictures base name is used instead.
                                        path = @"userpictures";
                                    }
                                }
                                else
                                {
                                    path = @"userpictures";
                                }

                                // temp=1 inserts "(temp)" before the ".jpg" extension; temp=0
                                // appends "gg" after it.
                                if (Context.Request["temp"] == "1")
                                    path += @"(temp)";
                                path += ".jpg";

                                if (Context.Request["temp"] == "0")
                                    path += "gg";

                                // A relative path with no "~" is resolved against the current
                                // request's folder.
                                path = Context.Server.MapPath(path);

                                // Starts as an empty table, so a failed query leaves zero rows and
                                // the code falls through to the file check.
                                var uconn = new DataTable();
                                
                                    try
                                    {
                                        uconn =
                                            DB.ExecuteDataset(
                                                "SELECT Picture FROM tblADusers WHERE Username=@name AND Userdomain=@domain", true,
                                                DB.NewDBParameter("@name", username), DB.NewDBParameter("@domain", domain));
                                    }
                                    catch
                                    {
                                    }

                                // DBNull converts to an empty string, so a null Picture counts as
                                // no picture.
                                if (uconn.Rows.Count > 0 && uconn.Rows[0][0].ToString() != "")
                                {
                                    img = (byte[]) uconn.Rows[0][0];
                                }

                                var path3 = Context.Server.MapPath("~/images") + "\\nopicture.png";

                                if (uconn.Rows.Count > 0 && uconn.Rows[0][0].ToString() != "")
                                {
                                    img = (byte[]) uconn.Rows[0][0];
                                    // A stored picture is used, keyed by username plus domain; the
                                    // last argument tells ThumbImage whether "adforce" was given.
                                    ThumbImage.Makethumbnail(path, path3, Convert.ToInt32(Context.Request["size"]), img,
                                        username + domain, half, Context.Request["adforce"] != null);
                                }
                                else if (File.Exists(path) || (Context.Request["adforce"] != null &&
                                                               Context.Request["domain"] != null &&
                                                               Context.Request["domain"] != ""))
                                {
                                    // With no stored picture, an existing file, or adforce
                                    // together with a non-empty domain, still goes through
                                    // Makethumbnail, but with empty image data.
                                    ThumbImage.Makethumbnail(path, path3, Convert.ToInt32(Context.Request["size"]), img,
                                        username + domain, half, Context.Request["adforce"] != null);
                                }
                                else
                                {
                                    // Display name for the metro tile: the "name" request value,
                                    // or else the name stored in htblusers for the uid.
                                    string ff = "";
                                    if (Context.Request["name"]==null)
                                    {
                                        var ut = DB.ExecuteDataset("SELECT name FROM htblusers WHERE userid = @p1", true, DB.NewDBParameter("@p1", uid));
                                        if (ut.Rows.Count > 0)
                                        {
                                            ff = Utils.FixDbNull<string>(ut.Rows[0][0]);
                                        }
                                    } else
                                    {
                                        ff = Context.Request["name"];
                                    }

                                    ThumbImage.MakeMetroThumbnail(username, domain, Convert.ToInt32(Context.Request["size"]), half, uid,ff);
                                }
                            }
                            catch
                            {
                            }
                        }
                            #endregion
                        else
                        {
                            // Asset branch: runs only for a non-empty "assetid" when none of the
                            // user request values matched above.
                            if ((Context.Request["assetid"] != null) && (Context.Request["assetid"] != ""))
                            {
                                // Ids containing "\" or "/" are rejected, so nothing is produced
                                // for them.
                                if ((Context.Request["assetid"].Split('\\').Length == 1) &&
                                    (Context.Request["assetid"].ToString().Split('/').Length == 1))
                                {
                                    path2 = General.PathCombine(@"assetpictures", Context.Request["assetid"]);

                                    // Uses the same temp suffix rules as the user picture path.
                                    if (Context.Request["temp"] == "1")
                                        path2 += @"(temp)";
                                    path2 += ".jpg";

                                    if (Context.Request["temp"] == "0")
                                        path2 += "gg";

                                    path2 = Context.Server.MapPath(path2);

                                    var path3 = Context.Server.MapPath("~/images") + "\\noassetpicture.png";
                                    // Asset thumbnails take no half flag and use their own
                                    // no-picture image.
                                    ThumbImage.MakeAssetthumbnail(path2, path3, Convert.ToInt32(Context.Request["size"]),
                                        img, Context.Request["assetid"]);
                                }
                            }
                            else
                            {
                                // With neither user nor asset values, a metro tile is made from
                                // whatever "user" and "name" were given, or from empty strings.
                                ThumbImage.MakeMetroThumbnail(
                                    Context.Request["user"] == null
                                        ? ""
                                        : Context.Request["user"].ToString(CultureInfo.InvariantCulture), "",
                                    Convert.ToInt32(Context.Request["size"]), half, uid, (Context.Request["name"] ?? ""));
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
            }
            // Added on every path, including after a caught error.
            System.Web.HttpContext.Current.Response.AddHeader("Content-Type", "image/jpeg");
                // Sets the last-modified time to one day before the current server time.
                System.Web.HttpContext.Current.Response.Cache.SetLastModified(System.DateTime.Now.AddDays(-1));
        }
    }
}
