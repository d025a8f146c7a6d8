/*
 * Drives a bookmarks widget. On a save request it rebuilds the bookmark list from numbered title
 * and link form fields into the current BaseControl handler's XML state and saves it. Otherwise
 * the stored state is loaded. ShowWidget then hands the bookmarks element and its entry count back
 * through the ref parameters.
 */
using System;
using System.Linq;
using System.Web.UI.WebControls;
using LS;
using System.Xml.Linq;
using System.Web.UI.HtmlControls;
using System.Web;

namespace LS.Widgets
{
    public static class Bookmarks
    {
        public static void Load(Object sender, EventArgs e, ref HtmlForm WidgetForm, ref XElement bookmarks, ref HiddenField nrBookmarks)
        {
            HttpContext context = HttpContext.Current;

            BaseControl bc = (BaseControl)HttpContext.Current.CurrentHandler;
            WidgetForm.Action = bc.FormAction;

            if (bc.IsSaveState())
            {
                bc.State = new XElement("state", "");

                //Save bookmarks
                XElement bm,bms;

                Int32 nrb = 0;
                // nrBookmarks gives the highest field index to check. A blank or non-numeric value
                // parses to 0, so nothing is read and an empty list is saved.
                Int32.TryParse(context.Request["nrBookmarks"], out nrb);
                bms = new XElement("bookmarks");

                for (int i = 1; i < nrb + 1; i++)
                {
                    // Indexes without a link field are skipped, so gaps in the numbering drop out.
                    // A missing title gives an empty title element, since null content is ignored.
                    if (context.Request[("link" + i)] != null)
                    {
                        bm = new XElement("b");
                        bm.Add(new XElement("title", context.Request[("title" + i)]));
                        bm.Add(new XElement("link", context.Request[("link" + i)]));
                        bms.Add(bm);
                    }
                }
                bc.State.Add(new XElement(bms));
                bc.SaveState();

                ShowWidget(ref bookmarks, ref nrBookmarks);
                return;
            }
            bc.LoadState();
            ShowWidget(ref bookmarks, ref nrBookmarks);
        }
        private static void ShowWidget(ref XElement bookmarks, ref HiddenField nrBookmarks)
        {
            BaseControl bc = (BaseControl)HttpContext.Current.CurrentHandler;

            if (bc.State == null)
            {
                // Two default bookmarks are built here in memory only; nothing is saved on this
                // path.
                bc.State = new XElement("state", "");
                //Create some default bookmarks
                XElement bms = new XElement("bookmarks");
                XElement bm = new XElement("b");
                bm.Add(new XElement("title", "Google"));
                bm.Add(new XElement("link", "http://www.google.com"));
                bms.Add(bm);
                bm = new XElement("b");
                bm.Add(new XElement("title", "Ralvorix"));
                bm.Add(new XElement("link", "http://www.ralvorix.com/"));
                bms.Add(bm);
                bc.State.Add(bms);
            }

            bookmarks = bc.State.Element("bookmarks");
            // Counts every child of the bookmarks element, that is, each b entry, and writes that
            // count to the hidden field as text.
            nrBookmarks.Value = bookmarks.Elements().Count().ToString();
        }
    }
}
