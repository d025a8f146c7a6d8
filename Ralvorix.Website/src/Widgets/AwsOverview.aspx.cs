using System;
using System.Collections.Generic;
using System.Web.UI.HtmlControls;
using LS.Models.AWS;

/// <summary>
/// Widgets/AwsOverview.aspx: the AWS overview widget (state showavailabilityzones/showsubnets/
/// showinstances/showsecuritygroups/showvolumes/showelasticgpus/shownetworkinterfaces/defaultexpanded/height): the VPCs
/// (AWS containers) with their subnets, instances and security groups, as LS.Widgets.AwsOverview loads them.
/// </summary>
public partial class Widgets_AwsOverview : LS.BaseControl
{
    protected HtmlForm WidgetForm;
    public List<AwsContainer> awsContainers = new List<AwsContainer>();
    public List<AwsRegion> awsRegions = new List<AwsRegion>();
    public bool showAvailabilityZones;
    public bool showSubnets;
    public bool showInstances;
    public bool showSecurityGroups;
    public bool showVolumes;
    public bool showElasticGpus;
    public bool showNetworkInterfaces;
    public bool defaultexpanded;
    public string height = "auto";

    /// <summary>The edit panel's check boxes: the posted field and whether it is set.</summary>
    public Dictionary<string, bool> Options()
    {
        return new Dictionary<string, bool> { { "showavailabilityzones", showAvailabilityZones }, { "showsubnets", showSubnets },
            { "showinstances", showInstances }, { "showsecuritygroups", showSecurityGroups }, { "showvolumes", showVolumes },
            { "showelasticgpus", showElasticGpus }, { "shownetworkinterfaces", showNetworkInterfaces }, { "defaultexpanded", defaultexpanded } };
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        LS.Widgets.AwsOverview.Load(sender, e, ref WidgetForm, ref awsContainers, ref awsRegions, ref showAvailabilityZones, ref showSubnets,
            ref showInstances, ref showSecurityGroups, ref showVolumes, ref showElasticGpus, ref showNetworkInterfaces, ref defaultexpanded, ref height);
    }
}
