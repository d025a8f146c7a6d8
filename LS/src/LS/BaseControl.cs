/*
 * Serves as the base page for tab-control widgets: it reads the widget's TabControlID from the
 * request and builds the URLs the widget posts to and reloads from. It keeps the widget's settings
 * as XML stored per TabControlID in tsysWebTabControls. Callers run LoadState before reading State
 * and SaveState after changing it, and IsSaveState tells a post to FormAction apart from a plain
 * reload. RefreshWidget and AutoRefresh emit jQuery script that reloads the widget's #drbox
 * element, and view state is switched off entirely.
 */
using System;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using System.Web.UI;
using System.Data;
using System.Text;
using LS;

namespace LS
{
    public class BaseControl : Page
    {
        public BaseControl()
            : base()
        {
        }

        public string BaseUrl;
        public string FormAction;
        /// <summary>
        /// Parsed settings for this widget; stays null until LoadState finds a non-blank stored
        /// value, and SaveState writes nothing while it is null.
        /// </summary>
        public XElement State;
        /// <summary>
        /// Zero unless the request carried a TabcontrolID value, in which case every query and
        /// script below uses it.
        /// </summary>
        public Int32 TabControlID;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Example: TabcontrolID=7 on /w/a.aspx gives FormAction
            // /w/a.aspx?TabControlID=7&SaveState=1 and BaseUrl /w/a.aspx?TabControlID=7; a
            // non-numeric value makes Convert.ToInt32 throw.
            if (Request["TabcontrolID"] != null)
            {
                TabControlID = Convert.ToInt32(Request["TabcontrolID"]);
                FormAction = Request.CurrentExecutionFilePath + "?TabControlID=" + TabControlID.ToString() + "&SaveState=1";
                BaseUrl = Request.CurrentExecutionFilePath + "?TabControlID=" + TabControlID.ToString();
            }
        }

        public void LoadState()
        {
            DataTable tblData = new DataTable();
            tblData = DB.ExecuteDataset("select State from tsysWebTabControls where TabControlID=@p1", true, DB.NewDBParameter("@p1", TabControlID));
            if (tblData.Rows.Count > 0)
            {
                // A row holding only whitespace leaves State as it was, rather than handing an
                // empty string to XElement.Parse, which would throw.
                if (tblData.Rows[0]["state"].ToString().Trim() != "")
                {
                    State = XElement.Parse(tblData.Rows[0]["state"].ToString().Trim());
                }
            }
            tblData.Dispose();
        }

        public void SaveState()
        {
            if (State != null)
            {
                DB.ExecuteNonQuery("update tsysWebTabControls set State=@State where TabControlID=@TabControlID", DB.NewDBParameter("@State", State.ToString()), DB.NewDBParameter("@TabControlID", TabControlID));
            }
        }
        public void RefreshWidget()
        {
            StringBuilder jscode = new StringBuilder("<html>");
            jscode.AppendLine();
            jscode.AppendLine("<head>");
            jscode.AppendLine("<script src=\"" + General.PathPrefix() + "js/jquery-1.9.1.min.js\" type=\"text/javascript\"></script>");
            jscode.AppendLine("<script type=\"text/javascript\">");
            jscode.AppendLine("$(document).ready(function(){");
            jscode.AppendLine("$.ajaxSetup({cache: false});");
            jscode.AppendLine("var str;");
            jscode.AppendLine("str = \"<div style='text-align:center'><img src='" + General.PathPrefix() + "images/loading.gif' width='32' heigth='32'/></div>\";");
            jscode.AppendLine("$(parent.document).find('#drbox" + TabControlID.ToString() + "').html(str);");
            // The GET sends TabControlID but no SaveState, so the reloaded page sees IsSaveState
            // as false, and its output replaces the loading image in the parent's #drbox element.
            jscode.AppendLine("$.get('" + Request.CurrentExecutionFilePath + "', { TabControlID : " + TabControlID.ToString() + "}, function(data){$(parent.document).find('#drbox" + TabControlID.ToString() + "').html(data);});");
            jscode.AppendLine("});");
            jscode.AppendLine("</script>");
            jscode.AppendLine("</head>");
            jscode.AppendLine("<body>123 iframe");
            jscode.AppendLine("</body>");
            jscode.AppendLine("</html>");
            // Response.End stops the request here, so the page sends only this HTML document.
            Response.Clear();
            Response.Write(jscode.ToString());
            Response.End();
            jscode = null;
        }
        public string AutoRefresh(int Seconds)
        {
            StringBuilder jscode = new StringBuilder("<script type=\"text/javascript\">");
            jscode.AppendLine();
            jscode.AppendLine("$.ajaxSetup({cache: false});");
            jscode.AppendLine("$(document).ready(function () {");
            jscode.AppendLine("refreshId" + TabControlID.ToString() + " = window.clearInterval(refreshId" + TabControlID.ToString() + ");");
            // The interval only reloads while no .editpanel inside this widget's box is visible,
            // so open edits are not overwritten; each reload first clears the interval and then
            // loads BaseUrl into the box.
            jscode.AppendLine("var refreshId" + TabControlID.ToString() + " = setInterval(function () {");
               //if there is no open edit panel
            jscode.AppendLine("if (!($('#drbox" + TabControlID.ToString() + "').find('.editpanel').is(':visible'))) {");
                //clear setInterval to stop refreshing
            jscode.AppendLine("refreshId" + TabControlID.ToString() + " = window.clearInterval(refreshId" + TabControlID.ToString() + ");");
                //refresh the content
            jscode.AppendLine("$('#drbox" + TabControlID.ToString() + "').load('" + BaseUrl + "');");
            jscode.AppendLine("}");
            jscode.AppendLine("}, " + Seconds.ToString() + "000);");//the "000" at the end of the number is used to convert seconds into miliseconds e.g 5000 would be 5 seconds.
            jscode.AppendLine("});");
            jscode.AppendLine("</script>");
            return jscode.ToString();
        }

        public bool IsSaveState()
        {
            // True only for requests built from FormAction, which appends SaveState=1.
            if (Request["SaveState"] == "1")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// These three overrides keep page state from being saved or restored, so postbacks carry
        /// no view state and widgets depend on request values and State instead.
        /// </summary>
        protected override void SavePageStateToPersistenceMedium(object state)
        {
        }
        protected override Object LoadPageStateFromPersistenceMedium()
        {
            return null;
        }
        protected override object SaveViewState()
        {
            return null;
        }
    }
}
