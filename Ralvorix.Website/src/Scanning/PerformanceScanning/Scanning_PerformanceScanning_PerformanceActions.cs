/*
 * Handles creating, editing, deleting, enabling and renaming performance targets from request
 * values, and loads the lists the target form needs. The constructor builds three controllers that
 * the methods share, choosing the report repository from a cached flag. Add and edit follow the
 * same sequence: FillPerformanceTarget builds a target from request fields,
 * ValidatePerformanceTarget throws CustomException on bad input, the controller saves the target,
 * and InsertLogItem records the change. The add path returns an HTML table row for the new target.
 */
using LS;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Exceptions;
using LS.Extensions;
using LS.IDAL;
using LS.Models;
using LS.WS.Exclude;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

public partial class Scanning_PerformanceScanning_PerformanceActions : PageBase
{

    public List<Report> Reports;
    public List<AssetGroup> AssetGroups;
    public PerformanceTarget PerformanceTarget;

    private readonly AssetGroupController _assetGroupController;
    private readonly ReportController _reportController;
    private readonly PerformanceTargetController _performanceTargetController;

    public Scanning_PerformanceScanning_PerformanceActions()
    {
        _assetGroupController =  new AssetGroupController(new AssetGroupRepository());
        // A true cached flag selects the SQL Server report repository, and false selects the SQL
        // CE one.
        IReportRepository reportRepository = (bool)CacheController.GetFromCache(CacheItem.ConnectedToScanningServer) ? new ReportRepositorySqlServer() : new ReportRepositorySqlCe();
        _reportController = new ReportController(reportRepository);
        _performanceTargetController = new PerformanceTargetController(new PerformanceTargetRepository());

    }

    /// <summary>
    /// Prepares the form for a new target with the report and asset group choices and a blank
    /// target.
    /// </summary>
    private void LoadAddPerformanceTarget()
    {
        Reports = _reportController.GetReportsWithAssets();
        AssetGroups = _assetGroupController.GetAssetGroups();
        PerformanceTarget = new PerformanceTarget();
    }


    /// <summary>
    /// Works like the add form but loads the stored target named by the TargetId request value; a
    /// missing or non-numeric id makes int.Parse throw.
    /// </summary>
    private void LoadEditPerformanceTarget()
    {
        int targetId = int.Parse(Request["TargetId"]);
        PerformanceTarget = _performanceTargetController.GetPerformanceTarget(targetId);

        Reports = _reportController.GetReportsWithAssets();
        AssetGroups = _assetGroupController.GetAssetGroups();
    }

    private JsReturnObject AddPerformanceTarget()
    {
        PerformanceTarget target = FillPerformanceTarget();
        ValidatePerformanceTarget(target);
        _performanceTargetController.AddPerformanceTarget(target);

        InsertLogItem(LogAction.Added, "Added performance target '", target);

        var returnObject = new JsReturnObject();
        // Builds one table row as cell strings, in the order of id, checkbox, name, type, group
        // text, interval, last-scans toggle, edit and delete; the name and group text are
        // HTML-encoded so they show as plain text.
        returnObject.AddedRows.Add(new[] {
            target.Id.ToString(),
            "<input type='checkbox' "+ (target.Enabled?"checked":"") +" />",
            HttpUtility.HtmlEncode(target.Name),
            target.TargetGroupType.GetDescription(),
            HttpUtility.HtmlEncode(target.TargetGroupText),
            target.IntervalText,
            "<a href='#' data-id='"+ target.Id + "' class='lastscans btn' data-shown='0'><img src='"+General.PathPrefix() + "images/expand.gif' style='padding-top:2px;' width='9' height='9'>&nbsp; Show last scans</a><div class='lastScansList' style='display: none;'></div>",
            "<a title='Edit Performance Target' class='editTarget' style='cursor: pointer'><img alt='edit' src='" + General.PathPrefix() + "images/edit.png' width='16' height='16'/></a>",
            "<a class='table-action-deletelink' rel='DeletePerformanceTarget' href='#'><img src='" + General.PathPrefix() + "images/delete16.png' width='16' height='16'/></a>"
        });

        return returnObject;
    }

    private JsReturnObject EditPerformanceTarget()
    {
        PerformanceTarget target = FillPerformanceTarget();
        ValidatePerformanceTarget(target);
        _performanceTargetController.UpdatePerformanceTarget(target);

        InsertLogItem(LogAction.Updated, "Edited performance target '", target);

        return new JsReturnObject {ReturnObject = target};
    }

    private JsReturnObject DeletePerformanceTarget()
    {
        var targetId = int.Parse(Request["TargetId"]);
        // The target is read for the log message before it is removed, while it can still be
        // looked up.
        InsertLogItem(LogAction.Removed, "Deleted performance target '", _performanceTargetController.GetPerformanceTarget(targetId));
        _performanceTargetController.RemovePerformanceTarget(targetId);
        return new JsReturnObject();
    }

