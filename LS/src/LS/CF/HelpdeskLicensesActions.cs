/*
 * Handles license-management actions on a helpdesk page, picked by the "action" request parameter.
 * Each action runs only on postback, through a LicenseController built on a ConfigRepository; the
 * cached License is used only to test a submitted key. Any other action does nothing.
 */
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using System;
using System.Web;
using System.Web.UI;

namespace LS.CF
{
    public class HelpdeskLicensesActions
    {
        public static void Load(object sender, EventArgs e)
        {
            var lic = (License)CacheController.GetFromCache(CacheItem.License);
            var p = (Page)HttpContext.Current.Handler;
            var c = HttpContext.Current;
            var licController = new LicenseController(new ConfigRepository());

            // A missing or unknown action matches no case and leaves the request unchanged.
            switch (c.Request["action"]) {
                case "addagentlicense": {
                    if (p.IsPostBack) {
                        string licensekey = c.Request["licensekey"];

                        // A nonzero Key from TestAgentLicense adds the key as an agent license;
                        // zero instead builds a whole new license from the key and stores it.
                        if (lic.TestAgentLicense(licensekey).Key != 0)
                            licController.AddAgentLicense(licensekey);
                        else
                        {
                            var newlicense = licController.CreateLicenseWithKey(licensekey);

                            licController.AddLicense(newlicense);
                        }
                    }
                    break;
                }

                case "deletekey": {
                    if (p.IsPostBack)
                        licController.DeleteAgentKey();
                    break;
                }

                case "editagentlicense": {
                    if (p.IsPostBack)
                        licController.EditAgentLicense();
                    break;
                }
            }
        }
    }
}
