/*
 * Configures a widget that shows an external page, with an optional separate address for each
 * weekday. On a save request, Load reads the address, height, title, daily flag and seven day
 * addresses from the posted form into the handler's XML state and saves it; otherwise it loads the
 * stored state. Both paths then call ShowWidget, which starts from defaults, overrides each value
 * from state where present, and makes sure the URLs array has seven entries.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using LS;
using LS.Enums;
using System.Web;

namespace LS.Widgets
{
    public static class Iframe
    {
        public static void Load(Object sender, EventArgs e, ref HtmlForm WidgetForm, ref string url, ref int height, ref string title, ref string[] URLs, ref bool dailyURL)
        {
            var context = HttpContext.Current;
            var baseControl = (BaseControl)HttpContext.Current.CurrentHandler;
            
            WidgetForm.Action = baseControl.FormAction;

            if (baseControl.IsSaveState())
            {
                baseControl.State = new System.Xml.Linq.XElement("state", "");
                var _url = new System.Xml.Linq.XElement("url", context.Request["siteURL"]);
                baseControl.State.Add(_url);
                // A missing or non-numeric height parses to 0, which the check below raises to the
                // minimum.
                Int32.TryParse(context.Request["siteHeight"], out height);

                // Heights below 50 are stored as 50: a posted 30 becomes 50, and so does the 0
                // from a failed parse.
                if (height == 0 || height < 50)
                {
                    height = 50;
                }

                var _height = new System.Xml.Linq.XElement("height", height);
                baseControl.State.Add(_height);
                var _title = new System.Xml.Linq.XElement("title", context.Request["siteTitle"]);
                baseControl.State.Add(_title);
                // The field name includes the handler's TabControlID, so the value read belongs to
                // this widget's tab.
                var _daily = new System.Xml.Linq.XElement("daily", context.Request["dailyURL" + baseControl.TabControlID]);
                baseControl.State.Add(_daily);
                // The caller's URLs array needs at least seven slots; index 0 is Sunday through 6
                // for Saturday, the same order as System.DayOfWeek.
                URLs[1] = context.Request["monURL"];
                URLs[2] = context.Request["tueURL"];
                URLs[3] = context.Request["wedURL"];
                URLs[4] = context.Request["thuURL"];
                URLs[5] = context.Request["friURL"];
                URLs[6] = context.Request["satURL"];
                URLs[0] = context.Request["sunURL"];
                // The day addresses are stored as one ';'-joined string, with null entries written
                // as empty, and are split back apart in ShowWidget.
                var _urLs = new System.Xml.Linq.XElement("urls", string.Join(";", URLs));
                baseControl.State.Add(_urLs);
                baseControl.SaveState();
                // ShowWidget resets every ref value and rereads it from the state just built.
                ShowWidget(ref url, ref height, ref title, ref URLs, ref dailyURL);
            }
            else
            {
                baseControl.LoadState();
                ShowWidget(ref url, ref height, ref title, ref URLs, ref dailyURL);
            }
        }

        private static void ShowWidget(ref string url, ref int height, ref string title, ref string[] URLs, ref bool dailyURL)
        {
            var baseControl = (BaseControl)HttpContext.Current.CurrentHandler;

            // These defaults remain when there is no state or when a state element is missing.
            height = 300;
            url = "http://www.intranet.example";
            title = "Iframe";
            URLs = new string[7];

            dailyURL = false;

            if (baseControl.State != null)
            {
                // Each value is read in its own try, so a missing element keeps only that one
                // default.
                try
                {
                    url = baseControl.State.Element("url").Value;
                }
                catch
                {
                    //if error, dafault value
                }

                try
                {
                    // A non-numeric stored height makes TryParse set height to 0 rather than keep
                    // 300.
                    Int32.TryParse(baseControl.State.Element("height").Value, out height);
                }
                catch
                {
                    //if error, dafault value
                }

                try
                {
                    title = baseControl.State.Element("title").Value;
                }
                catch
                {
                    //if error, dafault value
                }

                try
                {
                    URLs = baseControl.State.Element("urls").Value.Split(';');
                }
                catch
                {
                    //if error, dafault value
                }

                try
                {
                    // Only the text "on", which an HTML checkbox posts when checked without a
                    // value attribute, sets dailyURL.
                    dailyURL = baseControl.State.Element("daily").Value == "on" ? true : false;
                }
                catch
                {
                    //if error, dafault value
                }

            }

            // A shorter stored list is padded with empty strings up to seven, so "a;b" becomes a,
            // b and five empty entries. Without state the array stays at seven nulls.
            if (URLs.Length < 7)
            {
                string[] urls = new string[7];
                for (int i = 0; i < URLs.Length; i++)
                {
                    urls[i] = URLs[i];
                }
                for (int i = URLs.Length; i < 7; i++)
                {
                    urls[i] = "";
                }

                URLs = urls;
            }
        }
    }
}
