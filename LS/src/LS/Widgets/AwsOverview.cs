/*
 * Drives an AWS overview widget. On a save request, the posted checkboxes and height become a
 * fresh XML state on the current BaseControl handler, which is then saved. Otherwise the stored
 * state is loaded. ShowWidget then turns that state into the ref display flags and height, asks
 * AwsController for the matching containers and collects their regions. All results reach the
 * caller only through the ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Xml.Linq;
using LS.Controllers.Aws;
using LS.DAL;
using LS.Models.AWS;

namespace LS.Widgets
{
    public static class AwsOverview
    {
        public static void Load(Object sender, EventArgs e, ref HtmlForm widgetForm, ref List<AwsContainer> awsContainers, ref List<AwsRegion> awsRegions, ref bool showAvailabilityZones, ref bool showSubnets, ref bool showInstances, ref bool showSecurityGroups, ref bool showVolumes, ref bool showElasticGpus, ref bool showNetworkInterfaces, ref bool defaultexpanded, ref string height)
        {
            var context = HttpContext.Current;

            var bc = (BaseControl)HttpContext.Current.CurrentHandler;
            widgetForm.Action = bc.FormAction;

            if (bc.IsSaveState())
            {
                bc.State = new XElement("state", "");

                //Save values passed to widget
                bc.State.Add(new XElement(new XElement("showavailabilityzones", (context.Request["showavailabilityzones"] == "on" ? 1 : 0))));
                bc.State.Add(new XElement(new XElement("showsubnets", (context.Request["showsubnets"] == "on" ? 1 : 0))));
                bc.State.Add(new XElement(new XElement("showinstances", (context.Request["showinstances"] == "on" ? 1 : 0))));
                bc.State.Add(new XElement(new XElement("showsecuritygroups", (context.Request["showsecuritygroups"] == "on" ? 1 : 0))));
                bc.State.Add(new XElement(new XElement("showvolumes", (context.Request["showvolumes"] == "on" ? 1 : 0))));
                bc.State.Add(new XElement(new XElement("showelasticgpus", (context.Request["showelasticgpus"] == "on" ? 1 : 0))));
                bc.State.Add(new XElement(new XElement("shownetworkinterfaces", (context.Request["shownetworkinterfaces"] == "on" ? 1 : 0))));

                bc.State.Add(new XElement(new XElement("defaultexpanded", (context.Request["defaultexpanded"] == "on" ? 1 : 0))));

                // Heights that are blank, non-numeric or 100 or less become "auto". For example,
                // "80" stores "auto" and "250" stores "250".
                var h = 0;
                if (!string.IsNullOrEmpty(context.Request["awsheight"]))
                    int.TryParse(context.Request["awsheight"], out h);
                bc.State.Add(new XElement(new XElement("height", h > 100 ? h.ToString() : "auto")));

                bc.SaveState();
                ShowWidget(ref awsContainers, ref awsRegions, ref showAvailabilityZones, ref showSubnets, ref showInstances, ref showSecurityGroups, ref showVolumes, ref showElasticGpus, ref showNetworkInterfaces, ref defaultexpanded, ref height);
            }
            else
            {
                bc.LoadState();
                ShowWidget(ref awsContainers, ref awsRegions, ref showAvailabilityZones, ref showSubnets, ref showInstances, ref showSecurityGroups, ref showVolumes, ref showElasticGpus, ref showNetworkInterfaces, ref defaultexpanded, ref height);
            }
        }

        static void ShowWidget(ref List<AwsContainer> awsContainers, ref List<AwsRegion> awsRegions, ref bool showAvailabilityZones, ref bool showSubnets, ref bool showInstances, ref bool showSecurityGroups, ref bool showVolumes, ref bool showElasticGpus, ref bool showNetworkInterfaces, ref bool defaultexpanded, ref string height)
        {
            var bc = (BaseControl)HttpContext.Current.CurrentHandler;
            if (bc.State != null)
            {
                // The ?. makes a missing element read as false instead of throwing, so state saved
                // without some flag still loads.
                showAvailabilityZones = bc.State.Element("showavailabilityzones")?.Value == "1";
                showSubnets = bc.State.Element("showsubnets")?.Value == "1";
                showInstances = bc.State.Element("showinstances")?.Value == "1";
                showSecurityGroups = bc.State.Element("showsecuritygroups")?.Value == "1";
                showVolumes = bc.State.Element("showvolumes")?.Value == "1";
                showElasticGpus = bc.State.Element("showelasticgpus")?.Value == "1";
                showNetworkInterfaces = bc.State.Element("shownetworkinterfaces")?.Value == "1";
                defaultexpanded = bc.State.Element("defaultexpanded")?.Value == "1";

                height = bc.State.Element("height")?.Value ?? "auto";
            }
            else
            {
                // Without state, only zones, subnets and instances are switched on. The other
                // flags keep whatever values the caller passed in, and no state is saved on this
                // path.
                showAvailabilityZones = true;
                showSubnets = true;
                showInstances = true;
                height = "auto";
            }

            var controller = new AwsController(new AwsRepository());
            // Availability zones and subnets share the first argument, so either flag alone
            // requests that data.
            awsContainers = controller.GetAwsContainersForWidget(showAvailabilityZones || showSubnets, showInstances, showSecurityGroups, showElasticGpus, showVolumes, showNetworkInterfaces, false, false, false, false, false);

            // The region list is created only when at least one container exists, so with none,
            // awsRegions keeps its incoming value, which may be null. Entries already in the list
            // are kept and count toward the duplicate check below.
            foreach (var awsRegion in awsContainers.Select(x => x.AwsRegion).Distinct().ToList())
            {
                if (awsRegions == null)
                    awsRegions = new List<AwsRegion>();

                // Regions whose Region is null are skipped, and duplicates are judged by Code,
                // because Distinct above may still leave separate objects that share a Code.
                if(awsRegion.Region != null && awsRegions.Count(x => x.Code == awsRegion.Code) == 0)
                    awsRegions.Add(awsRegion);
            }

        }
    }
}
