/*
 * Handles the ActiveX GUID list held in tblSafeguids. Load reads the action request value: a
 * postback of the add form goes to Addguid, while non-postback requests edit or delete a row. Add
 * and edit report back through a JsReturnObject that GetJson serializes onto the response,
 * carrying the affected row values plus an error flag and message; delete writes nothing. Database
 * failures from either SQL Server or SQL Server Compact are caught, with duplicate-key errors
 * given a fixed 'already exists' message and others passing on their own code and text.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.Web;
using System.Web.UI;
using LS;
using LS.Controllers;
using LS.Enums;

namespace LS.CF
{
    public static class ActiveX_ActivexActions
    {
        public static void Load(object sender, EventArgs e)
        {
            Page postedPage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            // Only the add form arrives as a postback; edit and delete actions are ignored on
            // postback, and unknown actions do nothing.
            if (postedPage.IsPostBack && context.Request["action"] == "frmaddactivex")
            {
                Addguid();
            }
            else if (!postedPage.IsPostBack)
            {
                switch (context.Request["action"])
                {
                    case "edittblSafeguid":
                        EdittblSafeguid();
                        break;
                    case "deltblSafeguid":
                        DeltblSafeguid();
                        break;
                }
            }
        }

        private static void DeltblSafeguid()
        {
            HttpContext context = HttpContext.Current;
            // The guid value is HTML-decoded before use; when it is missing or blank, the row_id
            // value is used as posted, so either field can identify the row.
            string guid = HttpUtility.HtmlDecode(context.Request["guid"]);

            if (string.IsNullOrWhiteSpace(guid))
                guid = context.Request["row_id"];

            DB.ExecuteNonQuery("DELETE FROM tblSafeguids WHERE guid=@guid", DB.NewDBParameter("@guid", guid));
        }

        private static void EdittblSafeguid()
        {
            Page postedPage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            var jsReturnObj = new LS.WS.Exclude.JsReturnObject();

            try
            {
                string Remark = context.Request["Remark"];
                // oldguid falls back to originalvalue, and newguid to value, only when no guid
                // field is posted.
                string oldguid = context.Request["guid"] ?? context.Request["originalvalue"];
                string newguid = context.Request["guid"] ?? context.Request["value"];

                // Without a Remark field only the GUID column changes; with one, the remark is
                // overwritten too, even by an empty string.
                if (Remark == null)
                    DB.ExecuteNonQuery("UPDATE tblSafeguids SET guid=@p2 WHERE guid=@p1", DB.NewDBParameter("@p1", oldguid), DB.NewDBParameter("@p2", newguid));
                else
                    DB.ExecuteNonQuery("UPDATE tblSafeguids SET guid=@p2, Remark=@Remark WHERE guid=@p1", DB.NewDBParameter("@p1", oldguid), DB.NewDBParameter("@p2", newguid), DB.NewDBParameter("@Remark", Remark));

                // On success the posted value is echoed back as the single row value.
                jsReturnObj.AddedRows.Add(new string[] 
                        {
                          context.Request["value"]
                        });
            }
            catch (SqlException ex)
            {
                // On failure originalvalue is returned instead, with Error set, so the caller gets
                // back the value from before the edit.
                jsReturnObj.AddedRows.Add(new string[] 
                        {
                          context.Request["originalvalue"]
                        });
                jsReturnObj.Error = true;
                // 2601 and 2627 are the numbers this code maps to the duplicate message; any other
                // number reports the exception's code and message.
                if (ex.Errors[0].Number == 2601 || ex.Errors[0].Number == 2627)
                {
                    jsReturnObj.Emsg = "This ActiveX already exists! \n Please enter a unique ActiveX.";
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
                    jsReturnObj.Emsg = "This ActiveX already exists! \n Please enter a unique ActiveX.";
                }
                else
                {
                    jsReturnObj.Emsg = ex.ErrorCode + ": " + ex.Message;
                }
            }
            catch (Exception ex)
            {
                // Only an exception whose exact type is CustomException skips file logging;
                // subclasses and all other types are logged.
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

        private static void Addguid()
        {
            Page postedPage = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            var jsReturnObj = new LS.WS.Exclude.JsReturnObject();

            string _guid = context.Request["guid"];

            string Remark = context.Request["remark"];
            // An empty guid skips both the insert and the response, so the client receives no
            // JSON.
            if (_guid != "")
            {
                try
                {
                    // The checksum is checked against guid and Remark concatenated, e.g. guid abc
                    // with remark note checks abcnote; on a mismatch nothing is inserted, and the
                    // JSON written below holds no rows and no error.
                    if (General.ValidChecksum(context.Request["chksm"], _guid + Remark))
                    {
                        DB.ExecuteNonQuery("INSERT INTO tblSafeguids(guid,Remark) VALUES(@guid,@Remark)", DB.NewDBParameter("@guid", _guid), DB.NewDBParameter("@Remark", Remark));
                        string[] newRow = { _guid, Remark };
                        // The new row is returned as guid then remark, matching the two columns
                        // inserted.
                        jsReturnObj.AddedRows.Add(newRow);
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
                        jsReturnObj.Emsg = "This ActiveX GUID already exists! \n Please enter a unique ActiveX GUID.";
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
                        jsReturnObj.Emsg = "This ActiveX GUID already exists! \n Please enter a unique ActiveX GUID.";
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
                // Written once, after whichever branch ran, including the checksum-mismatch case.
                postedPage.Response.Write(jsReturnObj.GetJson());
            }
        }
    }
}
