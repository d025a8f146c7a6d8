/*
 * Edits one scan server's row in tsysASServers through a Web Forms page. Load takes the server
 * name from the request and hands it back to the caller through its ref parameter. On the first
 * GET it copies the row's cleanup day counts, cleanup switches, listen port and thread counts into
 * the page's text boxes and check boxes, finding each by control ID. On a postback it calls
 * SaveServerOptions, which ignores the controls, reads the same names from the request, writes
 * them all back in a single UPDATE and then raises the AsServers update item. Control IDs, form
 * field names and column names are the same strings, so renaming one needs the other two kept in
 * step.
 */
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using LS.Models;
using LS.Controllers;
using LS.Enums;

namespace LS.CF
{
    /// <summary>
    /// Loads and saves the cleanup, port and thread settings for the server named in the request.
    /// </summary>
    internal static class Serveroptions
    {
        /// <summary>
        /// servername is assigned before either branch, so the caller gets it on a first load and
        /// on a postback alike; it is null when the request carries no servername value.
        /// </summary>
        public static void Load(ref string servername)
        {
            // The cast throws InvalidCastException when the current handler is not a Page, so this
            // can only run while a page is handling the request.
            Page currentPage = (Page) HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;

            // HttpRequest's indexer searches the query string, form, cookies and server variables
            // in turn, so the name may arrive in the URL or as a posted field.
            servername = context.Request["servername"];

            // The form is filled from the database only on the first GET so posted values are not
            // overwritten. An unknown servername makes Rows[0] throw. The checkbox values are
            // parsed as text with bool.Parse, so the column text must be "True" or "False".
            if (!currentPage.IsPostBack)
            {
                // Only the first row is used, and every value is looked up by column name, so a
                // column missing from the result makes the indexer throw rather than leave a
                // control blank.
                DataTable dt =
                    DB.ExecuteDataset("SELECT * FROM tsysASServers WHERE Servername=@p1", DB.NewDBParameter("@p1", servername));

                ((TextBox)currentPage.FindControl("DELHISTDAYS")).Text = dt.Rows[0]["DELHISTDAYS"].ToString();
                ((TextBox)currentPage.FindControl("DELEVENTDAYS")).Text = dt.Rows[0]["DELEVENTDAYS"].ToString();
                ((TextBox)currentPage.FindControl("DELSYSLOGDAYS")).Text = dt.Rows[0]["DELSYSLOGDAYS"].ToString();
                ((TextBox)currentPage.FindControl("DELLOGONINFO")).Text = dt.Rows[0]["DELLOGONINFO"].ToString();
                ((TextBox)currentPage.FindControl("DELCOMPDAYS")).Text = dt.Rows[0]["DELCOMPDAYS"].ToString();
                ((TextBox)currentPage.FindControl("NACOMPDAYS")).Text = dt.Rows[0]["NACOMPDAYS"].ToString();

                ((CheckBox)currentPage.FindControl("DELHIST")).Checked = bool.Parse(dt.Rows[0]["DELHIST"].ToString());
                ((CheckBox)currentPage.FindControl("REFRADCOMP")).Checked = bool.Parse(dt.Rows[0]["REFRADCOMP"].ToString());
                ((CheckBox)currentPage.FindControl("REFRADUSERS")).Checked = bool.Parse(dt.Rows[0]["REFRADUSERS"].ToString());
                ((CheckBox)currentPage.FindControl("DELCOMP")).Checked = bool.Parse(dt.Rows[0]["DELCOMP"].ToString());
                ((CheckBox)currentPage.FindControl("NACOMP")).Checked = bool.Parse(dt.Rows[0]["NACOMP"].ToString());
                ((CheckBox)currentPage.FindControl("RMADUSER")).Checked = bool.Parse(dt.Rows[0]["RMADUSER"].ToString());
                ((CheckBox)currentPage.FindControl("RMDIUSER")).Checked = bool.Parse(dt.Rows[0]["RMDIUSER"].ToString());
                ((CheckBox)currentPage.FindControl("MAKEACTIVE")).Checked = bool.Parse(dt.Rows[0]["MAKEACTIVE"].ToString());
                ((CheckBox)currentPage.FindControl("NACOMP")).Checked = bool.Parse(dt.Rows[0]["NACOMP"].ToString());
                ((CheckBox)currentPage.FindControl("DELCOMP")).Checked = bool.Parse(dt.Rows[0]["DELCOMP"].ToString());
                ((CheckBox)currentPage.FindControl("RMADCOMP")).Checked = bool.Parse(dt.Rows[0]["RMADCOMP"].ToString());
                ((CheckBox)currentPage.FindControl("NAADCOMP")).Checked = bool.Parse(dt.Rows[0]["NAADCOMP"].ToString());
                ((CheckBox)currentPage.FindControl("RMDICOMP")).Checked = bool.Parse(dt.Rows[0]["RMDICOMP"].ToString());
                ((CheckBox)currentPage.FindControl("NADICOMP")).Checked = bool.Parse(dt.Rows[0]["NADICOMP"].ToString());

                ((TextBox)currentPage.FindControl("Listenport")).Text = dt.Rows[0]["Listenport"].ToString();
                ((TextBox)currentPage.FindControl("ConcurrentThreads")).Text = dt.Rows[0]["ConcurrentThreads"].ToString();
                ((TextBox)currentPage.FindControl("IPscanThreads")).Text = dt.Rows[0]["IPscanThreads"].ToString();
            }

            // Every postback saves. It reads the raw form fields, not the control state.
            if (currentPage.IsPostBack)
            {
                SaveServerOptions();
            }
        }

