/*
 * Handles helpdesk web requests for ticket subscriptions, follow-up flags, templates, clients,
 * ticket lookup and client name search. Each handler reads its inputs from the current HttpContext
 * request and checks rights before writing. It then updates helpdesk tables through DB, records a
 * history entry where tickets change, and writes a JsReturnObject as JSON to the page response.
 * Failures inside each try block are logged and reported through jsr.Error and jsr.Emsg rather
 * than rethrown. Handlers that act on several tickets check edit rights on all of them before the
 * first write, so one denied ticket leaves every ticket unchanged.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Web;
using LS.Exceptions;
using LS.Controllers;
using System.Web.Script.Serialization;
using System.DirectoryServices;
using System.Security.Cryptography;
using LS.Enums;
using LS.WS.Exclude;
using System.Web.UI;

namespace LS.WS
{
    public partial class HelpdeskActions
    {
        /// <summary>
        /// Subscribes every agent in the comma-separated agentid list to every ticket in the JSON
        /// payload, with the given subscription type. Each ticket–agent pair ends in one of three
        /// cases: no row yet, so one is inserted; a row with another type, which is updated; or a
        /// row with the same type, which is left alone and gets no history entry. Both the insert
        /// and the update are logged as SubscriberAdded.
        /// </summary>
        private static void AddMultipleSubscription()
        {
            int type;
            DataTable dt;
            JsReturnObject jsr = new JsReturnObject();

            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            try
            {
                
                // int.Parse throws on an empty or non-numeric entry, such as "3,,4". The error is
                // reported before any row is written.
                List<int> agentid = context.Request["agentid"].Split(',').Select(int.Parse).ToList();
                type = int.Parse(context.Request["type"]);
                
                JavaScriptSerializer json = new JavaScriptSerializer();
                // Only the dictionary keys, the ticket ids, are used later. The values are never
                // read.
                var ticks = json.Deserialize<Dictionary<string, string>>(context.Request[Translator.Do("Ok", Translator.TranslationEncoding.None)]);
                
                // This check runs after the inputs are parsed, so a malformed request reports the
                // parse error rather than the permission error.
                if (!User.Current().IsInRole(Permission.AlterSubscribers))
                    throw new CustomException("You have no permission to alter subscribers.", "");
                
                StringBuilder sb = new StringBuilder();
                bool flag = true;
                int tmp;
                // Gathers every ticket without edit rights instead of stopping at the first. For
                // example, tickets 5 and 9 denied give "#5, #9, ", which the TrimEnd below turns
                // into "#5, #9".
                foreach (KeyValuePair<string, string> i in ticks)
                {
                    tmp = int.Parse(i.Key);
                    if (!TicketController.HasEditRights(tmp))
                    {
                        sb.Append("#" + tmp + ", ");
                        flag = false;
                    }
                }
                if (!flag)
                {
                    throw new CustomException("You have no edit rights to ticket: " + sb.ToString().TrimEnd(',',' '), "");
                }

                foreach (var tick in ticks)
                {
                    foreach (var id in agentid)
                    {
                        dt = DB.ExecuteDataset("SELECT subscriberid, ticketid, [type] FROM htblticketsubscribers WHERE ticketid = @p1 AND agentid = @p2", DB.NewDBParameter("@p1", tick.Key), DB.NewDBParameter("@p2", id));
                        // Only the first matching row is used, both to compare the type and to
                        // find the subscriberid for the update.
                        if (dt.Rows.Count == 0)//Insert
                        {
                            DB.ExecuteNonQuery("INSERT htblticketsubscribers (ticketid, agentid, [type]) VALUES (@p1, @p2, @p3)", DB.NewDBParameter("@p1", tick.Key), DB.NewDBParameter("@p2", id), DB.NewDBParameter("@p3", type));
                            var htstypes = new Dictionary<HistoryItem, object> {
                      {HistoryItem.Type, type},
                      {HistoryItem.AgentID2, id}//agentid of agent getting subscribed
                    };
                            HistoryController.InsertHistory(HistoryType.SubscriberAdded, int.Parse(tick.Key), htstypes);
                        }
                        else if (type != Convert.ToInt32(dt.Rows[0]["type"]))//update
                        {
                            DB.ExecuteNonQuery("UPDATE htblticketsubscribers SET [type] = @p1 WHERE subscriberid = @p2", DB.NewDBParameter("@p1", type), DB.NewDBParameter("@p2", dt.Rows[0]["subscriberid"]));
                            var htstypes = new Dictionary<HistoryItem, object> {
                      {HistoryItem.AgentID2, id},//agentid of agent getting subscribed
                      {HistoryItem.Type, type}
                    };
                            // The ticket id here comes from the fetched row, while the insert
                            // branch parses it from the dictionary key. Both name the same ticket.
                            HistoryController.InsertHistory(HistoryType.SubscriberAdded, (int)dt.Rows[0]["ticketid"], htstypes);
                        }
                        // Runs for every pair, even when the subscription was unchanged. A ticket
                        // therefore has its cached notifications cleared once per agent in the
                        // list.
                        User.Current().Cache.RemoveNotificationByTicketid(int.Parse(tick.Key), HistoryType.None);
                    }
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                jsr.Error = true;
                jsr.Emsg = ex.Message;
            }

            p.Response.Write(jsr.GetJson());
        }

        /// <summary>
        /// Sets or clears the follow-up flag on one ticket, driven by the "length" value. -3 clears
        /// the flag, i.e. flagged = 0. Any other negative value keeps it flagged with the
        /// 1900-01-01 placeholder date. Zero or more sets the date to today's midnight plus that
        /// many days.
        /// </summary>
        private static void AddFollowup()
        {
            int followup;
            JsReturnObject jsr = new JsReturnObject();

            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            
            try
            {
                followup = int.Parse(context.Request["length"]);
                int ticketid = int.Parse(context.Request["id"]);
                if (!TicketController.HasEditRights(ticketid))
                    throw new CustomException("You have no edit rights to ticket: #" + ticketid, "");

                // For example, length 2 on the 10th gives the 12th at 00:00. Length -1 gives
                // flagged = 1 with the 1900 date.
                DB.ExecuteNonQuery("UPDATE htblticket SET flagged = @p1, flaggeddate = @p2 WHERE ticketid = @p3", DB.NewDBParameter("@p1", followup == -3 ? 0 : 1), DB.NewDBParameter("@p3", ticketid), DB.NewDBParameter("@p2", followup <= -1 ? Convert.ToDateTime("1900-01-01 00:00:00.000") : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0).AddDays(followup)));

                // Type keeps the raw length value, so the history records which option was picked,
                // including the negative codes.
                var htsdays = new Dictionary<HistoryItem, object> {
                    {HistoryItem.AgentID, User.Current().AgentID},
                    {HistoryItem.Action, followup == -3 ? 0 : 1}, //0: removed, 1: added
                    {HistoryItem.Type, followup},
                    {HistoryItem.Status, 1}
                };
                HistoryController.InsertHistory(HistoryType.Flagged, ticketid, htsdays);
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                jsr.Error = true;
                jsr.Emsg = ex.Message;
            }

            p.Response.Write(jsr.GetJson());
        }

        /// <summary>
        /// Works like AddFollowup but reads "custfol" and always leaves the ticket flagged. Here -3
        /// is not a clear: like every negative, it stores flagged = 1 with the 1900 date. The
        /// history Action is therefore always 1.
        /// </summary>
        private static void AddCustomFollowup()
        {
            JsReturnObject jsr = new JsReturnObject();
            int followup;

            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            try
            {
                followup = int.Parse(context.Request["custfol"]);
                int ticketid = int.Parse(context.Request["id"]);
                if (!TicketController.HasEditRights(ticketid))
                    throw new CustomException("You have no edit rights to ticket: #" + ticketid, "");

                DB.ExecuteNonQuery("UPDATE htblticket SET flagged = @p1, flaggeddate = @p2 WHERE ticketid = @p3", DB.NewDBParameter("@p1", 1), DB.NewDBParameter("@p3", ticketid), DB.NewDBParameter("@p2", followup <= -1 ? Convert.ToDateTime("1900-01-01 00:00:00.000") : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0).AddDays(followup)));

                var htsdays = new Dictionary<HistoryItem, object> {
                    {HistoryItem.AgentID, User.Current().AgentID},
                    {HistoryItem.Action, 1}, //0: removed, 1: added
                    {HistoryItem.Type, followup},
                    {HistoryItem.Status, 1}
                };
                HistoryController.InsertHistory(HistoryType.Flagged, ticketid, htsdays);
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                jsr.Error = true;
                jsr.Emsg = ex.Message;
            }

            p.Response.Write(jsr.GetJson());
        }

        /// <summary>
        /// Applies the same length rules as AddFollowup to several tickets given as a
        /// pipe-separated list such as "12|15|20". A non-numeric entry throws during parsing,
        /// before any rights check or write.
        /// </summary>
        private static void AddMultiFollowup()
        {
            int followup;
            JsReturnObject jsr = new JsReturnObject();
             
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            
            try
            {
                followup = int.Parse(context.Request["length"]);
                var str = context.Request["ticks"].Split('|').Select(int.Parse).ToList();

                StringBuilder sb = new StringBuilder();
                bool flag = true;
                foreach (var tick in str)
                {
                    if (!TicketController.HasEditRights(tick))
                    {
                        sb.Append("#" + tick + ", ");
                        flag = false;
                    }
                }
                if (!flag)
                {
                    throw new CustomException("You have no edit rights to ticket: " + sb.ToString().TrimEnd(',', ' '), "");
                }

                // Each ticket gets its own UPDATE and history entry. No transaction is visible
                // here, so a failure part way leaves the earlier tickets already changed.
                foreach (var tick in str)
                {
                    DB.ExecuteNonQuery("UPDATE htblticket SET flagged = @p1, flaggeddate = @p2 WHERE ticketid = @p3", DB.NewDBParameter("@p1", followup == -3 ? 0 : 1), DB.NewDBParameter("@p3", tick), DB.NewDBParameter("@p2", followup <= -1 ? Convert.ToDateTime("1900-01-01 00:00:00.000") : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0).AddDays(followup)));
                    
                    var htsdays = new Dictionary<HistoryItem, object> {
                        {HistoryItem.AgentID, User.Current().AgentID},
                        {HistoryItem.Action, followup == -3 ? 0 : 1}, //0: removed, 1: added
                        {HistoryItem.Type, followup},
                        {HistoryItem.Status, 1}
                    };
                    HistoryController.InsertHistory(HistoryType.Flagged, tick, htsdays);
                }
                // On success the applied length is echoed back in Emsg.
                jsr.Emsg = followup.ToString();
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                jsr.Error = true;
                jsr.Emsg = ex.Message;
            }

            p.Response.Write(jsr.GetJson());
        }

        /// <summary>
        /// Custom follow-up for several tickets. The tickets come from the keys of a JSON
        /// dictionary, as in AddMultipleSubscription, and the flag is always set to 1, as in
        /// AddCustomFollowup.
        /// </summary>
        private static void AddMultiCustomFollowup()
        {
            JsReturnObject jsr = new JsReturnObject();
            int followup;
            
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            try
            {
                followup = int.Parse(context.Request["custfol"]);

                JavaScriptSerializer json = new JavaScriptSerializer();
                var ticks = json.Deserialize<Dictionary<string, string>>(context.Request[Translator.Do("Ok", Translator.TranslationEncoding.None)]);

                // Lists every ticket without edit rights, each with a "#" prefix, and joins them
                // with ", " for the message. A non-numeric key makes int.Parse throw here, before
                // any update.
                var withoutEditRights = ticks.Keys.Where(tick => !TicketController.HasEditRights(int.Parse(tick))).Select(tick => "#" + tick).ToList();
                if (withoutEditRights.Count > 0)
                    throw new CustomException("You have no edit rights to ticket: " + string.Join(", ", withoutEditRights), "");

                foreach (var tick in ticks)
                {
                    DB.ExecuteNonQuery("UPDATE htblticket SET flagged = @p1, flaggeddate = @p2 WHERE ticketid = @p3", DB.NewDBParameter("@p1", 1), DB.NewDBParameter("@p3", tick.Key), DB.NewDBParameter("@p2", followup <= -1 ? Convert.ToDateTime("1900-01-01 00:00:00.000") : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0).AddDays(followup)));

                    var htsdays = new Dictionary<HistoryItem, object> {
                        {HistoryItem.AgentID, User.Current().AgentID},
                        {HistoryItem.Action, 1}, //0: removed, 1: added
                        {HistoryItem.Type, followup},
                        {HistoryItem.Status, 1}
                    };
                    HistoryController.InsertHistory(HistoryType.Flagged, int.Parse(tick.Key), htsdays);
                }
                // Echoes the custom day count back to the caller on success.
                jsr.Emsg = followup.ToString();
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                jsr.Error = true;
                jsr.Emsg = ex.Message;
            }

            p.Response.Write(jsr.GetJson());
        }

        /// <summary>
        /// Creates a reply template from the posted name, text and category, and stores its
        /// uploaded and inline attachments. Both attachment kinds are checked first, so a bad
        /// extension stops the request before the row exists. The insert comes next because the new
        /// template id is needed to save attachments and to rewrite images in the text.
        /// </summary>
        private static void AddNewTemplate()
        {
            HttpContext context = HttpContext.Current;
            int i;
            JsReturnObject jsr = new JsReturnObject();
            int id, categoryid;
            string txt, name, ext;
            HttpFileCollection files;

            Page p = (Page)HttpContext.Current.Handler;
            

            txt = context.Request["text"];
            name = context.Request["name"];
            // This parse sits outside the try block. A missing or non-numeric category throws out
            // of the handler instead of producing a JSON error.
            categoryid = int.Parse(context.Request["category"]);
            files = context.Request.Files;

            try
            {
                if (name.Length > 100) throw new CustomException(Translator.Do("Please enter a shorter title. (Maximum 100 characters)", Translator.TranslationEncoding.Html), "");
                
                for (i = 0; i < files.Count; i++)
                {
                    // File inputs left empty arrive with an empty FileName and are skipped.
                    if (files[i].FileName != "")
                    {
                        // Uploaded extensions are lowercased before the lookup, so ".PDF" is
                        // checked as ".pdf".
                        ext = Path.GetExtension(files[i].FileName).ToLower();
                        if (!General.AllowedExtensions.Contains(ext)) throw new CustomException("Extension '" + ext + "' is not allowed as attachment.", "");
                    }
                }
                // Inline attachments are numbered from 1 up to the "inlineattachments" count, for
                // example inlineattachmentname1 through inlineattachmentname3 for a count of 3. A
                // count of 0 skips the loop. The extensions in this loop are compared as given,
                // without lowercasing.
                for (int c = 1; c <= int.Parse(context.Request["inlineattachments"]); c++)
                {
                    ext = Path.GetExtension(context.Request["inlineattachmentname" + c]);
                    if (!string.IsNullOrWhiteSpace(ext) && !General.AllowedExtensions.Contains(ext)) throw new CustomException("Extension '" + ext + "' is not allowed as attachment.", "");
                }

                DB.ExecuteInsert("INSERT htbltemplates (name,text,categoryid) VALUES(@p1,@p2,@p3)", out id, DB.NewDBParameter("@p1", name), DB.NewDBParameter("@p2", txt), DB.NewDBParameter("@p3", categoryid));
                
                // The caller receives the new id, the raw name and the category id as one added
                // row.
                jsr.AddedRows.Add(new string[] { id.ToString(), name, categoryid.ToString() });

                GlobalActions.SaveTextAttachments(TextType.Template, new Dictionary<TextAttachments, object>
                {
                    { TextAttachments.FileCollection, context.Request.Files },
                    { TextAttachments.Inline, int.Parse(context.Request["inlineattachments"]) }
                }, id);

                // ParseNonNoteImages may rewrite txt through the ref parameter using the new
                // template id. The text column is saved a second time so that the stored text
                // matches it.
                GlobalActions.ParseNonNoteImages(ref txt, TextType.Template, id);
                DB.ExecuteNonQuery("UPDATE htbltemplates SET text = @p1 WHERE templateid = @p2", DB.NewDBParameter("@p1", txt), DB.NewDBParameter("@p2", id));

                TemplateController.UpdateTemplate(id);
            }
            catch (Exception ex)
            {
                // A CustomException carries a validation message meant for the user, so only
                // unexpected exceptions are written to the log file.
                if (ex.GetType() != typeof(CustomException)) ErrorLogging.LogToFile(ex);
                jsr.Emsg = ex.Message;
                jsr.Error = true;
            }

            p.Response.Write(jsr.GetJson());
        }

        /// <summary>
        /// Creates a client user from the posted contact fields, after checking a checksum computed
        /// over name plus email. An empty name or a failing checksum skips all the work and still
        /// returns a JSON reply with no error and no rows.
        /// </summary>
        private static void AddClient()
        {
            HttpContext ctx = HttpContext.Current;
            Page p = (Page)HttpContext.Current.Handler;
            JsReturnObject jsr = new JsReturnObject();

            try
            {
                string name = ctx.Request["name"];
                string email = ctx.Request["email"];
                string description = ctx.Request["description"];
                string address = ctx.Request["address"];
                string telephone = ctx.Request["telephone"];
                string mobile = ctx.Request["mobile"];
                string fax = ctx.Request["fax"];
                string company = ctx.Request["company"];
                string department = ctx.Request["department"];
                int language = TranslationController.GetDefaultLanguage().Id;

                if (name != "" && General.ValidChecksum(ctx.Request["chksm"], name + email))
                {
                    // An existing user with the same email stops creation. ErrorType "known" lets
                    // the caller tell this case apart from other errors.
                    if (DB.ExecuteDataset("SELECT * FROM htblusers WHERE email = @email", DB.NewDBParameter("@email", email)).Rows.Count != 0)
                    {
                        jsr.ErrorType = "known";
                        throw new CustomException("This email is already in use!", "");
                    }

                    int i;
                    DB.ExecuteInsert("INSERT INTO htblUsers(name, email, description, address, telephone, mobile, fax, company, department, language) VALUES(@p1,@p3,@p5,@p6,@p7,@p8,@p9,@p10,@p11,@p12)", out i, DB.NewDBParameter("@p1", name), DB.NewDBParameter("@p3", email), DB.NewDBParameter("@p5", description), DB.NewDBParameter("@p6", address), DB.NewDBParameter("@p7", telephone), DB.NewDBParameter("@p8", mobile), DB.NewDBParameter("@p9", fax), DB.NewDBParameter("@p10", company), DB.NewDBParameter("@p11", department), DB.NewDBParameter("@p12", language));
                    // The picture file name is set to "<userid>.jpg", which needs the id returned
                    // by the insert.
                    DB.ExecuteNonQuery("UPDATE htblusers SET img = @p1 WHERE userid = @p2", DB.NewDBParameter("@p1", i + ".jpg"), DB.NewDBParameter("@p2", i));

                    string[] arr = new string[] { i.ToString(), HttpUtility.HtmlEncode(name), HttpUtility.HtmlEncode(email) };

                    // Moves the current user's temporary uploaded picture into the new client's
                    // picture slot. Any failure, such as no temporary picture existing, is
                    // swallowed so the client is still created.
                    try
                    { //Save user image
                        string path = ctx.Server.MapPath("~/helpdesk/pictures\\" + i + ".jpg");
                        string path2 = ctx.Server.MapPath("~/helpdesk/pictures\\" + User.Current().UserID + "(temp).jpg");
                        File.Copy(path2, path, true);
                        File.Delete(path2);
                    }
                    catch { }

                    jsr.AddedRows.Add(arr);

                    ClientController.UpdateClient(i);
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                jsr.Error = true;
                jsr.Emsg = ex.Message;
                // On error the posted "originalvalue" is returned HTML-encoded, as the only added
                // row.
                jsr.AddedRows.Add(new string[] { HttpUtility.HtmlEncode(ctx.Request["originalvalue"]) });
            }

            // Anything already written to the response is cleared, so only the JSON is sent.
            p.Response.Clear();
            p.Response.Write(jsr.GetJson());
        }

        /// <summary>
        /// Resolves user input to a ticket number to open. "#", "." and "," are stripped first, so
        /// "#1.234" becomes 1234. The number is then checked against the ticket table, and a ticket
        /// that was merged is redirected to the ticket it merged into.
        /// </summary>
        private static void JumpToTicket()
        {
            JsReturnObject jsr = new JsReturnObject();
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            try
            {
                double id = 0;
                // Input that still does not parse as a number after stripping, for example "abc",
                // takes the "Invalid input" branch.
                if (double.TryParse(context.Request["ticknr"].Trim().Replace("#", "").Replace(".", "").Replace(",", ""), out id))
                {
                    if (DB.ExecuteDataset("SELECT ticketid FROM htblticket WHERE ticketid = @ticketid",DB.NewDBParameter("@ticketid", id)).Rows.Count == 0)
                        throw new CustomException(Translator.Do("This ticket does not exist", Translator.TranslationEncoding.Html) + ".", "");

                    DataTable dt = DB.ExecuteDataset("SELECT newtid FROM htblticketmerges WHERE oldtid = @p1", DB.NewDBParameter("@p1",id));
                    // Only one merge step is followed. The result, either the merged target or the
                    // same id, is returned in Emsg even on success.
                    jsr.Emsg = dt.Rows.Count > 0 ? dt.Rows[0][0].ToString() : id.ToString();
                }
                else
                    throw new CustomException(Translator.Do("Invalid input", Translator.TranslationEncoding.Html) + ".", "");
            } catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                jsr.Error = true;
                jsr.Emsg = ex.Message;
            }

            p.Response.Clear();
            p.Response.Write(jsr.GetJson());
        }

        /// <summary>
        /// Returns the distinct user names whose name or email contains the search text, one name
        /// per added row.
        /// </summary>
        private static void ClientsList()
        {
            JsReturnObject jsr = new JsReturnObject();
            Page p = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            string search = context.Request["srch"];
            // Only the exact value "1" restricts results to agents. Any other value, or no value,
            // searches all users.
            bool agent = context.Request["agent"] != null && context.Request["agent"] == "1" ? true : false;
            
            try
            {
                // The search text goes into the LIKE pattern unchanged, so "%" or "_" typed by the
                // user act as wildcards. A missing search value gives the pattern "%%", which
                // matches every name.
                foreach (DataRow dr in DB.ExecuteDataset("SELECT DISTINCT htblusers.name FROM htblusers " + (agent ? "INNER JOIN htblagents ON htblagents.userid = htblusers.userid " : "") + "WHERE (htblusers.name LIKE @p1)  OR (htblusers.email LIKE @p1)", true, DB.NewDBParameter("@p1", "%" + search + "%")).Rows)
                {
                    jsr.AddedRows.Add(new string[] { dr[0].ToString() });
                }
            }
            catch (Exception ex)
            {
                ErrorLogging.LogToFile(ex);
                jsr.Error = true;
                jsr.Emsg = ex.Message;
            }

            p.Response.Write(jsr.GetJson());
        }
    }
}
