/*
 * Request handlers that read values from the current HttpContext and write one reply into the
 * response. Most of them build a JsReturnObject and work inside a try block. Any exception is
 * logged to file and sets Error and Emsg on that object, and the handler then writes its JSON once
 * at the end. The handlers turn an uploaded editor image into a base64 data URI, save an agent's
 * footer with its embedded images, and change the priority of many tickets with an optional SLA
 * recalculation. Others shift a pair of dates, link an asset to a ticket, look up an attachment
 * icon, and edit a client's contact fields and picture. Shared state lives in Application: the
 * hdsetup table and two picture hashtables, each guarded by a lock object that is also stored
 * there.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web;
using LS.Controllers;
using LS.Models;
using System.Drawing;
using System.Globalization;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace LS.WS
{
    public partial class HelpdeskActions
    {
        /// <summary>
        /// Only the first posted file is read. The reply is a div with id image that holds "0" for
        /// a refused extension, an empty string when the file name is empty, or
        /// "name|||data:image/type;base64,…". Example: "C:\img\Logo.JPG" gives filetype "jpg",
        /// which is mapped to "jpeg", so the reply is "Logo.JPG|||data:image/jpeg;base64,…".
        /// </summary>
        private static void CleditorImgUpload()
        {
            HttpContext context = HttpContext.Current;
            // The code assumes at least one file was posted, because index 0 is read with no count
            // check.
            HttpFileCollection uploadFiles = context.Request.Files;
            string returnvalue = "";
            // The using block disposes the upload stream on every exit, including the early return
            // for a refused extension.
            using (System.IO.Stream theInput = uploadFiles[0].InputStream)
            {
                // With an empty file name, returnvalue stays empty and an empty div is written at
                // the end.
                if (uploadFiles[0].FileName != "")
                {
                    // only png, gif, bmp, jpeg/jpg and ico allowed
                    String filetype = uploadFiles[0].FileName.Substring(uploadFiles[0].FileName.LastIndexOf(".") + 1).ToLower();
                    // The extension is the text after the last dot, lowercased. A name with no dot
                    // gives index -1, plus 1, so the whole name is taken and then refused. The
                    // listed types are kept; "jpg" becomes "jpeg" so the MIME type reads
                    // image/jpeg; anything else is blanked. Example: "a.tif" becomes "" and is
                    // refused.
                    if (filetype != "png" && filetype != "gif" && filetype != "bmp" && filetype != "jpeg" && filetype != "ico")
                        if (filetype == "jpg")
                            filetype = "jpeg";
                        else
                            filetype = "";
                    // A blank type means the file is refused, so "0" is written and the method
                    // returns before the stream is read.
                    if (filetype == "")
                    {
                        returnvalue = "0";
                        context.Response.Write("<div id=\"image\">" + returnvalue + "</div>");
                        return;
                    }
                    String filename = uploadFiles[0].FileName;
                    // The posted name can carry a client-side path, and only the last backslash
                    // segment is kept. Because the test is "> 0", a backslash at position 0 leaves
                    // the name unchanged.
                    if (filename.LastIndexOf("\\") > 0)
                        filename = filename.Substring(filename.LastIndexOf("\\") + 1);

                    using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                    {
                        // The whole file is buffered in memory and encoded, and base64 makes the
                        // output about four thirds the file size.
                        theInput.CopyTo(ms);
                        returnvalue = filename + "|||" + "data:image/" + filetype + ";base64," + Convert.ToBase64String(ms.ToArray());
                    }
                }
            }
            // This write is reached both on success and when the file name is empty.
            context.Response.Write("<div id=\"image\">" + returnvalue + "</div>");
        }

        /// <summary>
        /// Takes the posted footer HTML and pulls its embedded images out through
        /// ParseNonNoteImages. It saves them as footer attachments and swaps each placeholder key
        /// in the text for the value SaveTextAttachments returns. The final text is then stored for
        /// the current agent and agent options are refreshed.
        /// </summary>
        private static void ChangeFooter()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            Exclude.JsReturnObject jsreturnobject = new Exclude.JsReturnObject();
            try
            {
                string footertext = context.Request["footertext"]; 

                // The text is passed by ref, so this call can rewrite it; the returned images go
                // into the attachment dictionary under the Dragged key.
                var dictAttachments = GlobalActions.ParseNonNoteImages(ref footertext, Enums.TextType.Footer, User.Current().UserID);

                var typeAttachment = Enums.TextType.Footer;
                var dict = new System.Collections.Generic.Dictionary<Enums.TextAttachments, object>()
                {
                     {Enums.TextAttachments.Dragged, dictAttachments}
                };
                // Each returned pair replaces every occurrence of its key in the footer text, in
                // the order the pairs are enumerated.
                foreach (KeyValuePair<string, string> item in GlobalActions.SaveTextAttachments(typeAttachment, dict, User.Current().UserID))
                {
                    footertext = footertext.Replace(item.Key, item.Value);
                }


                // Sanitizing runs after the replacements, so it sees the final text with the
                // attachment values in place. The row is chosen by the current user's AgentID.
                DB.ExecuteNonQuery("UPDATE htblagents SET footer = @p1 WHERE agentid = @p2", DB.NewDBParameter("@p1", Vereyon.Web.HtmlSanitizer.SanitizeHtml(footertext)), DB.NewDBParameter("@p2", User.Current().AgentID));
                // This runs only after the UPDATE has succeeded; if the UPDATE throws, control
                // goes straight to the catch and no refresh is signalled.
                UpdateController.Update(Enums.UpdateItem.AgentOptions);
            }
            catch (Exception ex)
            {
                // On failure the exception message goes back to the client in Emsg with Error set,
                // and the JSON is still written below.
                ErrorLogging.LogToFile(ex, "");
                jsreturnobject.Error = true;
                jsreturnobject.Emsg = ex.Message;
            }
            page.Response.Write(jsreturnobject.GetJson());
        }

        /// <summary>
        /// Works in two passes over the posted ticket ids. The first pass checks edit rights on
        /// every ticket, and any refusal aborts before anything is changed. The second pass sets
        /// the priority, writes history, optionally recalculates the SLA and clears notifications.
        /// The reply carries the encoded priority name and colour, and Emsg is "1" or "0" for
        /// whether the SLA was recalculated.
        /// </summary>
        private static void ChangePriorities()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            Exclude.JsReturnObject jsreturnobject = new Exclude.JsReturnObject();
            try
            {
                System.Web.Script.Serialization.JavaScriptSerializer jss = new System.Web.Script.Serialization.JavaScriptSerializer();
                // The request key is itself computed: Translator.Do("Alter") with its first letter
                // uppercased. Its value is a JSON object whose keys are ticket ids; the values are
                // not used.
                System.Collections.Generic.Dictionary<string, string> set = jss.Deserialize<System.Collections.Generic.Dictionary<string, string>>(context.Request[Strings.UCaseFirst(Translator.Do("Alter"))]);
                // A missing or non-numeric priority throws here, which is caught and reported
                // before any ticket is touched.
                int priority = int.Parse(context.Request["priority"]);
                
                System.Text.StringBuilder tickets = new System.Text.StringBuilder();
                bool hasRight = true;
                // Check whether the security rights are ok
                foreach (KeyValuePair<string, string> item in set)
                {
                    // Every key must parse as an integer, so one bad key throws before any update
                    // is made.
                    int ticketid = int.Parse(item.Key);

                    if (!TicketController.HasEditRights(ticketid))
                    {
                        // Denied ids are collected so that one message names all of them rather
                        // than only the first.
                        tickets.Append("#" + ticketid + ", ");
                        hasRight = false;
                    }
                }

                // Example: tickets 5 and 9 are denied, giving "#5, #9, ", which is trimmed to "#5,
                // #9" in the message.
                if (!hasRight) throw new Exceptions.CustomException("You have no edit rights to ticket: " + tickets.ToString().TrimEnd(',', ' '), "");

                foreach (KeyValuePair<string, string> item in set)
                {
                    // The ticket id is passed here as the raw string key, while the history and
                    // cache calls parse it to an int.
                    DB.ExecuteNonQuery("UPDATE htblticket SET priority = @p1 WHERE ticketid = @p2", DB.NewDBParameter("@p1", priority), DB.NewDBParameter("@p2", item.Key));
                    var historydict = new System.Collections.Generic.Dictionary<Enums.HistoryItem, object>()
                        {
                             {Enums.HistoryItem.AgentID, User.Current().AgentID},
                             {Enums.HistoryItem.Status, 1}
                        };
                    // A PriorityChanged history entry is written for each ticket, whether or not
                    // the SLA is recalculated.
                    HistoryController.InsertHistory(Enums.HistoryType.PriorityChanged, int.Parse(item.Key), historydict);

                    // The SLA is recalculated only when the checkbox value is exactly "on"; the
                    // nowdate checkbox is passed on as a bool in the same way.
                    if (context.Request["recalculatesla"] == "on")
                    {
                        // recalculate the SLA based on current settings
                        SetTicketsSLA(
                            DB.ExecuteDataset(@"SELECT htblticket.ticketid, htblticket.subject, htblticket.tickettypeid, htblticket.date, htblticket.ticketstateid, htblticket.priority, htblticket.sourceid, htblticket.fromuserid, htblusers.company, htblusers.department,
                                    GETDATE() AS datenow, htblticket.slaname, htblticket.slainitial, htblticket.slaresolved FROM htblticket INNER JOIN htblusers ON htblticket.fromuserid = htblusers.userid WHERE ticketid = @p1", DB.NewDBParameter("@p1", item.Key)),
                            context.Request["nowdate"] == "on"
                        );

                        // add historys
                        string slaoldname = DB.ExecuteScalar("SELECT slaname FROM htblticket WHERE ticketid = @p1", DB.NewDBParameter("@p1", item.Key)).ToString();
                        // The slaname read here comes after SetTicketsSLA has run, so it is the
                        // name now stored. A TicketSLAchanged history entry is written only when
                        // that name is not empty.
                        if (slaoldname != "")
                        {
                            historydict = new System.Collections.Generic.Dictionary<Enums.HistoryItem, object>()
                            {
                                 {Enums.HistoryItem.AgentID, User.Current().AgentID},
                                 {Enums.HistoryItem.Action, slaoldname},
                                 {Enums.HistoryItem.Status, 1}
                            };
                            HistoryController.InsertHistory(Enums.HistoryType.TicketSLAchanged, int.Parse(item.Key), historydict);
                        }
                    }

                    // remove unread memo
                    User.Current().Cache.RemoveNotificationByTicketid(int.Parse(item.Key), Enums.HistoryType.None);

                }
                // get the priority
                DB.ExecuteDataset("SELECT name, color FROM htblpriorities WHERE priority = @p1", DB.NewDBParameter("@p1", priority));
                // The reply uses the cached priority, with its translated name HTML-encoded for
                // display.
                Priority selectedPriority = PriorityController.GetCachedPriority(priority);
                jsreturnobject.AddedRows.Add(new string[] { page.Server.HtmlEncode(selectedPriority.GetNameTranslation()), selectedPriority.Color });
                // Emsg doubles as a flag so the client can tell whether SLA values changed.
                jsreturnobject.Emsg = context.Request["recalculatesla"] == "on" ? "1" : "0";
            }
            catch (Exception ex)
            {
                // An exception in the second loop stops it there, and tickets processed before it
                // keep their new priority and history.
                ErrorLogging.LogToFile(ex, "");
                jsreturnobject.Error = true;
                jsreturnobject.Emsg = ex.Message;
            }
            page.Response.Write(jsreturnobject.GetJson());
        }

        /// <summary>
        /// Both posted dates must match the user's DateFormat exactly. Both are shifted by the same
        /// amount: "1m" and "2m" add calendar months, and any other value is read as a whole number
        /// of minutes. Example: min "90" moves both dates forward by an hour and a half.
        /// </summary>
        internal static void AutoEndDate()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            Exclude.JsReturnObject jsreturnobject = new Exclude.JsReturnObject();
            try
            {
                // ParseExact with the invariant culture throws FormatException on any mismatch,
                // which is reported through the catch.
                DateTime mindate = DateTime.ParseExact(context.Request["date"], User.Current().DateFormat, CultureInfo.InvariantCulture);
                DateTime mindate2 = DateTime.ParseExact(context.Request["date2"], User.Current().DateFormat, CultureInfo.InvariantCulture);
                // These initial values are overwritten by every branch of the switch.
                DateTime date = new DateTime();
                DateTime date2 = new DateTime();

                string min = context.Request["min"];
                switch (min)
                {
                    case "1m":
                        // AddMonths keeps the day of the month where it can; otherwise it uses the
                        // last day of the target month, so the 31st plus one month can land on the
                        // 30th.
                        date = mindate.AddMonths(1);
                        date2 = mindate2.AddMonths(1);
                        break;
                    case "2m":
                        date = mindate.AddMonths(2);
                        date2 = mindate2.AddMonths(2);
                        break;
                    default:
                        // A negative number moves both dates backward, and a non-numeric value
                        // throws and is reported as an error.
                        date = mindate.AddMinutes(int.Parse(context.Request["min"]));
                        date2 = mindate2.AddMinutes(int.Parse(context.Request["min"]));
                        break;
                }
                // Both results go back in the same user format as a single row of two strings.
                jsreturnobject.AddedRows.Add(new string[] { date.ToString(User.Current().DateFormat), date2.ToString(User.Current().DateFormat) });
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "");
                jsreturnobject.Error = true;
                jsreturnobject.Emsg = ex.Message;
            }
            page.Response.Write(jsreturnobject.GetJson());

        }

        /// <summary>
        /// Looks up the extension as a key under HKEY_CLASSES_ROOT and returns its "Content Type"
        /// value. The result is an empty string when the key or the value is missing. The extension
        /// must be written the way the registry names it, with its leading dot, e.g. ".png", and
        /// the result depends on the server's registry.
        /// </summary>
        internal static string GetMimeType(string extension)
        {

            string mime = string.Empty;

            Microsoft.Win32.RegistryKey regkey = Microsoft.Win32.Registry.ClassesRoot.OpenSubKey(extension);

            if (regkey != null)
            {
                string contenttype = (string)regkey.GetValue("Content Type");
                if (contenttype != null)
                {
                    mime = contenttype;
                }
            }

            return mime;
        }

        /// <summary>
        /// Links an asset to a ticket once: the link is inserted only when no row exists yet, and
        /// an AssetAdded history entry is written with it. A repeat request gets Emsg
        /// "alreadyadded" with no error flag.
        /// </summary>
        private static void AddAssetToTicket()
        {
            Exclude.JsReturnObject jsreturnobject = new Exclude.JsReturnObject();
            int tid;
            var page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            try
            {
                int id = int.Parse(context.Request["id"]);
                tid = int.Parse(context.Request["tid"]);

                // The first row of the application-wide hdsetup table holds the settings, which
                // are compared as the text "True".
                System.Data.DataTable hdsetup = (System.Data.DataTable)context.Application["hdsetup"];
                Enums.TicketAccessType ticketaccess = TicketController.GetTicketAccess(tid);

                bool selectAllowed;
                // if unrelated or samelocation tickets are selectable, no limitation , otherwise agents only
                if (hdsetup.Rows[0]["selectunrelated"].ToString() == "True" ||
                    hdsetup.Rows[0]["selectsamelocation"].ToString() == "True")
                {
                    selectAllowed = ticketaccess == Enums.TicketAccessType.None || ticketaccess == Enums.TicketAccessType.AgentAccess;
                }
                else
                {
                    selectAllowed = ticketaccess == Enums.TicketAccessType.AgentAccess;
                }

                // A refused request ends the response here, before the duplicate check or any
                // insert.
                if (!selectAllowed) page.Response.End();

                // The count of existing link rows for this ticket and asset pair decides between
                // inserting and reporting a duplicate.
                int cnt = DB.ExecuteDataset("SELECT ticketid FROM htblticketasset WHERE ticketid = @tid AND assetid = @assetid", DB.NewDBParameter("@assetid", id), DB.NewDBParameter("@tid", tid)).Rows.Count;
                if (cnt == 0)
                {
                    DB.ExecuteNonQuery("INSERT INTO htblticketasset(ticketid,assetid) VALUES(@tid,@assetid)", DB.NewDBParameter("@assetid", id), DB.NewDBParameter("@tid", tid));

                    var dict = new System.Collections.Generic.Dictionary<Enums.HistoryItem, object>()
                        {
                             {Enums.HistoryItem.AssetID, id},
                             {Enums.HistoryItem.Status, 1}
                        };
                    HistoryController.InsertHistory(Enums.HistoryType.AssetAdded, tid, dict);
                }
                else
                {
                    // A duplicate sets only Emsg, so the client gets a normal, non-error reply
                    // that carries this marker.
                    jsreturnobject.Emsg = "alreadyadded";
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "");
                jsreturnobject.Error = true;
                jsreturnobject.Emsg = ex.Message;
            }
            page.Response.Write(jsreturnobject.GetJson());
        }

        private static void GetAttachmentIcon()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            Exclude.JsReturnObject jsreturnobject = new Exclude.JsReturnObject();
            try
            {
                // Emsg carries the icon General.GetIcon returns for the posted file name.
                jsreturnobject.Emsg = General.GetIcon(context.Request["file"]);
                // The teller value is echoed back unchanged as a row, but only when it was posted.
                if (context.Request["teller"] != null) jsreturnobject.AddedRows.Add(new string[] { context.Request["teller"] });
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex, "");
                jsreturnobject.Error = true;
                jsreturnobject.Emsg = ex.Message;
            }
            page.Response.Write(jsreturnobject.GetJson());
        }

        /// <summary>
        /// Updates a client's contact fields, lock flags and picture. It first settles the email,
        /// either posted or taken from AD, and checks that email is unique. It then handles picture
        /// deletion or replacement and evicts the matching cache entries under their locks. After
        /// that it writes the row so that AD values win unless a field is locked. Last it logs
        /// history on the ticket, replies with the name, email and picture, and refreshes the
        /// client cache.
        /// </summary>
        private static void EditTickClient()
        {
            var page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            Exclude.JsReturnObject jsreturnobject = new Exclude.JsReturnObject();
            try
            {
                int id = int.Parse(context.Request["id"]);
                int tid = int.Parse(context.Request["tid"]);

                // pull all fields from tickclient.ascx
                string desc = context.Request["description"];
                string address = context.Request["address"];
                string telephone = context.Request["telephone"];
                string mobile = context.Request["mobile"];
                string fax = context.Request["fax"];
                string company = context.Request["company"];
                string department = context.Request["department"];
                string picture = context.Request["picture"];
                string displayname = context.Request["displayname"];
                string email = context.Request["email"];
                string info = context.Request["info"];

                // Each lock flag is 1 when the field is present in the request at all, whatever
                // its value, and 0 when it is absent.
                int namelock = context.Request["namelock"] == null ? 0 : 1;
                int descriptionlock = context.Request["descriptionlock"] == null ? 0 : 1;
                int addresslock = context.Request["addresslock"] == null ? 0 : 1;
                int telephonelock = context.Request["telephonelock"] == null ? 0 : 1;
                int mobilelock = context.Request["mobilelock"] == null ? 0 : 1;
                int faxlock = context.Request["faxlock"] == null ? 0 : 1;
                int companylock = context.Request["companylock"] == null ? 0 : 1;
                int departmentlock = context.Request["departmentlock"] == null ? 0 : 1;
                int emaillock = context.Request["emaillock"] == null ? 0 : 1;
                // A missing delimg counts as "0", but any non-integer value throws.
                int deleteimage = int.Parse(context.Request["delimg"] ?? "0");

                // if email is currently empty, see if there is an email in AD, otherwise we get stuck with a user without email
                if (email == "")
                {
                    // With an empty posted email, the code takes the AD address for the user
                    // matched on username and domain, but only if no htblusers row already uses
                    // it. Otherwise it raises a known error.
                    System.Data.DataTable mail = DB.ExecuteDataset(@"SELECT tblADusers.Email FROM tblADusers INNER JOIN htblusers ON htblusers.username = tblADusers.Username AND htblusers.userdomain = tblADusers.Userdomain
                                                        WHERE htblusers.userid = @p1 AND tblADusers.Email NOT IN (SELECT email FROM htblusers)", DB.NewDBParameter("@p1", id));
                    if (mail.Rows.Count > 0)
                    {
                        email = mail.Rows[0][0].ToString();
                    }
                    else
                    {
                        jsreturnobject.ErrorType = "known";
                        throw new Exception("E-mail must be filled in.");
                    }
                }


                // The LEFT OUTER JOIN still returns the user when no AD row exists. The AD columns
                // are then DBNull, which ToString turns into "", so they count as empty below. An
                // unknown id yields no row, and Rows[0] throws further down.
                System.Data.DataTable dt = DB.ExecuteDataset(@"SELECT tblADusers.Displayname, htblusers.email, htblusers.userdomain, htblusers.username, tblADusers.Description, tblADusers.Telephone, tblADusers.Fax, 
                                                    tblADusers.Mobile, tblADusers.Company, tblADusers.Department, tblADusers.Street, tblADusers.Zip, tblADusers.City, tblADusers.Country 
                                                    FROM htblusers LEFT OUTER JOIN tblADusers ON tblADusers.Userdomain = htblusers.userdomain AND tblADusers.Username = htblusers.username 
                                                    WHERE userid = @p1", DB.NewDBParameter("@p1", id));

                // Any other user holding this email aborts the request before any file or database
                // change.
                System.Data.DataTable emailcount = DB.ExecuteDataset("SELECT * FROM htblusers WHERE (htblusers.email = @email) AND htblusers.userid <> @p2", DB.NewDBParameter("@email", email), DB.NewDBParameter("@p2", id));
                if (emailcount.Rows.Count != 0)
                {
                    jsreturnobject.ErrorType = "known";
                    throw new Exceptions.CustomException("This email is already in use!", "");
                }

                // An empty domain or username sends the picture handling to the helpdesk pictures
                // folder, keyed by client id, instead of the AD folder.
                string userdomain = dt.Rows[0]["userdomain"].ToString();
                string username = dt.Rows[0]["username"].ToString();
                // Deletion is checked first, so delimg 1 wins over picture "1".
                if (deleteimage == 1)
                {
                    // For AD users the file is userpictures/domain/username.jpg. Cache keys that
                    // contain the lowercased full path, or username followed by domain, are
                    // evicted. Example: user "user1" in domain "dom" matches keys containing
                    // "user1dom".
                    if (userdomain != "" && dt.Rows[0]["username"].ToString() != "")
                    {
                        string file = page.Server.MapPath("~/" + General.PathCombine("userpictures", userdomain, username + ".jpg"));
                        System.IO.File.Delete(file);
                        object objectlocker = System.Web.HttpContext.Current.Application["lock_userpictures"];
                        bool lockWasTakenIndex = false;
                        try
                        {
                            // Monitor.Enter with the ref flag lets the finally block release the
                            // lock only if it was actually taken.
                            System.Threading.Monitor.Enter(objectlocker, ref lockWasTakenIndex);

                            Hashtable picturelist = (Hashtable)System.Web.HttpContext.Current.Application["userpictures"];
                            List<string> removestrings = new List<string>();
                            // Matching keys are collected first and removed afterwards, because
                            // removing entries while enumerating a Hashtable throws.
                            foreach (DictionaryEntry item in picturelist)
                                if (item.Key.ToString().IndexOf(file.ToLowerInvariant()) > -1 || item.Key.ToString().IndexOf(username + userdomain) > -1)
                                    removestrings.Add(item.Key.ToString());
                            foreach (string key in removestrings)
                                picturelist.Remove(key);
                            System.Web.HttpContext.Current.Application["userpictures"] = picturelist;
                        }
                        finally
                        {
                            if (lockWasTakenIndex) System.Threading.Monitor.Exit(objectlocker);
                        }
                    }
                    else
                    {
                        // For non-AD users the file is pictures/{id}.jpg, and cache keys
                        // containing the posted picture value are evicted. An empty value matches
                        // every key, because IndexOf of an empty string returns 0.
                        System.IO.File.Delete(context.Server.MapPath("~/helpdesk/pictures\\" + id + ".jpg"));
                        object hdobjectlocker = System.Web.HttpContext.Current.Application["lock_hduserpictures"];
                        bool hdlockWasTakenIndex = false;
                        try
                        {
                            System.Threading.Monitor.Enter(hdobjectlocker, ref hdlockWasTakenIndex);

                            Hashtable picturelist = (Hashtable)System.Web.HttpContext.Current.Application["hduserpictures"];
                            List<string> removestrings = new List<string>();
                            foreach (DictionaryEntry item in picturelist)
                                if (item.Key.ToString().IndexOf(picture) > -1)
                                    removestrings.Add(item.Key.ToString());
                            foreach (string key in removestrings)
                                picturelist.Remove(key);
                            System.Web.HttpContext.Current.Application["hduserpictures"] = picturelist;
                        }
                        finally
                        {
                            if (hdlockWasTakenIndex) System.Threading.Monitor.Exit(hdobjectlocker);
                        }
                    }
                }
                else if (picture == "1")
                {
                    // Picture "1" means a temporary upload waits at pictures/{acting user's
                    // id}(temp).jpg. It is copied over the destination, overwriting it, and then
                    // deleted.
                    if (userdomain != "" && username != "")
                    {
                        // The domain subfolder is created when missing, so the copy below has a
                        // target directory.
                        string filespath = General.PathPrefix() + General.PathCombine("userpictures", userdomain);
                        // directory might not exist
                        if (!System.IO.Directory.Exists(context.Server.MapPath(filespath)))
                            System.IO.Directory.CreateDirectory(context.Server.MapPath(filespath));

                        // destination
                        string file = page.Server.MapPath("~/" + General.PathCombine("userpictures", userdomain, username + ".jpg"));
                        // The temporary file is named after the acting user's id, not the client
                        // being edited.
                        string file2 = context.Server.MapPath("~/helpdesk/pictures\\" + User.Current().UserID + "(temp).jpg");
                        System.IO.File.Copy(file2, file, true);
                        // delete the temp
                        System.IO.File.Delete(file2);

                        // add / reload the picture
                        object objectlocker = System.Web.HttpContext.Current.Application["lock_userpictures"];
                        bool lockWasTakenIndex = false;
                        try
                        {
                            System.Threading.Monitor.Enter(objectlocker, ref lockWasTakenIndex);

                            Hashtable picturelist = (Hashtable)System.Web.HttpContext.Current.Application["userpictures"];
                            List<string> removestrings = new List<string>();

                            foreach (DictionaryEntry item in picturelist)
                                if (item.Key.ToString().IndexOf(file.ToLowerInvariant()) > -1 || item.Key.ToString().IndexOf(username + userdomain) > -1)
                                    removestrings.Add(item.Key.ToString());
                            foreach (string key in removestrings)
                                picturelist.Remove(key);
                            System.Web.HttpContext.Current.Application["userpictures"] = picturelist;
                        }
                        finally
                        {
                            if (lockWasTakenIndex) System.Threading.Monitor.Exit(objectlocker);
                        }
                        // AD pictures are found by domain and username, so the img column is
                        // stored as empty.
                        picture = "";
                    }
                    else
                    {
                        string file = context.Server.MapPath("~/helpdesk/pictures\\" + id + ".jpg");
                        string file2 = context.Server.MapPath("~/helpdesk/pictures\\" + User.Current().UserID + "(temp).jpg");
                        System.IO.File.Copy(file2, file, true);
                        System.IO.File.Delete(file2);
                        // The local picture name becomes the client id, e.g. id 42 gives "42.jpg";
                        // that name is stored in img and is also used to evict cache keys.
                        picture = id + ".jpg";

                        // add / reload the picture
                        object objectlocker = System.Web.HttpContext.Current.Application["lock_hduserpictures"];
                        bool lockWasTakenIndex = false;
                        try
                        {
                            System.Threading.Monitor.Enter(objectlocker, ref lockWasTakenIndex);

                            Hashtable picturelist = (Hashtable)System.Web.HttpContext.Current.Application["hduserpictures"];
                            List<string> removestrings = new List<string>();
                            foreach (DictionaryEntry item in picturelist)
                                if (item.Key.ToString().IndexOf(picture) > -1)
                                    removestrings.Add(item.Key.ToString());
                            foreach (string key in removestrings)
                                picturelist.Remove(key);
                            System.Web.HttpContext.Current.Application["hduserpictures"] = picturelist;
                        }
                        finally
                        {
                            if (lockWasTakenIndex) System.Threading.Monitor.Exit(objectlocker);
                        }
                    }
                }

                // Thumbnails are reset after any file change, using both the AD identity and the
                // id.
                ThumbImage.ResetUserImage(userdomain, username, id);

                string sql = @"UPDATE htblusers SET description = @p1, address = @p2, telephone = @p3, mobile = @p4, fax = @p5, img = @p7, company = @p8, name=@p9, email=@p10, 
                                    department = @p11, info = @p12, nameLock = @p13, descriptionLock = @p14, addressLock = @p15, telephoneLock = @p16, mobileLock = @p17, faxLock = @p18, 
                                    companyLock = @p19, departmentLock = @p20, emailLock = @p21 WHERE userid = @p6";
                // For each field, the posted value is stored if its lock is on or the AD value is
                // empty; otherwise the AD value wins. Example: posted telephone "123", AD "456",
                // lock off stores "456"; lock on stores "123". The address joins Street, Zip and
                // City with spaces unless all three are empty. The email falls back to the stored
                // htblusers email, not an AD one, and an empty info becomes NULL.
                DB.ExecuteNonQuery(sql, DB.NewDBParameter("@p1", descriptionlock == 1 || dt.Rows[0]["Description"].ToString() == "" ? desc : dt.Rows[0]["Description"].ToString()),
                                        DB.NewDBParameter("@p2", addresslock == 1 || (dt.Rows[0]["Street"].ToString() == "" && dt.Rows[0]["Zip"].ToString() == "" && dt.Rows[0]["City"].ToString() == "") ? address : dt.Rows[0]["Street"] + " " + dt.Rows[0]["Zip"] + " " + dt.Rows[0]["City"]),
                                        DB.NewDBParameter("@p3", telephonelock == 1 || dt.Rows[0]["Telephone"].ToString() == "" ? telephone : dt.Rows[0]["Telephone"].ToString()),
                                        DB.NewDBParameter("@p4", mobilelock == 1 || dt.Rows[0]["Mobile"].ToString() == "" ? mobile : dt.Rows[0]["Mobile"].ToString()),
                                        DB.NewDBParameter("@p5", faxlock == 1 || dt.Rows[0]["Fax"].ToString() == "" ? fax : dt.Rows[0]["Fax"].ToString()),
                                        DB.NewDBParameter("@p6", id),
                                        DB.NewDBParameter("@p7", picture),
                                        DB.NewDBParameter("@p8", companylock == 1 || dt.Rows[0]["Company"].ToString() == "" ? company : dt.Rows[0]["Company"].ToString()),
                                        DB.NewDBParameter("@p9", namelock == 1 || dt.Rows[0]["Displayname"].ToString() == "" ? displayname : dt.Rows[0]["Displayname"].ToString()),
                                        DB.NewDBParameter("@p10", emaillock == 1 || dt.Rows[0]["email"].ToString() == "" ? email : dt.Rows[0]["email"].ToString()),
                                        DB.NewDBParameter("@p11", departmentlock == 1 || dt.Rows[0]["Department"].ToString() == "" ? department : dt.Rows[0]["Department"].ToString()),
                                        DB.NewDBParameter("@p12", info == "" ? DBNull.Value : info),
                                        DB.NewDBParameter("@p13", namelock),
                                        DB.NewDBParameter("@p14", descriptionlock),
                                        DB.NewDBParameter("@p15", addresslock),
                                        DB.NewDBParameter("@p16", telephonelock),
                                        DB.NewDBParameter("@p17", mobilelock),
                                        DB.NewDBParameter("@p18", faxlock),
                                        DB.NewDBParameter("@p19", companylock),
                                        DB.NewDBParameter("@p20", departmentlock),
                                        DB.NewDBParameter("@p21", emaillock));

                var dict = new System.Collections.Generic.Dictionary<Enums.HistoryItem, object>()
                        {
                             {Enums.HistoryItem.AgentID, User.Current().AgentID},
                             {Enums.HistoryItem.Status, 1}
                        };
                // The history entry is written against the ticket id, not the user id.
                HistoryController.InsertHistory(Enums.HistoryType.UserDataAltered, tid, dict);
                // The reply uses the posted name and email when they are not empty, and the stored
                // values otherwise, together with the final picture value.
                jsreturnobject.AddedRows.Add(new string[] { displayname == "" ? dt.Rows[0]["Displayname"].ToString() : displayname, email == "" ? dt.Rows[0]["Email"].ToString() : email, picture });

                // update the client cache
                ClientController.UpdateClient(id);
            }
            catch (Exception ex)
            {
                // Errors raised with ErrorType "known" keep that marker, alongside Error and the
                // exception message in Emsg.
                ErrorLogging.LogToFile(ex, "");
                jsreturnobject.Error = true;
                jsreturnobject.Emsg = ex.Message;
            }
            page.Response.Write(jsreturnobject.GetJson());
        }
    }
}