        /// <summary>
        /// An unchecked HTML checkbox is not posted at all, so anything other than "on" is stored
        /// as 0. The day, port and thread fields are passed as strings, and any conversion is left
        /// to the database. Parameter numbers match the vN variable suffixes.
        /// </summary>
        private static void SaveServerOptions()
        {
            HttpContext context = HttpContext.Current;

            // Each switch becomes 1 or 0. A checked DELHIST posts "on" and gives v2 = 1. An
            // unchecked one is absent, so the indexer returns null and v2 = 0.
            int v2 = context.Request["DELHIST"] == "on" ? 1 : 0;
            int v7 = context.Request["REFRADCOMP"] == "on" ? 1 : 0;
            int v8 = context.Request["REFRADUSERS"] == "on" ? 1 : 0;
            int v11 = context.Request["RMADUSER"] == "on" ? 1 : 0;
            int v12 = context.Request["RMDIUSER"] == "on" ? 1 : 0;
            int v13 = context.Request["MAKEACTIVE"] == "on" ? 1 : 0;

            // The day counts are kept as the raw posted text, which is empty or null when the
            // field is missing; no range or number check is made here.
            string v33 = context.Request["DELHISTDAYS"];
            string v34 = context.Request["DELEVENTDAYS"];
            string v35 = context.Request["DELSYSLOGDAYS"];
            string v36 = context.Request["DELLOGONINFO"];
            string v37 = context.Request["DELCOMPDAYS"];
            string v38 = context.Request["NACOMPDAYS"];

            // The computer switches are read after the day fields but keep their own parameter
            // numbers, so their order here has no effect on the UPDATE.
            int v10 = (context.Request["NACOMP"] == "on") ? 1 : 0;
            int v9 = (context.Request["DELCOMP"] == "on") ? 1 : 0;
            int v46 = (context.Request["RMADCOMP"] == "on") ? 1 : 0;
            int v47 = (context.Request["NAADCOMP"] == "on") ? 1 : 0;
            int v48 = (context.Request["RMDICOMP"] == "on") ? 1 : 0;
            int v49 = (context.Request["NADICOMP"] == "on") ? 1 : 0;

            // The server name is read again from the request instead of being passed in from Load,
            // so a postback must still carry servername in its URL or form, or the UPDATE is given
            // a null name.
            string servername = context.Request["servername"];
            string v50 = context.Request["Listenport"];
            string v51 = context.Request["ConcurrentThreads"];
            string v52 = context.Request["IPscanThreads"];

            // All twenty-one columns are set in one statement, so a save writes every field or
            // none of them. The affected row count is not read, so a name that matches no row goes
            // unreported and the update notification below still runs.
            DB.ExecuteNonQuery("UPDATE tsysASServers SET " +
                                    "Listenport=@p50,ConcurrentThreads=@p51,IPscanThreads=@p52,DELHIST=@p2,REFRADCOMP=@p7,REFRADUSERS=@p8,DELCOMP=@p9,NACOMP=@p10,RMADUSER=@p11,RMDIUSER=@p12,MAKEACTIVE=@p13,DELHISTDAYS=@p33,DELEVENTDAYS=@p34,DELSYSLOGDAYS=@p35,DELLOGONINFO=@p36,DELCOMPDAYS=@p37,NACOMPDAYS=@p38,RMADCOMP=@p46,NAADCOMP=@p47,RMDICOMP=@p48,NADICOMP=@p49" +
                                    " WHERE Servername=@Servername",
                                   DB.NewDBParameter("@Servername", servername),
                                   DB.NewDBParameter("@p2", v2),
                                   DB.NewDBParameter("@p7", v7),
                                   DB.NewDBParameter("@p8", v8),
                                   DB.NewDBParameter("@p9", v9),
                                   DB.NewDBParameter("@p10", v10),
                                   DB.NewDBParameter("@p11", v11),
                                   DB.NewDBParameter("@p12", v12),
                                   DB.NewDBParameter("@p13", v13),
                                   DB.NewDBParameter("@p33", v33),
                                   DB.NewDBParameter("@p34", v34),
                                   DB.NewDBParameter("@p35", v35),
                                   DB.NewDBParameter("@p36", v36),
                                   DB.NewDBParameter("@p37", v37),
                                   DB.NewDBParameter("@p38", v38),
                                   DB.NewDBParameter("@p46", v46),
                                   DB.NewDBParameter("@p47", v47),
                                   DB.NewDBParameter("@p48", v48),
                                   DB.NewDBParameter("@p49", v49),
                                   DB.NewDBParameter("@p50", v50),
                                   DB.NewDBParameter("@p51", v51),
                                   DB.NewDBParameter("@p52", v52));

            // Sent after the update so consumers of the AsServers item are told the server
            // settings changed.
            UpdateController.Update(UpdateItem.AsServers);
        }
    }
}
