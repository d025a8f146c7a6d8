/*
 * Parses the request's "id" and replaces the ref list with that performance target's last scans,
 * fetched through a controller over a new repository; a missing or non-numeric id throws.
 */
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using LS.Controllers;
using LS.Models;

namespace LS.CF
{
    public class PerformanceLastScans
    {
        public PerformanceLastScans()
        {
        }

        public static void Load(ref List<PerformanceTargetScan> scans)
        {
            int id = int.Parse(System.Web.HttpContext.Current.Request["id"]);

            scans = new PerformanceTargetController(new LS.DAL.PerformanceTargetRepository()).GetPerformanceTargetLastScans(id);
        }

    }
}
