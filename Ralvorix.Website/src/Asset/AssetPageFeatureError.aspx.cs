/*
 * Chooses which feature error, if any, applies to an asset from query values: the asset type is
 * checked first, then manufacturer, host type id and MAC as fallbacks. The result is left in the
 * public ErrorType field.
 */
using System;
using System.Collections.Generic;
using LS.Enums;

public partial class Asset_AssetPageFeatureError : System.Web.UI.Page {
    /// <summary>
    /// Asset types for which a non-empty MAC yields ActionDeviceNotRecognized; Hypervisor never
    /// reaches that check because the switch already assigns it an error.
    /// </summary>
    readonly HashSet<AssetType> _allowOverwriteByRecognition = new HashSet<AssetType>(new List<AssetType>() { AssetType.Unknown, AssetType.Hypervisor, AssetType.Computer, AssetType.BlackBox });

    /// <summary>
    /// Stays null when no rule matches.
    /// </summary>
    public FeatureErrorType? ErrorType;

    protected void Page_Load(object sender, EventArgs e) {
        var assetType = (AssetType)int.Parse(Request["assettype"]);
        var manufacturer = Request["manufacturer"].Trim();
        var hosttypeid = Request["hosttypeid"];
        var mac = Request["mac"].Trim();

        switch (assetType) {
            case AssetType.Windows:
                // Only host type id 3 marks a Windows asset here; other values fall through to the
                // checks below, e.g. 4 becomes ManageFunctionDisabled.
                if (string.IsNullOrEmpty(hosttypeid) == false && int.Parse(hosttypeid) == 3) {
                    ErrorType = FeatureErrorType.ManageEnterpriseUnsupportedHosttype;
                }
                break;
            case AssetType.XenVirtualMachine:
            case AssetType.XenServer:
            case AssetType.XenCenter:
                ErrorType = FeatureErrorType.ManageEnterpriseUnsupportedReprov;
                break;
            case AssetType.EsxHost:
            case AssetType.Vcenter:
                ErrorType = FeatureErrorType.ManageEnterpriseUnsupportedManageVms;
                break;
            case AssetType.VmwareGuest:
            case AssetType.HyperVGuest:
                ErrorType = FeatureErrorType.ManageEnterpriseUnsupportedHosttype;
                break;
            case AssetType.Hypervisor:
            case AssetType.HyperVHost:
                ErrorType = FeatureErrorType.DellWarrentyUnsupportedManageVms;
                break;
            case AssetType.SmartphoneAndroid:
            case AssetType.Smartphone_iOS:
                ErrorType = FeatureErrorType.ManageFunctionDisabled;
                break;
        }

        // Fallbacks run only when the switch assigned nothing, and the first match wins.
        if (ErrorType.HasValue == false) {
            // Compared after Trim and lower-casing, so " XEN " also matches.
            if (manufacturer.ToLowerInvariant() == "xen")
                ErrorType = FeatureErrorType.ManageEnterpriseUnsupportedReprov;
            else if (string.IsNullOrEmpty(hosttypeid) == false && int.Parse(hosttypeid) == 4) {
                ErrorType = FeatureErrorType.ManageFunctionDisabled;
            } else if (string.IsNullOrEmpty(mac) == false && _allowOverwriteByRecognition.Contains(assetType)) {
                ErrorType = FeatureErrorType.ActionDeviceNotRecognized;
            }
        }
    }
}