    private JsReturnObject ChkTblPerformanceTargets()
    {
        int targetId = int.Parse(Request["TargetId"]);
        // Only the exact string "1" enables the target; any other value, including a missing one,
        // disables it.
        bool enabled = Request["Enabled"] == "1";
        _performanceTargetController.TogglePerformanceTarget(targetId, enabled);
        return new JsReturnObject();
    }

    private JsReturnObject TblPerformanceTargets()
    {
        int targetId = int.Parse(Request["TargetId"]);
        string value = Request["Value"];
        _performanceTargetController.UpdatePerformanceTargetName(targetId,value);
        // Returns the new name HTML-encoded as a single cell so the table can show it.
        return new JsReturnObject() { AddedRows = { new[] { HttpUtility.HtmlEncode(value) } } };
    }


    private void ValidatePerformanceTarget(PerformanceTarget performanceTarget)
    {
        // The interval is in minutes, so 5 is the lowest value allowed and 4 is rejected.
        if (performanceTarget.Interval < 5) throw new CustomException("The interval must be at least 5 minutes.","");
        if (performanceTarget.TargetGroupType == TargetGroupType.Assets && performanceTarget.Assets.Count == 0) throw new CustomException("At least one asset should be selected when using an asset selection.","");
    }

    private PerformanceTarget FillPerformanceTarget()
    {
        // Blank fields fall back to defaults: Id 0, target group type 1, interval 5 and no asset
        // group. The interval needs both parts, so IntervalMin 30 with IntervalHours 2 gives 30 +
        // 2 * 60 = 150 minutes, and a blank in either part gives 5.
        var pt = new PerformanceTarget
        {
            Id = String.IsNullOrWhiteSpace(Request["Id"]) ? 0 : int.Parse(Request["Id"]),
            Name = Request["Name"],
            TargetGroupType = (TargetGroupType)(String.IsNullOrWhiteSpace(Request["targetGroupType"]) ? 1 : int.Parse(Request["targetGroupType"])),
            Interval = String.IsNullOrWhiteSpace(Request["IntervalMin"]) || String.IsNullOrWhiteSpace(Request["IntervalHours"]) ? 5 : int.Parse(Request["IntervalMin"]) + int.Parse(Request["IntervalHours"]) * 60,
            AssetGroupId = !String.IsNullOrWhiteSpace(Request["assetGroup"]) ? int.Parse(Request["assetGroup"]) : null,
            ReportQuery = Request["reportQuery"],
            Enabled = true
        };

        if (!String.IsNullOrWhiteSpace(Request["assets"]))
        {
            // The assets value is a comma-separated id list, so "3,7" adds assets 3 and 7; any
            // part that is not a number makes int.Parse throw. Assets are added whatever the group
            // type.
            var assetIds = Request["assets"].Split(',').Select(int.Parse).ToList();
            foreach (var assetId in assetIds) pt.Assets.Add(new Asset() { AssetId = assetId });
        }

        // Only the asset group and query types load a related object; an asset group type with no
        // group id looks up id 0.
        switch (pt.TargetGroupType)
        {
            case TargetGroupType.AssetGroups:
                pt.AssetGroup = _assetGroupController.GetAssetGroup(pt.AssetGroupId ?? 0);
                break;
            case TargetGroupType.Query:
                pt.Report = _reportController.GetReport(pt.ReportQuery);
                break;
        }

        return pt;
    }


    /// <summary>
    /// Logs the description, target name, group type name and target text for the current user.
    /// </summary>
    private void InsertLogItem(LogAction logAction, string description, PerformanceTarget target)
    {
        var targetText = target.TargetGroupText;

        // When assets are selected, their names replace the group text and are joined with " , ",
        // so two assets give "PC1 , PC2".
        if (target.Assets.Count > 0)
        {
            targetText = string.Empty;
            var assetController = new AssetController(
                new AssetRepository(),
                new VmwareRepository(),
                new DalteLorRepository(),
                new AssetMacAddressRepository(),
                new OidRepository(),
                new LS.Controllers.Azure.AzureController(new AzureRepository()),
                new LS.Controllers.Intune.IntuneController(new IntuneRepository()),
                new LS.Controllers.Aws.AwsController(new AwsRepository()));

            foreach (var asset in target.Assets)
            {
                targetText += ((!String.IsNullOrEmpty(targetText)) ? " , " : "") + assetController.GetAssetName(asset.AssetId);
            }

        }

        LoggingController.InsertLogItem(logAction, description + target.Name + " - " + target.TargetGroupType + " - " + targetText, LS.User.Current());
    }

}
