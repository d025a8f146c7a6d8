/*
 * Manages the anti-virus software names kept in the Software column of tsysantivirus. Load uses
 * the action request value to send non-postback edit and delete actions, and the posted add form,
 * to their handlers. Add and edit return a JsReturnObject as JSON on the response, holding the row
 * value to show and, on failure, an error flag and message; delete returns nothing. Every change
 * that completes is also written to the application log through LoggingController with the current
 * user.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Web;
using System.Web.UI;
using LS.Controllers;
using LS.Enums;

namespace LS.CF
{
    public static class AntivirusActions
    {
        public static void Load(object sender, EventArgs e)
        {
            Page postedPage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            // Edit and delete arrive as plain requests and add as a postback; any other action
            // value falls through both switches and does nothing.
            if (!postedPage.IsPostBack)
            {
                switch (context.Request["action"])
                {
                    case "edittsysantivirus":
                        Editantivirus();
                        break;
                    case "deltsysantivirus":
                        Delantivirus();
                        break;
                }
            }
            else
            {
                switch (context.Request["action"])
                {
                    case "frmaddantivirus":
                        Addantivirus();
                        break;
                }
            }
        }

        private static void Editantivirus()
        {
            Page postedPage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            var jsReturnObj = new LS.WS.Exclude.JsReturnObject();

            try
            {
                // Software names are the row key: the update renames every row whose Software
                // equals originalvalue to the posted value.
                string software = context.Request["originalvalue"];
                string new_value = context.Request["value"];

                DB.ExecuteNonQuery("UPDATE tsysantivirus SET Software=@p2 WHERE Software=@p1", DB.NewDBParameter("@p1", software), DB.NewDBParameter("@p2", new_value));
                jsReturnObj.AddedRows.Add(new string[] 
                        {
                          new_value
                        });
                // Logging runs only after the update returns without throwing, and names the
                // software by its old value.
                LoggingController.InsertLogItem(LogAction.Changed, "Altered anti-virus software: '" + software + "'. (Anti-virus software)", User.Current());
            }
            catch (SqlException ex)
            {
                // Any failure echoes originalvalue back with Error set, so the caller can show the
                // name as it was.
                jsReturnObj.AddedRows.Add(new string[] 
                        {
                          context.Request["originalvalue"]
                        });
                jsReturnObj.Error = true;
                // 2601 and 2627 are the numbers this branch maps to the duplicate-name message;
                // others report the exception code and text.
                if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                {
                    jsReturnObj.Emsg = "This Anti-Virus already exists! \n Please enter a unique Anti-Virus.";
                }
                else
                {
                    jsReturnObj.Emsg = ex.ErrorCode + ": " + ex.Message;
                }
            }
            catch (SqlCeException ex)
            {
                jsReturnObj.AddedRows.Add(new string[] 
                        {
                          context.Request["originalvalue"]
                        });
                jsReturnObj.Error = true;
                // For SQL Server Compact, native error 25016 gets the same duplicate message.
                if (ex.Errors[0].NativeError == 25016)
                {
                    jsReturnObj.Emsg = "This Anti-Virus already exists! \n Please enter a unique Anti-Virus.";
                }
                else
                {
                    jsReturnObj.Emsg = ex.ErrorCode + ": " + ex.Message;
                }
            }
            catch (Exception ex)
            {
                // Only an exception of exact type CustomException skips file logging; its message
                // still reaches the caller.
                if (ex.GetType() != typeof(Exceptions.CustomException)) ErrorLogging.LogToFile(ex, "");
                jsReturnObj.Error = true;
                jsReturnObj.Emsg = ex.Message;

                jsReturnObj.AddedRows.Add(new string[] 
                        {
                          context.Request["originalvalue"]
                        });
            }
            postedPage.Response.Write(jsReturnObj.GetJson());
        }

        private static void Delantivirus()
        {
            HttpContext context = HttpContext.Current;
            // The name is HTML-decoded; if that leaves it null or blank, the raw row_id value is
            // used instead.
            string software = HttpUtility.HtmlDecode(context.Request["software"]);
            if (string.IsNullOrWhiteSpace(software))
                software = context.Request["row_id"];


            DB.ExecuteNonQuery("DELETE FROM tsysantivirus WHERE Software=@Software", DB.NewDBParameter("@Software", software));
            // The log entry is written whenever the delete statement returns, even if no row
            // matched the name.
            LoggingController.InsertLogItem(LogAction.Deleted, "Deleted anti-virus software: '" + software + "'. (Anti-virus software)", User.Current());
        }

        private static void Addantivirus()
        {
            Page postedPage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            var jsReturnObj = new LS.WS.Exclude.JsReturnObject();

            string _name = context.Request["name"];

            // An empty name writes no row and no response at all.
            if (_name != "")
            {
                try
                {
                    // The checksum covers the name alone; on a mismatch nothing is inserted or
                    // logged, and the JSON below carries no rows and no error.
                    if (General.ValidChecksum(context.Request["chksm"], _name))
                    {
                        DB.ExecuteNonQuery("INSERT INTO tsysantivirus(Software) VALUES(@Software)", DB.NewDBParameter("@Software", _name));
                        string[] newRow = { _name };
                        jsReturnObj.AddedRows.Add(newRow);
                        // Logged only after the insert succeeds, so a rejected duplicate name
                        // never produces an Added entry.
                        LoggingController.InsertLogItem(LogAction.Added, "Added anti-virus software: '" + _name + "'. (Anti-virus software)", User.Current());
                    }
                }
                catch (SqlException ex)
                {
                    jsReturnObj.AddedRows.Add(new string[] 
                        {
                          context.Request["originalvalue"]
                        });
                    jsReturnObj.Error = true;
                    if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                    {
                        jsReturnObj.Emsg = "This Anti-Virus already exists! \n Please enter a unique Anti-Virus.";
                    }
                    else
                    {
                        jsReturnObj.Emsg = ex.ErrorCode + ": " + ex.Message;
                    }
                }
                catch (SqlCeException ex)
                {
                    jsReturnObj.AddedRows.Add(new string[] 
                        {
                          context.Request["originalvalue"]
                        });
                    jsReturnObj.Error = true;
                    if (ex.Errors[0].NativeError == 25016)
                    {
                        jsReturnObj.Emsg = "This Anti-Virus already exists! \n Please enter a unique Anti-Virus.";
                    }
                    else
                    {
                        jsReturnObj.Emsg = ex.ErrorCode + ": " + ex.Message;
                    }
                }
                catch (Exception ex)
                {
                    if (ex.GetType() != typeof(Exceptions.CustomException)) ErrorLogging.LogToFile(ex, "");
                    jsReturnObj.Error = true;
                    jsReturnObj.Emsg = ex.Message;

                    jsReturnObj.AddedRows.Add(new string[] 
                        {
                          context.Request["originalvalue"]
                        });
                }
                postedPage.Response.Write(jsReturnObj.GetJson());
            }
        }
    }
}
