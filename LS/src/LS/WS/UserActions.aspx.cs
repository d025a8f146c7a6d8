/*
 * Handles the user page's postbacks and AJAX calls, and picks the work by the request's "action"
 * value inside the single static Load. "deleteuser" removes an AD user row. "imgupload" stores an
 * uploaded picture as a "(temp).jpg" file beside the user's final picture, and "saveuser" later
 * promotes that temp file, edits asset relations and creates or updates the matching helpdesk
 * user. "savehduser" edits a helpdesk user by numeric id and replaces or removes its picture,
 * while "logout" only answers 401. Both picture paths evict entries from Application-level
 * Hashtables of loaded pictures, each under its own Application lock object, and every action
 * except logout checks the EditData permission before doing anything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.IO;
using System.Web.SessionState;
using System.Data.SqlClient;
using LS.WS.Exclude;
using LS.Exceptions;

namespace LS.WS
{
    public class UserActions
    {
        private static bool IsInsideFolder(string path, string folder)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        public static void Load()
        {
            // The handler is cast to Page, so this must run from a WebForms page request.
            // Request["action"] is looked up across the query string, form, cookies and server
            // variables.
            Page page = (Page)System.Web.HttpContext.Current.Handler;
            System.Web.HttpContext ASPcontext = System.Web.HttpContext.Current;
            // Delete runs only on a postback. A plain GET with action=deleteuser falls into the
            // else branch, matches none of its actions and does nothing.
            if ((ASPcontext.Request["action"] == "deleteuser") && page.IsPostBack)
            {
                User.Current().CheckRoleRedirect(LS.Enums.Permission.EditData);

                try
                {
                    // Rows are matched on both name and domain, so the same username in another
                    // domain stays. A successful delete writes no body.
                    DB.ExecuteNonQuery(
                        "DELETE FROM tblADusers WHERE Username=@username AND Userdomain=@userdomain",
                        DB.NewDBParameter("@username", ASPcontext.Request["username"]), DB.NewDBParameter("@userdomain", ASPcontext.Request["userdomain"]));
                }
                catch (Exception er)
                {
                    // Only exceptions whose exact type is CustomException skip the file log,
                    // because their messages are meant for the user. A subclass of CustomException
                    // would still be logged.
                    if (er.GetType() != typeof(CustomException))
                        ErrorLogging.LogToFile(er);

                    // The failure goes back as HTTP 500 with the exception message as the whole
                    // body.
                    ASPcontext.Response.StatusCode = 500;
                    ASPcontext.Response.Write(er.Message);
                }
            }
            else
            {
                string FileName = "";
                // The upload runs inside an iframe. On success it replies with a script for the
                // parent window, and on failure it redirects back to this page with an error
                // parameter.
                if ((ASPcontext.Request["action"] == "imgupload") && page.IsPostBack)
                {
                    User.Current().CheckRoleRedirect(LS.Enums.Permission.EditData);
                    // The page must hold a FileUpload control with ID "FileText". If the control
                    // is missing, the null dereference below lands in the catch block like any
                    // other failure.
                    FileUpload fi = (FileUpload)page.FindControl("FileText");
                    FileName = "";
                    JsReturnObject jro = new JsReturnObject();
                    // Clearing the buffer keeps any page markup already written out of the script
                    // or redirect sent below.
                    ASPcontext.Response.Clear();
                    try
                    {
                        if (fi.PostedFile == null || fi.PostedFile.ContentLength == 0)
                        {
                            throw new CustomException("No file selected.");
                        }

                        // Only the file name's extension is tested, case-insensitively through
                        // ToLower. The bytes are first decoded when saveuser re-saves the temp
                        // file through System.Drawing.
                        string extension = Path.GetExtension(fi.FileName).ToLower();
                        if (extension != ".jpg" && extension != ".png" && extension != ".gif" && extension != ".bmp")
                        {
                            FileName += "Only file extension .jpg, .png, .gif and .bmp are allowed.";
                            throw new CustomException(FileName);
                        }

                        string userpicturesRoot = ASPcontext.Server.MapPath("~/userpictures");
                        string userpicturesFolder = General.PathPrefix() + General.PathCombine("userpictures", ASPcontext.Request["userdomain"]);
                        string userpicpath = ASPcontext.Server.MapPath("~/" + General.PathCombine("userpictures", ASPcontext.Request["userdomain"], ASPcontext.Request["username"]));
                        // Both the per-domain folder and the temp file must resolve inside
                        // ~/userpictures. A username or domain that climbs out with ".." or a
                        // rooted path is rejected here, before any directory is created or file
                        // written.
                        if (!IsInsideFolder(ASPcontext.Server.MapPath(userpicturesFolder) + Path.DirectorySeparatorChar, userpicturesRoot) ||
                            !IsInsideFolder(userpicpath + "(temp).jpg", userpicturesRoot))
                        {
                            throw new CustomException("Invalid user name or domain.");
                        }

                        // The per-domain folder is created by the first upload for that domain.
                        if (!Directory.Exists(ASPcontext.Server.MapPath(userpicturesFolder)))
                        {
                            Directory.CreateDirectory(ASPcontext.Server.MapPath(userpicturesFolder));
                        }

                        // The upload is always stored as "<username>(temp).jpg", whatever its real
                        // format. The shown picture is untouched until saveuser promotes this
                        // file, and the user page deletes a leftover temp file each time it loads.
                        fi.SaveAs(userpicpath + "(temp).jpg");

                        object l;
                        // The lock object and the Hashtable both live in Application state and are
                        // shared by every request. Monitor.Enter with the lockTaken flag lets the
                        // finally block release only a lock that was really acquired.
                        l = System.Web.HttpContext.Current.Application["lock_userpictures"];
                        bool __lockTaken = false;
                        try
                        {
                            System.Threading.Monitor.Enter(l, ref __lockTaken);
                            Hashtable alreadyloadedpics = (Hashtable)System.Web.HttpContext.Current.Application["userpictures"];

                            // explicitly find what we need to remove
                            List<string> klist = new List<string>();
                            // Keys are gathered first and removed in a second loop, because
                            // changing a Hashtable while enumerating it throws
                            // InvalidOperationException.
                            foreach (DictionaryEntry pair in alreadyloadedpics)
                            {
                                // A key is evicted if it contains the lower-cased picture path, or
                                // the username and domain run together. For "jdoe" in "CORP" the
                                // second test looks for "jdoeCORP". Both IndexOf tests are
                                // case-sensitive.
                                if (pair.Key.ToString().IndexOf(userpicpath.ToLowerInvariant()) > -1 ||
                                    pair.Key.ToString().IndexOf(ASPcontext.Request["username"].ToString() + ASPcontext.Request["userdomain"].ToString()) > -1)
                                {
                                    klist.Add(pair.Key.ToString());
                                }
                            }
                            foreach (string key in klist)
                            {
                                alreadyloadedpics.Remove(key);
                            }
                            System.Web.HttpContext.Current.Application["userpictures"] = alreadyloadedpics;
                        }
                        finally
                        {
                            if (__lockTaken) System.Threading.Monitor.Exit(l);
                        }

                        // This runs after the cache entries are dropped. It makes the same call,
                        // with a zero id, that saveuser makes at the end of a save.
                        ThumbImage.ResetUserImage(ASPcontext.Request["userdomain"], ASPcontext.Request["username"], 0);

                        // jro is never filled in this branch, so the parent's closeIframe receives
                        // the object's default JSON.
                        ASPcontext.Response.Write("<script>window.parent.closeIframe(" + jro.GetJson() + ");</script>");
                    }
                    catch (Exception ex)
                    {
                        if (ex.GetType() != typeof(CustomException))
                            ErrorLogging.LogToFile(ex);

                        ASPcontext.Response.Write(ex.Message);

                        // The redirect reloads the upload form with the username and domain
                        // URL-encoded and the exception message passed as the error parameter.
                        ASPcontext.Response.Redirect("UserActions.aspx?action=imgupload&username=" + HttpUtility.UrlEncode(ASPcontext.Request["username"]) +
                                   "&userdomain=" + HttpUtility.UrlEncode(ASPcontext.Request["userdomain"]) +
                                   "&error=" + ex.Message);
                    }
                }
                else if (ASPcontext.Request["action"] == "logout")
                {
                    ASPcontext.Response.Clear();
                    // Logout only clears buffered output and sets status 401. Nothing in the
                    // session or in cookies is changed here.
                    ASPcontext.Response.StatusCode = 401;
                }
                else if (ASPcontext.Request["action"] == "saveuser")
                {
                    User.Current().CheckRoleRedirect(LS.Enums.Permission.EditData);
                    JsReturnObject jro = new JsReturnObject();
                    try
                    {
                        // Same containment test as imgupload, applied to both the final
                        // "<username>.jpg" and the temp file before either is read or deleted.
                        string userpicpath = ASPcontext.Server.MapPath("~/" + General.PathCombine("userpictures", ASPcontext.Request["userdomain"], ASPcontext.Request["username"]));
                        string userpicturesRoot = ASPcontext.Server.MapPath("~/userpictures");
                        if (!IsInsideFolder(userpicpath + ".jpg", userpicturesRoot) || !IsInsideFolder(userpicpath + "(temp).jpg", userpicturesRoot))
                        {
                            throw new CustomException("Invalid user name or domain.");
                        }

                        DataTable dt;
                        // The AD row is read once, before any change. It decides whether relations
                        // are edited and supplies the defaults for a newly created helpdesk user.
                        dt = DB.ExecuteDataset(@"SELECT tblADusers.*, tblADObjects.LastScanned FROM  tblADusers LEFT OUTER JOIN tblADObjects ON tblADusers.ADObjectID = tblADObjects.ADObjectID WHERE (tblADusers.Username = @username) AND (tblADusers.Userdomain = @userdomain)",
                            DB.NewDBParameter("@username", ASPcontext.Request["username"]), DB.NewDBParameter("@userdomain", ASPcontext.Request["userdomain"]));

                        //check giff this email is already used for a helpdesk account
                        DataTable dtMailAccountCheck = DB.ExecuteDataset("SELECT accountid FROM htblemailaccounts WHERE address = @address",
                            DB.NewDBParameter("@address", ASPcontext.Request["email"]));
                        // This rejection comes before any file or row is touched, so an address
                        // already used by a helpdesk mailbox leaves everything as it was.
                        if (dtMailAccountCheck.Rows.Count > 0)
                        {
                            throw new CustomException("This email is already used for a helpdesk email account (" + ASPcontext.Request["email"] + ")!");
                        }

                        // delimg=1 wins over a pending upload. The final picture is deleted, and
                        // any temp file is left for the next page load to remove.
                        if (ASPcontext.Request["delimg"] == "1")
                        {
                            if (System.IO.File.Exists(userpicpath + ".jpg"))
                            {
                                System.IO.File.Delete(userpicpath + ".jpg");
                            }
                        }
                        else if (System.IO.File.Exists(userpicpath + "(temp).jpg"))
                        {
                            if (System.IO.File.Exists(userpicpath + ".jpg"))
                            {
                                System.IO.File.Delete(userpicpath + ".jpg");
                            }

                            System.Drawing.Image img;
                            img = System.Drawing.Image.FromFile(userpicpath + "(temp).jpg");
                            img.Save(userpicpath + ".jpg");
                            // Image.FromFile keeps the source file locked until the image is
                            // disposed, so Dispose must come before the temp file is deleted.
                            img.Dispose();

                            System.IO.File.Delete(userpicpath + "(temp).jpg");
                        }

                        // Relations are edited only for a user with an AD row. A user known only
                        // to the helpdesk skips this block.
                        if (dt.Rows.Count > 0)
                        {
                            // Both lists are comma-separated. Removals are plain RelationIDs, and
                            // additions are triples such as "7;42;3". The first part of each
                            // triple keys the usercomments and startdate form fields.
                            string[] arNewUserRelations = !string.IsNullOrEmpty(ASPcontext.Request["newUserRelations"]) ? ASPcontext.Request["newUserRelations"].Split(',') : new string[0];
                            string[] arRemoveUserRelations = !string.IsNullOrEmpty(ASPcontext.Request["removeUserRelations"]) ? ASPcontext.Request["removeUserRelations"].Split(',') : new string[0];

                            //remove relations
                            if (arRemoveUserRelations.Length > 0)
                            {
                                // Entries that do not parse as integers are skipped without error.
                                foreach (string singleRemoveUserRelation in arRemoveUserRelations)
                                {
                                    int removeRelationID;
                                    bool result = Int32.TryParse(singleRemoveUserRelation, out removeRelationID);
                                    if (result)
                                    {
                                        DB.ExecuteNonQuery(
                                            "DELETE FROM tblAssetUserRelations WHERE RelationID = @RelationID",
                                            DB.NewDBParameter("@RelationID", removeRelationID));
                                    }
                                }
                            }

                            //change comment and startdate of existing relations
                            DataTable assetRelationData = DB.ExecuteDataset("SELECT RelationID FROM tblAssetUserRelations WHERE Username=@un AND Userdomain=@ud",
                                DB.NewDBParameter("@un", ASPcontext.Request["username"]), DB.NewDBParameter("@ud", ASPcontext.Request["userdomain"]));
                            // The relation list is read after the deletions above, so removed
                            // relations are not updated. A relation is updated when either of its
                            // form fields is present. Its start date must then parse exactly in
                            // the user's DateFormat, or ParseExact throws and the save reports an
                            // error, with earlier deletions already done.
                            foreach (DataRow dr in assetRelationData.Rows)
                            {
                                if (ASPcontext.Request["usercomments" + dr["RelationID"]] != null || ASPcontext.Request["startdate" + dr["RelationID"]] != null)
                                {
                                    DB.ExecuteNonQuery(@"UPDATE tblAssetUserRelations SET Comments=@Comments, StartDate=@StartDate
                                            WHERE RelationID=@RelationID",
                                        DB.NewDBParameter("@Comments", ASPcontext.Request["usercomments" + dr["RelationID"]]), DB.NewDBParameter("@RelationID", dr["RelationID"]),
                                        DB.NewDBParameter("@StartDate", DateTime.ParseExact(ASPcontext.Request["startdate" + dr["RelationID"]], User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None)));
                                }
                            }

                            //adding new relations
                            if (arNewUserRelations.Length > 0)
                            {
                                foreach (string singleUserRelation in arNewUserRelations)
                                {
                                    // Each addition splits on ";" into three parts: [0] the form
                                    // key, [1] the AssetID and [2] the relation Type.
                                    string[] relationData = singleUserRelation.Split(";".ToCharArray());
                                    // An addition whose key also appears in the remove list was
                                    // added and removed in the same edit, so it is not inserted.
                                    if (!arRemoveUserRelations.Contains(relationData[0]))
                                    {
                                        // The start date follows the same exact-format rule as
                                        // updates. A failing insert stops the loop, and inserts
                                        // already done stay.
                                        DB.ExecuteNonQuery(
                                          "INSERT INTO tblAssetUserRelations (Username, Userdomain, AssetID, Type, Comments, StartDate) VALUES (@Username, @Userdomain, @AssetID, @type, @Comments, @StartDate)",
                                          DB.NewDBParameter("@Username", ASPcontext.Request["username"]),
                                          DB.NewDBParameter("@Userdomain", ASPcontext.Request["userdomain"]),
                                          DB.NewDBParameter("@AssetID", relationData[1]),
                                          DB.NewDBParameter("@type", relationData[2]),
                                          DB.NewDBParameter("@Comments", ASPcontext.Request["usercomments" + relationData[0]]),
                                          DB.NewDBParameter("@StartDate", DateTime.ParseExact(ASPcontext.Request["startdate" + relationData[0]], User.Current().DateFormat, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None)));
                                    }
                                }
                            }
                        }


                        //create or update helpdesk user --------------------------------------------------
                        DataTable dt2;
                        // The helpdesk user is looked up by domain and name, not by email.
                        dt2 = DB.ExecuteDataset("SELECT userid FROM htblusers WHERE userdomain = @p1 AND username = @p2",
                            DB.NewDBParameter("@p1", ASPcontext.Request["userdomain"]), DB.NewDBParameter("@p2", ASPcontext.Request["username"]));

                        int userid = 0;
                        // A helpdesk user is created only when none exists and makehd is "1". If
                        // neither holds, userid stays 0 and the update block below is skipped.
                        if (dt2.Rows.Count == 0 && ASPcontext.Request["makehd"].ToString() == "1")
                        {
                            //create
                            string username;
                            if (dt.Rows.Count > 0 && dt.Rows[0]["Displayname"] != DBNull.Value && (string)dt.Rows[0]["Displayname"] != "")
                            {
                                username = (string)dt.Rows[0]["Displayname"];
                            }
                            else
                            {
                                username = ASPcontext.Request["userdomain"] + @"\" + ASPcontext.Request["username"];
                            }

                            // The insert carries only the name fields and returns the new userid.
                            // The statement below then copies the contact details onto that row.
                            DB.ExecuteInsert("INSERT INTO htblusers(username, userdomain, name) VALUES(@p1,@p2,@p3)", out userid,
                                DB.NewDBParameter("@p1", ASPcontext.Request["username"]),
                                DB.NewDBParameter("@p2", ASPcontext.Request["userdomain"]),
                                DB.NewDBParameter("@p3", username));

                            // Contact details come from the AD row read earlier, or are "" when
                            // the user has no AD row. The address joins Street, Zip and City with
                            // spaces: "Main St 1", "1000" and "Brussels" give "Main St 1 1000
                            // Brussels".
                            DB.ExecuteNonQuery(
                                "UPDATE htblusers SET name = @p0, email = @p1, upn = @p2, description = @p3, telephone = @p4, fax = @p5, mobile = @p6, company = @p7, department = @p8, address = @p9 WHERE userid = @p10",
                                 DB.NewDBParameter("@p0", username), DB.NewDBParameter("@p1", dt.Rows.Count == 0 ? "" : dt.Rows[0]["Email"]),
                                 DB.NewDBParameter("@p2", dt.Rows.Count == 0 ? "" : dt.Rows[0]["UPN"]), DB.NewDBParameter("@p3", dt.Rows.Count == 0 ? "" : dt.Rows[0]["Description"]),
                                 DB.NewDBParameter("@p4", dt.Rows.Count == 0 ? "" : dt.Rows[0]["Telephone"]), DB.NewDBParameter("@p5", dt.Rows.Count == 0 ? "" : dt.Rows[0]["Fax"]),
                                 DB.NewDBParameter("@p6", dt.Rows.Count == 0 ? "" : dt.Rows[0]["Mobile"]), DB.NewDBParameter("@p7", dt.Rows.Count == 0 ? "" : dt.Rows[0]["Company"]),
                                 DB.NewDBParameter("@p8", dt.Rows.Count == 0 ? "" : dt.Rows[0]["Department"]),
                                 DB.NewDBParameter("@p9", dt.Rows.Count == 0 ? "" : (dt.Rows[0]["Street"] + " " + dt.Rows[0]["Zip"] + " " + dt.Rows[0]["City"])),
                                 DB.NewDBParameter("@p10", userid));
                        }
                        else if (dt2.Rows.Count > 0)
                        {
                            // The existing helpdesk user's id is read as text and parsed.
                            userid = int.Parse(dt2.Rows[0][0].ToString());
                        }

                        //update
                        if (userid > 0)
                        {
                            // The AD details are read again just before the update. For every
                            // field whose lock flag is not posted, they override the posted value.
                            DataTable dtCurrentDetails = new DataTable();
                            dtCurrentDetails = DB.ExecuteDataset(
                            @"SELECT Displayname, Email, UPN, Description, Telephone, Fax, Mobile, Company, Department, Street, Zip, City, Country FROM tblADusers 
                                                                WHERE Username=@unm AND Userdomain=@dom",
                            DB.NewDBParameter("@unm", ASPcontext.Request["username"]), DB.NewDBParameter("@dom", ASPcontext.Request["userdomain"]));

                            //email check
                            if (!string.IsNullOrWhiteSpace(ASPcontext.Request["email"]) || dtCurrentDetails.Rows.Count > 0)
                            {
                                // The address checked is the posted email, or the AD email when
                                // none was posted, compared against every other helpdesk user.
                                // This runs after the picture and relation changes above, so a
                                // throw here leaves those changes in place.
                                DataTable dtEmailCheck = DB.ExecuteDataset(
                                    "SELECT userid FROM htblusers WHERE email = @p1 AND userid <> @p2",
                                    DB.NewDBParameter("@p1", ASPcontext.Request["email"] != "" ? ASPcontext.Request["email"] : dtCurrentDetails.Rows[0]["Email"].ToString()),
                                    DB.NewDBParameter("@p2", userid));

                                if (dtEmailCheck.Rows.Count > 0)
                                {
                                    throw new CustomException("This E-mail is already in use by another user.");
                                }
                            }

                            object requestEmail;

                            if (ASPcontext.Request["emailLock"] == null && dtCurrentDetails.Rows.Count > 0 && dtCurrentDetails.Rows[0]["Email"].ToString() != "")
                            {
                                requestEmail = dtCurrentDetails.Rows[0]["Email"].ToString();
                            }
                            else if (!string.IsNullOrWhiteSpace(ASPcontext.Request["email"]))
                            {
                                requestEmail = ASPcontext.Request["email"];
                            }
                            else
                            {
                                requestEmail = DBNull.Value;
                            }
                            // Each text field except info follows the email rule: if its lock
                            // field is not posted and AD has a value, the AD value is stored,
                            // otherwise the posted value. The address uses AD when any of Street,
                            // Zip or City is set. Lock columns store 1 when the lock field is
                            // posted with any value and 0 when it is absent. The row is matched by
                            // username and domain.
                            DB.ExecuteNonQuery(
                                @"UPDATE htblusers SET email = @p1, name = @p2, description = @p3, address = @p4, telephone = @p5, mobile = @p6, fax = @p7, company = @p8, department = @p9, 
                                                info = @p10, nameLock = @p13, descriptionLock = @p14, addressLock = @p15, telephoneLock = @p16, mobileLock = @p17, faxLock = @p18, 
                                                companyLock = @p19, departmentLock = @p20, emailLock = @p21 WHERE username = @p11 AND userdomain = @p12",
                                DB.NewDBParameter("@p1", requestEmail),
                                DB.NewDBParameter("@p2", ASPcontext.Request["nameLock"] == null && dtCurrentDetails.Rows.Count > 0 && dtCurrentDetails.Rows[0]["Displayname"].ToString() != "" ? dtCurrentDetails.Rows[0]["Displayname"].ToString() : ASPcontext.Request["name"]),
                                DB.NewDBParameter("@p3", ASPcontext.Request["descriptionLock"] == null && dtCurrentDetails.Rows.Count > 0 && dtCurrentDetails.Rows[0]["Description"].ToString() != "" ? dtCurrentDetails.Rows[0]["Description"].ToString() : ASPcontext.Request["description"]),
                                DB.NewDBParameter("@p4", ASPcontext.Request["addressLock"] == null && dtCurrentDetails.Rows.Count > 0 && (dtCurrentDetails.Rows[0]["Street"].ToString() != "" || dtCurrentDetails.Rows[0]["Zip"].ToString() != "" || dtCurrentDetails.Rows[0]["City"].ToString() != "") ? dtCurrentDetails.Rows[0]["Street"] + " " + dtCurrentDetails.Rows[0]["Zip"] + " " + dtCurrentDetails.Rows[0]["City"] : ASPcontext.Request["address"]),
                                DB.NewDBParameter("@p5", ASPcontext.Request["telephoneLock"] == null && dtCurrentDetails.Rows.Count > 0 && dtCurrentDetails.Rows[0]["Telephone"].ToString() != "" ? dtCurrentDetails.Rows[0]["Telephone"].ToString() : ASPcontext.Request["telephone"]),
                                DB.NewDBParameter("@p6", ASPcontext.Request["mobileLock"] == null && dtCurrentDetails.Rows.Count > 0 && dtCurrentDetails.Rows[0]["Mobile"].ToString() != "" ? dtCurrentDetails.Rows[0]["Mobile"].ToString() : ASPcontext.Request["mobile"]),
                                DB.NewDBParameter("@p7", ASPcontext.Request["faxLock"] == null && dtCurrentDetails.Rows.Count > 0 && dtCurrentDetails.Rows[0]["Fax"].ToString() != "" ? dtCurrentDetails.Rows[0]["Fax"].ToString() : ASPcontext.Request["fax"]),
                                DB.NewDBParameter("@p8", ASPcontext.Request["companyLock"] == null && dtCurrentDetails.Rows.Count > 0 && dtCurrentDetails.Rows[0]["Company"].ToString() != "" ? dtCurrentDetails.Rows[0]["Company"].ToString() : ASPcontext.Request["company"]),
                                DB.NewDBParameter("@p9", ASPcontext.Request["departmentLock"] == null && dtCurrentDetails.Rows.Count > 0 && dtCurrentDetails.Rows[0]["Department"].ToString() != "" && dtCurrentDetails.Rows[0]["Department"].ToString() != "" ? dtCurrentDetails.Rows[0]["Department"].ToString() : ASPcontext.Request["department"]),
                                DB.NewDBParameter("@p10", ASPcontext.Request["info"]),
                                DB.NewDBParameter("@p11", ASPcontext.Request["username"]),
                                DB.NewDBParameter("@p12", ASPcontext.Request["userdomain"]),
                                DB.NewDBParameter("@p13", ASPcontext.Request["nameLock"] == null ? 0 : 1),
                                DB.NewDBParameter("@p14", ASPcontext.Request["descriptionLock"] == null ? 0 : 1),
                                DB.NewDBParameter("@p15", ASPcontext.Request["addressLock"] == null ? 0 : 1),
                                DB.NewDBParameter("@p16", ASPcontext.Request["telephoneLock"] == null ? 0 : 1),
                                DB.NewDBParameter("@p17", ASPcontext.Request["mobileLock"] == null ? 0 : 1),
                                DB.NewDBParameter("@p18", ASPcontext.Request["faxLock"] == null ? 0 : 1),
                                DB.NewDBParameter("@p19", ASPcontext.Request["companyLock"] == null ? 0 : 1),
                                DB.NewDBParameter("@p20", ASPcontext.Request["departmentLock"] == null ? 0 : 1),
                                DB.NewDBParameter("@p21", ASPcontext.Request["emailLock"] == null ? 0 : 1)
                            );

                            // Runs only when a helpdesk user already existed or was just created,
                            // after its row is updated.
                            LS.Controllers.ClientController.UpdateClient(userid);
                        }

                        // Runs on every save that gets this far, whether or not a helpdesk user
                        // was touched.
                        ThumbImage.ResetUserImage(ASPcontext.Request["userdomain"], ASPcontext.Request["username"], 0);
                    }
                    catch (Exception er)
                    {
                        if (er.GetType() != typeof(CustomException))
                            ErrorLogging.LogToFile(er);

                        // Errors go back inside the JSON body with HTTP 200, so the caller must
                        // check Error and Emsg rather than the status code.
                        jro.Error = true;
                        jro.Emsg = er.Message;
                    }
                    ASPcontext.Response.Write(jro.GetJson());
                }
                else if (ASPcontext.Request["action"] == "savehduser")
                {
                    User.Current().CheckRoleRedirect(LS.Enums.Permission.EditData);
                    JsReturnObject jro = new JsReturnObject();
                    try
                    {
                        //check giff this email is already used for a helpdesk account
                        DataTable dtMailAccountCheck = DB.ExecuteDataset("SELECT accountid FROM htblemailaccounts WHERE address = @address",
                            DB.NewDBParameter("@address", ASPcontext.Request["email"]));
                        if (dtMailAccountCheck.Rows.Count > 0)
                        {
                            throw new CustomException("This email is already used for a helpdesk email account (" + ASPcontext.Request["email"] + @")!");
                        }

                        // uid must be an integer; a missing or malformed value throws and is
                        // reported through the JSON error. If no row has this id, the field update
                        // is skipped, but the picture handling below still runs.
                        int id = Int32.Parse(ASPcontext.Request["uid"]);
                        if (DB.ExecuteDataset("SELECT userid FROM htblusers WHERE userid = @p1", DB.NewDBParameter("@p1", id)).Rows.Count > 0)
                        {
                            // Unlike saveuser, posted values are stored as sent, with no AD
                            // override and no lock flags.
                            DataTable dtEmailCheck = DB.ExecuteDataset("SELECT userid FROM htblusers WHERE email = @p1 AND userid <> @p2",
                                DB.NewDBParameter("@p1", ASPcontext.Request["email"]),
                                DB.NewDBParameter("@p2", id));
                            if (dtEmailCheck.Rows.Count > 0)
                            {
                                throw new CustomException("This E-mail is already in use by another user.");
                            }

                            DB.ExecuteNonQuery(
                                "UPDATE htblusers SET email = @p1, name = @p2, description = @p3, address = @p4, telephone = @p5, mobile = @p6, fax = @p7, company = @p8, department = @p9, info = @p10 WHERE userid = @p11",
                                DB.NewDBParameter("@p1", ASPcontext.Request["email"]),
                                DB.NewDBParameter("@p2", ASPcontext.Request["name"]),
                                DB.NewDBParameter("@p3", ASPcontext.Request["description"]),
                                DB.NewDBParameter("@p4", ASPcontext.Request["address"]),
                                DB.NewDBParameter("@p5", ASPcontext.Request["telephone"]),
                                DB.NewDBParameter("@p6", ASPcontext.Request["mobile"]),
                                DB.NewDBParameter("@p7", ASPcontext.Request["fax"]),
                                DB.NewDBParameter("@p8", ASPcontext.Request["company"]),
                                DB.NewDBParameter("@p9", ASPcontext.Request["department"]),
                                DB.NewDBParameter("@p10", ASPcontext.Request["info"]),
                                DB.NewDBParameter("@p11", id));
                        }

                        // picture=1 expects a temp file named after the logged-in user's UserID,
                        // not the edited user's id, and copies it over "<id>.jpg" with overwrite
                        // on. If the temp file is missing, File.Copy throws into the catch block.
                        if (ASPcontext.Request["picture"] == "1")
                        {
                            //thumbnails version number count
                            if (ASPcontext.Application["UserThumbnailVersions"] == null)
                            {
                                ASPcontext.Application["UserThumbnailVersions"] = new Dictionary<string, int>();
                            }
                            string userkey = ASPcontext.Server.MapPath("~/helpdesk/pictures\\" + id + ".jpg");

                            string userKeyTemp = ASPcontext.Server.MapPath("~/helpdesk/pictures\\" + User.Current().UserID + "(temp).jpg");

                            File.Copy(userKeyTemp, userkey, true);

                            File.Delete(userKeyTemp);
                        }
                        else if (ASPcontext.Request["delimg"] == "1")
                        {
                            //empty the picture, cancel user selection
                            File.Delete(ASPcontext.Server.MapPath("~/helpdesk/pictures\\" + id + ".jpg"));
                        }

                        if (ASPcontext.Request["picture"] == "1" || ASPcontext.Request["delimg"] == "1")
                        {
                            // Every cache key containing "<id>.jpg" is dropped, for example
                            // "42.jpg" for id 42, whatever domain the key belongs to.
                            string keypart = id + ".jpg";
                            object l;
                            l = System.Web.HttpContext.Current.Application["lock_hduserpictures"];
                            bool __lockTaken = false;
                            try
                            {
                                System.Threading.Monitor.Enter(l, ref __lockTaken);
                                Hashtable alreadyloadedpics = (Hashtable)System.Web.HttpContext.Current.Application["hduserpictures"];

                                // remove all is because we don't know the domain here and no other administration page is available. So only the user might have more instances per domain, but we accept this.
                                // explicitly find what we need to remove
                                List<string> klist = new List<string>();
                                foreach (DictionaryEntry pair in alreadyloadedpics)
                                {
                                    if (pair.Key.ToString().IndexOf(keypart) > -1)
                                    {
                                        klist.Add(pair.Key.ToString());
                                    }
                                }
                                foreach (string key in klist)
                                {
                                    alreadyloadedpics.Remove(key);
                                }
                                System.Web.HttpContext.Current.Application["hduserpictures"] = alreadyloadedpics;
                            }
                            finally
                            {
                                if (__lockTaken) System.Threading.Monitor.Exit(l);
                            }
                        }
                        // The reset is keyed by the helpdesk id, with an empty domain and name.
                        ThumbImage.ResetUserImage("", "", id);

                        LS.Controllers.ClientController.UpdateClient(id);
                    }
                    catch (Exception er)
                    {
                        if (er.GetType() != typeof(CustomException))
                            ErrorLogging.LogToFile(er);

                        jro.Error = true;
                        jro.Emsg = er.Message;
                    }
                    ASPcontext.Response.Write(jro.GetJson());
                }
            }
        }
    }
}
