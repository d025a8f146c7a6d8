/*
 * Answers a first-run page request by writing scan-server information as JSON when the request's
 * action is getdata, fetching it through a controller built on three repositories; a tracker value
 * is then set on every call.
 */
using LS.Controllers;
using LS.DAL;
using System;
using System.Web;
using Newtonsoft.Json;
using LS.WS.Exclude;
namespace LS.WS
{
    public static class FirstRunScan
    {
        public static void Load(object sender, EventArgs e, ref bool inprogress, ref int placeinqueue, ref bool serverdown)
        {
            HttpContext context = HttpContext.Current;
            // Any other action, or none, writes no response body.
            if (context.Request["action"] == "getdata")
            {
                getdata(context);
            }
            Tracker.SetValue("Inno Setup CodeFile: CO", "1");
        }

        private static void getdata(HttpContext c)
        {
            // Starts as an empty object so a JSON body is still written if the fetch throws.
            var query = new Models.ScanserverInfo();
            try
            {
                query = new ScanserverInfoController(new ScanServerRepository(), new CurrentScanRepository(), new AssetRepository()).GetScanserverInfo();

            }
            catch (Exception ex)
            {
                // The error is only logged, not rethrown.
                ErrorLogging.LogToFile(ex, "");
            }
            c.Response.Write(JsonConvert.SerializeObject(query));
        }
    }
}
