using System;
using LS.Controllers;
using LS.Enums;
using LS.Models.ViewModels;

namespace LS.WS
{
    /// <summary>
    /// Code for MainMaster/TopBar.aspx: the licence notice of the top bar, for the licence states the older main
    /// master's top bar names (an invalid key, a trial key used before, an expired or rejected key within or after its
    /// ten days of grace, a trial key, a helpdesk agent licence about to expire or expired), with its texts and links;
    /// and whether the installation has a cloud configuration (tsysCloudConfiguration, as the main master reads it).
    /// </summary>
    public static class TopBar
    {
        private const string PurchaseLink = "https://www.assetvendor.example/purchase.aspx";
        private const string UpdateRequiredLink = "https://www.assetvendor.example/license-update-required/";
        private const string RenewLink = "http://www.assetvendor.example/quotes/currentCustomer.aspx?customer=Current+Customer";

        public static TopBarViewModel Load()
        {
            var model = new TopBarViewModel { Icon = "license_key.png" };
            var license = (License)CacheController.GetFromCache(CacheItem.License);
            if (license != null)
                SetLicenseNotice(model, license);
            model.HasCloudConfig = Convert.ToInt32(DB.ExecuteScalar("SELECT COUNT(*) FROM tsysCloudConfiguration")) > 0;
            return model;
        }

        private static void SetLicenseNotice(TopBarViewModel model, License license)
        {
            bool expiring = DateTime.Now > license.Validto && DateTime.Now < license.Validto.AddDays(10).Date;
            bool reverted = DateTime.Now >= license.Validto.AddDays(10).Date;
            if (license.Status == LicenseStatus.Invalid)
            {
                Notice(model, "Invalid license key", General.PathPrefix() + "Configuration/", "More information",
                    "Your license key with order reference number " + license.OrderReference + " is invalid.");
                model.LicenseButtonText = "Click here for more information";
            }
            else if (license.Status == LicenseStatus.AlreadyUsed)
                Notice(model, "Trial key already used", PurchaseLink, "Purchase",
                    "You already used a trial key. Ralvorix has reverted to freeware mode.");
            else if (license.Status == LicenseStatus.Rejected || expiring)
            {
                if (license.Edition == LicenseType.Trial)
                    Notice(model, "Expired trial license", PurchaseLink, "Purchase", "Expired trial license. " +
                        (reverted ? "Ralvorix has reverted to freeware mode." : "Reverting to Freeware mode within " + license.GraceDaysLeft + " days."));
                else
                {
                    Notice(model, "License update required", UpdateRequiredLink, "Get assistance", "License update required. " +
                        (reverted ? "Installation reverted to Freeware mode." : "Reverting to Freeware mode within " + license.GraceDaysLeft + " days."));
                    model.LicenseButtonText = "Get assistance";
                }
            }
            else if (license.Edition == LicenseType.Trial)
                Notice(model, "Trial license (" + (license.Assets != 0 ? license.Assets.ToString() : "Unlimited") + " assets)", PurchaseLink, "Purchase",
                    "Trial license (" + (license.Assets != 0 ? license.Assets.ToString() : "Unlimited") + " assets).");
            else if (license.AgentLicenseError > 0 && User.Current().IsInRole(Permission.Server_Configuration))
                Notice(model, license.AgentLicenseError == 1 ? "Agent license expiring" : "Agent license expired", RenewLink, "Renew",
                    license.AgentLicenseError == 1 ? "A helpdesk agent license is about to expire." : "A helpdesk agent license has expired.");
        }

        private static void Notice(TopBarViewModel model, string text, string link, string action, string message)
        {
            model.LicenseText = text;
            model.LicenseActionLink = link;
            model.LicenseActionText = action;
            model.LicenseMessage = message;
        }
    }
}
