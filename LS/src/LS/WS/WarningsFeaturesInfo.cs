using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Enums;
using LS.Models;
using LS.Models.ViewModels;

namespace LS.WS
{
    /// <summary>
    /// Code for MainMaster/WarningsFeaturesInfo.aspx, the main master's warnings and features menu: the new features
    /// (dbo.NewFeature), the gated ones the licence keeps disabled and the installation notices
    /// (dbo.LocalInstallationNotification) the user may see and has not dismissed in this session
    /// (GlobalActions closefeatureinfo / closelocalinstallationnotificationinfo).
    /// </summary>
    public static class WarningsFeaturesInfo
    {
        public const string DismissedFeatures = "dismissedfeatureinfo";
        public const string DismissedNotifications = "dismissedlocalinstallationnotifications";

        public static WarningsFeaturesInfoViewModel Load(object sender, EventArgs e)
        {
            WebUser user = User.Current();
            var model = new WarningsFeaturesInfoViewModel();
            model.License = (License)CacheController.GetFromCache(CacheItem.License);
            model.FeatureWarningQuerystring = MainMaster.FeatureWarningQuerystring(model.License);

            HashSet<int> dismissed = Dismissed(DismissedFeatures);
            foreach (DataRow row in DB.ExecuteDataset("SELECT NewFeatureId, Name, Description, Icon, Link, Version, IsGated, PermissionId, MenuLink FROM dbo.NewFeature ORDER BY Version, Name").Rows)
            {
                if (!Allowed(user, row))
                    continue;
                var feature = new NewFeature
                {
                    FeatureId = (int)row["NewFeatureId"], Name = row["Name"].ToString(), Description = Utils.FixDbNull<string>(row["Description"]),
                    Icon = row["Icon"].ToString(), Link = row["Link"].ToString(), Version = row["Version"].ToString(),
                    IsGated = (bool)row["IsGated"], MenuLink = Utils.FixDbNull<string>(row["MenuLink"])
                };
                if (feature.IsGated)
                    model.GatedFeatures.Add(new[] { feature.Icon, feature.Name, feature.Link });
                if (!dismissed.Contains(feature.FeatureId))
                    model.NewFeatures.Add(feature);
            }
            model.ShowNewFeatures = model.NewFeatures.Count > 0;

            dismissed = Dismissed(DismissedNotifications);
            foreach (DataRow row in DB.ExecuteDataset("SELECT Id, Criticality, Category, Icon, Title, MenuUrl, KbUrl, Description, PermissionId, IsDismissable, EventDateToShow FROM dbo.LocalInstallationNotification WHERE DateValidUntil IS NULL OR DateValidUntil > GETDATE()").Rows)
            {
                Enums.Notification.Category category;
                Enums.Notification.Criticality criticality;
                // A notice under a heading or level the menu doesn't know has no place in it.
                if (!Allowed(user, row) || dismissed.Contains((int)row["Id"]) ||
                    !Enum.TryParse(row["Category"].ToString(), true, out category) || !Enum.TryParse(row["Criticality"].ToString(), true, out criticality))
                    continue;
                model.LocalInstallationNotifications.Add(new LocalInstallationNotification
                {
                    Id = (int)row["Id"], Category = category, Criticality = criticality, Icon = row["Icon"].ToString(), Title = row["Title"].ToString(),
                    MenuUrl = Utils.FixDbNull<string>(row["MenuUrl"]), KbUrl = Utils.FixDbNull<string>(row["KbUrl"]), Description = row["Description"].ToString(),
                    IsDismissable = (bool)row["IsDismissable"], EventDateToShow = row["EventDateToShow"] == DBNull.Value ? null : (DateTime)row["EventDateToShow"]
                });
            }
            return model;
        }

        /// <summary>Hides a feature or notice (by its id) for the rest of the session.</summary>
        public static void Dismiss(string kind, int id)
        {
            Dismissed(kind).Add(id);
        }

        private static HashSet<int> Dismissed(string kind)
        {
            var session = HttpContext.Current.Session;
            var ids = session[kind] as HashSet<int>;
            if (ids == null)
                session[kind] = ids = new HashSet<int>();
            return ids;
        }

        // A row with a PermissionId is for users holding that permission only.
        private static bool Allowed(WebUser user, DataRow row)
        {
            return row["PermissionId"] == DBNull.Value || user.IsInRole((Permission)(int)row["PermissionId"]);
        }
    }
}
