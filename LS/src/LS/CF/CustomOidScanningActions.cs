/*
 * Handles the custom OID scanning target pages, choosing its work from the request's action value.
 * Load first invokes, by reflection, any private method whose name equals that action. It then
 * fills dropdown data, the edited target or import results on first page loads. Export runs in two
 * steps: a postback stores an XML document in the session slot "oidexport", and a later
 * ExportOIDXml request streams and clears it. Import likewise parses an uploaded file for review,
 * then saves the rows checked on postback. Every change goes through the OIDTargetController,
 * triggers an OIDTargets update and is logged, and errors return as JSON with Error and Emsg set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using System.Linq;
using System.Web;
using System.Xml.Linq;
using LS.Models;
using LS.WS.Exclude;
using LS.Exceptions;
using System.Reflection;
using System.Web.Script.Serialization;
using System.Xml.Serialization;
using LS.IDAL;

namespace LS.CF
{
public class CustomOidScanningActions {
    /// <summary>
    /// Created once per instance and shared by every action handler below.
    /// </summary>
    private OIDTargetController _oidTargetController;

    public CustomOidScanningActions() {
        _oidTargetController = new OIDTargetController();
    }

    /// <summary>
    /// The ref parameters are only assigned on the paths that need them; for other actions they
    /// keep the caller's values. JSON is written to the response only when some step produced a
    /// JsReturnObject.
    /// </summary>
    public void Load(
        HttpContext c,
        bool isPostBack,
        ref List<string> dsManufacturers,
        ref List<string> dsModels,
        ref List<OIDTargetType> types,
        ref OIDTarget target,
        ref List<OIDTarget> importExportTargets,
        ref string importOidError
    ) {
        JsReturnObject js = null;

        try {
            string action = c.Request["action"];

            // The action must name a private instance method taking (HttpContext, bool) and
            // returning JsReturnObject, such as AddTarget or DeleteTargets. Names without such a
            // method, like ImportOIDs or ExportOIDXml, leave mi null and are handled by the checks
            // below.
            MethodInfo mi = action == null ? null : typeof (CustomOidScanningActions).GetMethod(action, BindingFlags.NonPublic | BindingFlags.Instance);

            if (mi != null) {
                // A handler returning null, as AddTarget and EditTarget do on a first load, leaves
                // js null, so nothing is written unless a later step sets it.
                js = (JsReturnObject) mi.Invoke(this, new object[] {
                    c,
                    isPostBack
                });
            }

            if (!isPostBack) {
                // These form actions need the distinct non-empty manufacturers and models from
                // tblAssetCustom plus the target types for their dropdowns.
                if (action == "AddTarget" || action == "EditTarget" || action == "ImportOIDs" || action == "ExportOIDs") {
                    // We are adding or editing so we need the manufacturer and model data from the assets table
                    dsManufacturers = DB.ExecuteDataset("SELECT DISTINCT Manufacturer FROM tblAssetCustom WHERE Manufacturer <> ''").AsEnumerable().Select(x => x["Manufacturer"].ToString()).ToList();
                    dsModels = DB.ExecuteDataset("SELECT DISTINCT Model FROM tblAssetCustom WHERE Model <> ''").AsEnumerable().Select(x => x["Model"].ToString()).ToList();

                    // Get all the target types for the dropdown
                    types = _oidTargetController.GetOidTargetTypes();
                }
            }

            if (!isPostBack) {
                if (action == "AddTarget" || action == "EditTarget") {
                    // Load the target that is being edited
                    target = String.IsNullOrEmpty(c.Request["tid"]) ? null : _oidTargetController.GetOidTarget(Int32.Parse(c.Request["tid"]));
                }
            }

            if (isPostBack) {
                if (action == "ExportOIDs") {
                    // Only builds and stores the export document; the file itself is sent by a
                    // separate ExportOIDXml request.
                    js = ExportSelectedTargets();
                }
            }

            if (action == "ExportOIDXml") {
                // js stays null here unless an error occurs, so no JSON is appended after the
                // streamed XML.
                ReturnExportStream();
            }

            if (!isPostBack && action == "ImportOIDs") {
                // Parses the uploaded file for review and reports duplicate OIDs without saving
                // anything.
                importExportTargets = ImportTargetOIDs();
                importOidError = VerifyImportTargets(importExportTargets);
            }

            if (isPostBack && action == "LoadImportOIDs") {
                // Saves only the targets and keys the user checked on the review form.
                SaveTargetOIDs();
                js = new JsReturnObject();
            }
        } catch (Exception e) {
            // Reflection wraps exceptions thrown by an invoked handler in
            // TargetInvocationException, so the inner exception carries the real type and message.
            Exception ex = (e.InnerException != null) ? e.InnerException : e; // Don't hide errors based on stupid C# rules about not being able to catch specific exceptions

            // The exact type check means a CustomException, used for validation messages, is not
            // written to the log file, while its subclasses and every other exception are.
            if (ex.GetType() != typeof (CustomException)) {
                ErrorLogging.LogToFile(ex, "");
            }

            // A result built before the failure is reused, with its error fields set.
            if (js == null) {
                js = new JsReturnObject();
            }

            js.Error = true;
            js.Emsg = ex.Message;
        }

        if (js != null) {
            c.Response.Write(js.GetJson());
        }
    }

    /// <summary>
    /// selectedTargets is a comma list of targetId|keyId pairs. For example, "5|1,5|3,8|2" exports
    /// target 5 with keys 1 and 3 and target 8 with key 2; each target is loaded once and its keys
    /// are appended in request order. Errors, such as a pair without | or a keyId the target lacks,
    /// are caught here and returned in the result, and then nothing is stored in the session. If
    /// selectedTargets is absent, an empty result returns and nothing is stored.
    /// </summary>
    private JsReturnObject ExportSelectedTargets() {
        JsReturnObject jsonResult = new JsReturnObject();
        HttpContext context = HttpContext.Current;
        string targetidList = context.Request["selectedTargets"];

        try {
            if (targetidList != null) {
                string[] targetlist = targetidList.Split(',');
                OIDTarget ot;
                List<OIDTarget> targetsToExport = new List<OIDTarget>();

                foreach (string targetKey in targetlist) {
                    string[] array = targetKey.Split('|');
                    int targetId = int.Parse(array[0]);
                    int keyId = int.Parse(array[1]);

                    if (targetsToExport.All(t => t.TargetID != targetId)) {
                        // New Target
                        // Get the targets that have no Keys
                        ot = _oidTargetController.GetOidTarget(targetId, false);

                        if (ot.TargetTypeID == 1)
                        {
                            ot.Target = String.Empty;
                        }

                        targetsToExport.Add(ot);
                    } else {
                        // Edit existing target object
                        ot = targetsToExport.Find(t => t.TargetID == targetId);
                    }

                    // Add the key to this target
                    ot.OidKeys.Add(_oidTargetController.GetOidTargetKeys(targetId).First(x => x.OIDKeyID == keyId));
                }

                XDocument xFile;
                // The target list is serialized to XML and given an explicit UTF-8 declaration;
                // the document stays in the session until ExportOIDXml reads it.
                xFile = XDocument.Parse(Tools.XmlSerializer(targetsToExport));
                xFile.Declaration = new XDeclaration("1.0", "utf-8", null);
                context.Session["oidexport"] = xFile;
            }
        } catch (Exception e) {
            jsonResult.Error = true;
            jsonResult.Emsg = e.Message;
        }

        return jsonResult;
    }

    private void ReturnExportStream() {
        HttpContext context = HttpContext.Current;

        // Nothing is written when no export was prepared or it was already downloaded, since the
        // slot is cleared after each download.
        object file = context.Session["oidexport"];

        if (file != null) {
            // The name is the current local time in yyyyMMddTHHmmss form plus
            // "_oidtargets_export", with the .ls.oid extension added in the header.
            string fileName = DateTime.Now.ToString("yyyyMMddTHHmmss") + "_oidtargets_export";

            HttpContext.Current.Response.ContentType = "application/XML";
            HttpContext.Current.Response.AppendHeader("Content-Disposition", "attachment; filename=\"" + fileName + ".ls.oid\"");


            var ms = new MemoryStream();
            ((XDocument) file).Save(ms);
            // WriteTo copies the stream's whole buffer regardless of its position, so no rewind is
            // needed after Save.
            ms.WriteTo(context.Response.OutputStream);

            // Cleared so each prepared export is downloaded once.
            context.Session["oidexport"] = null;
        }
    }

    private List<OIDTarget> ImportTargetOIDs() {
        // Reads the first uploaded file; a request without a file throws, which Load reports as an
        // error.
        var file = HttpContext.Current.Request.Files[0].InputStream;
        List<OIDTarget> importTargets = Tools.XmlDeserialize<List<OIDTarget>>(file);
        return importTargets;
    }

    /// <summary>
    /// Duplicates are checked within each target only, so the same OID under two targets passes.
    /// Keys A, B, A under one target give one message line for A; with no duplicates the result is
    /// empty.
    /// </summary>
    private string VerifyImportTargets(List<OIDTarget> importTargets) {
        string duplicateOids = string.Empty;

        foreach (OIDTarget target in importTargets) {
            var listforCheck = new List<string>();

            foreach (OIDKey oidKey in target.OidKeys) {
                if (listforCheck.Contains(oidKey.Key)) {
                    duplicateOids += "Duplicate OID for target '" + target.Description + "': " + oidKey.Key + ", only the first OID will be saved." + Environment.NewLine;
                } else {
                    listforCheck.Add(oidKey.Key);
                }
            }
        }

        return duplicateOids;
    }

    /// <summary>
    /// Reads the review form by 1-based index: cb{n} marks target n as checked and cb{n}|{k} marks
    /// its OID key k, and the other fields are named the same way. Each checked target is saved on
    /// its own, so targets saved before a failure stay saved, and the rethrown exception reaches
    /// Load's handler.
    /// </summary>
    private void SaveTargetOIDs() {
        try {
            int numberOfSelectedItems = 0;
            var context = HttpContext.Current;
            var targetCount = int.Parse(context.Request["oidtargetcount"]);

            // Target loop, loop through all the targets that we are importing
            for (int targetNumber = 1; targetNumber <= targetCount; targetNumber++) {
                // Only do this when the checkbox for the target has been enabled
                if (context.Request[string.Format("cb{0}", targetNumber)] != null) {
                    numberOfSelectedItems++;
                    // The posted type decides where the target value comes from: asset targets
                    // read selectedsnmpoidasset{n} and get a blank manufacturer and model, while
                    // other types read typeselection{n}.
                    var oidTargetType = (SnmpOidTargetType) (int.Parse(context.Request[string.Format("targettype{0}", targetNumber)]));

                    var targetSelection = oidTargetType == SnmpOidTargetType.Asset
                        ? context.Request[string.Format("selectedsnmpoidasset{0}", targetNumber)]
                        : context.Request[string.Format("typeselection{0}", targetNumber)];

                    // Imported targets are always created enabled, with an empty Target when
                    // nothing was selected.
                    var importTarget = new OIDTarget() {
                        Description = context.Request[string.Format("description{0}", targetNumber)],
                        Manufacturer = oidTargetType == SnmpOidTargetType.Asset ? "" : context.Request[string.Format("manufacturer{0}", targetNumber)],
                        Model = oidTargetType == SnmpOidTargetType.Asset ? "" : context.Request[string.Format("model{0}", targetNumber)],
                        TargetTypeID = (int) oidTargetType,
                        Target = string.IsNullOrEmpty(targetSelection) ? string.Empty : targetSelection,
                        Enabled = true
                    };

                    // OID key loop: loop through all the OIDs under this target
                    int oidKeyCount = context.Request[string.Format("oidkeycount{0}", targetNumber)] != null ? int.Parse(context.Request[string.Format("oidkeycount{0}", targetNumber)]) : 0;

                    // A missing oidkeycount{n} gives zero keys, so the target is saved without
                    // OIDs.
                    for (int oidKeyNumber = 1; oidKeyNumber <= oidKeyCount; oidKeyNumber++) {
                        // Only do this when the checkbox for the OID key has been enabled
                        if (context.Request[string.Format("cb{0}|{1}", targetNumber, oidKeyNumber)] != null) {
                            var newKey = new OIDKey() {
                                Key = context.Request[string.Format("oidkey{0}|{1}", targetNumber, oidKeyNumber)],
                                Label = context.Request[string.Format("oidkeylabel{0}|{1}", targetNumber, oidKeyNumber)]
                            };

                            // Check if the key is already added
                            if (importTarget.OidKeys.All(t => t.Key != newKey.Key))
                            {
                                // A repeated key keeps its first occurrence, matching the warning
                                // VerifyImportTargets showed during review.
                                importTarget.OidKeys.Add(newKey);
                            }
                        }
                    }

                    _oidTargetController.AddOidTarget(ref importTarget);

                    // Log the input
                    InsertLogItem(LogAction.Added, "Imported custom OID scanning target '", importTarget);
                }
            }

            // The update is triggered once for the whole import, and only if at least one target
            // was checked.
            if (numberOfSelectedItems > 0) {
                UpdateController.Update(UpdateItem.OIDTargets);
            }
        } catch (Exception e) {
            Console.WriteLine(e);
            throw;
        }
    }

    /// <summary>
    /// Builds an unsaved target with ID 0 from the add/edit form. Invalid input throws
    /// CustomException, which Load returns as the message without logging it to file. For example,
    /// a 251-character description is rejected while 250 passes.
    /// </summary>
    private OIDTarget MakeTargetFromRequest(HttpContext c) {
        var type = (SnmpOidTargetType)int.Parse(c.Request["oidtargettype"]);
        var target = type == SnmpOidTargetType.Asset ? c.Request["selectedsnmpoidasset"] : c.Request["typeselection"];
        var manufacturer = c.Request["oidmanufacturer"];
        var model = c.Request["oidmodel"];
        // Checkbox fields post "on" when checked and are absent otherwise.
        var enabled = c.Request["oidenabled"] == "on";
        var deleteOnRescan = c.Request["oiddeleteonrescan"] == "on";
        var description = c.Request["oiddescription"];

        if (type == SnmpOidTargetType.Asset) {
            manufacturer = "";
            model = "";
        }

        if (string.IsNullOrEmpty(target)) {
            throw new CustomException("No target selected.", "");
        }

        if (description.Length > 250) {
            throw new CustomException("Description is too long. (Maximum 250 characters)", "");
        }

        if (manufacturer.Length > 150) {
            throw new CustomException("Manufacturer is too long. (Maximum 150 characters)", "");
        }

        if (model.Length > 150) {
            throw new CustomException("Model is too long. (Maximum 150 characters)", "");
        }

        // snmpoidmappingsteller gives the number of OID rows posted. Rows with an empty
        // snmpoidmapping{i} are skipped, so gaps in the numbering are allowed.
        var counter = int.Parse(c.Request["snmpoidmappingsteller"]);
        var keys = new List<OIDKey>();

        for (int i = 1; i <= counter; i++) {
            if (!string.IsNullOrEmpty(c.Request["snmpoidmapping" + i])) {
                if (c.Request["snmpoidlabel" + i].Length > 150) {
                    throw new CustomException("The maximum length of an OID label is 150 characters.", "");
                }

                // A repeated OID rejects the whole form; the value is HTML-encoded before it goes
                // into the returned message.
                if (keys.Any(x => x.Key == c.Request["snmpoidmapping" + i])) {
                    throw new CustomException("The following OID has been added multiple times: " + HttpUtility.HtmlEncode(c.Request["snmpoidmapping" + i]), "");
                }

                keys.Add(new OIDKey(0, c.Request["snmpoidlabel" + i], c.Request["snmpoidmapping" + i], ""));
            }
        }

        return new OIDTarget(0, (int)type, target, manufacturer, model, enabled, deleteOnRescan, description, keys, "", "");
    }

    /// <summary>
    /// Acts only on postback; on a first load it returns null, so Load writes nothing and fills the
    /// form data instead. The save, the OIDTargets update and the log entry run in that order.
    /// </summary>
    private JsReturnObject AddTarget(HttpContext c, bool isPostback) {
        // POST
        if (isPostback) {
            OIDTarget target = MakeTargetFromRequest(c);
            _oidTargetController.AddOidTarget(ref target);
            
            UpdateController.Update(UpdateItem.OIDTargets);

            // Log the input
            InsertLogItem(LogAction.Added, "Added custom OID scanning target '", target);

            return new JsReturnObject();
        }

        return null;
    }

    private JsReturnObject EditTarget(HttpContext c, bool isPostback) {
        // POST
        if (isPostback) {
            OIDTarget target = MakeTargetFromRequest(c);
            // The form builds the target with ID 0, so the posted tid supplies the ID of the
            // record to update.
            int targetId = int.Parse(c.Request["tid"]);
            target.TargetID = targetId;

            _oidTargetController.UpdateOidTarget(ref target);

            UpdateController.Update(UpdateItem.OIDTargets);

            // Log the input
            InsertLogItem(LogAction.Changed, "Edited custom OID scanning target '", target);

            return new JsReturnObject();
        }

        return null;
    }

    /// <summary>
    /// Returns null, so unlike DeleteTargets no JSON reply is written on success.
    /// </summary>
    private JsReturnObject DeleteTarget(HttpContext c, bool isPostback) {
        // POST
        int targetId = int.Parse(c.Request["tid"]);

        DeleteSingleTarget(targetId);

        return null;
    }

    private JsReturnObject TargetEnabled(HttpContext c, bool isPostback) {
        // POST
        int targetId = int.Parse(c.Request["tid"]);
        // Only "1" enables; any other value, including none, disables.
        bool enabled = c.Request["enabled"] == "1";

        // Read before the change so the log entry can name the target.
        OIDTarget target = _oidTargetController.GetOidTarget(targetId);

        _oidTargetController.UpdateOidTargetEnabled(targetId, enabled);

        UpdateController.Update(UpdateItem.OIDTargets);

        // Log the input
        InsertLogItem(LogAction.Changed, (enabled ? "Enabled" : "Disabled") + " custom OID scanning target '", target);

        return new JsReturnObject();
    }

    private JsReturnObject TargetDeleteOnRescan(HttpContext c, bool isPostback) {
        // POST
        int targetId = int.Parse(c.Request["tid"]);
        bool delete = c.Request["delete"] == "1";

        OIDTarget target = _oidTargetController.GetOidTarget(targetId);

        _oidTargetController.UpdateOidTargetDeleteOnRescan(targetId, delete);

        UpdateController.Update(UpdateItem.OIDTargets);

        // Log the input
        InsertLogItem(LogAction.Changed, "Delete on rescan " + (delete ? "enabled" : "disabled") + " for custom OID scanning target '", target);

        return new JsReturnObject();
    }

    /// <summary>
    /// targets[] holds comma-separated IDs. Each is deleted in turn with its own update and log
    /// entry, so a non-numeric ID stops the loop after the earlier deletions have already run.
    /// </summary>
    private JsReturnObject DeleteTargets(HttpContext c, bool isPostback) {
        // AJAX POST
        JavaScriptSerializer serializer = new JavaScriptSerializer();
        string[] targets = c.Request["targets[]"].Split(',');

        foreach (string targetid in targets) {
            DeleteSingleTarget(int.Parse(targetid));
        }

        return new JsReturnObject();
    }

    private void DeleteSingleTarget(int targetId) {
        // The target is read before deletion because InsertLogItem needs its type and Target value
        // to name it.
        OIDTarget target = _oidTargetController.GetOidTarget(targetId);

        _oidTargetController.DeleteOidTarget(targetId);

        UpdateController.Update(UpdateItem.OIDTargets);

        // Log the input
        InsertLogItem(LogAction.Deleted, "Deleted custom OID scanning target '", target);
    }

    /// <summary>
    /// For most types Target holds a numeric ID, which the matching controller resolves to a
    /// readable name. All keeps the raw Target text, and Report looks the report up by the Target
    /// text itself.
    /// </summary>
    private void InsertLogItem(LogAction logAction, string description, OIDTarget target) {

        string targetItemName = target.Target;

        // All and Report targets use ID 0 since their Target is not parsed; other types need a
        // numeric Target, or Convert.ToInt32 throws.
        int targetItemId = target.TargetTypeID == (int)SnmpOidTargetType.All || target.TargetTypeID == (int)SnmpOidTargetType.Report ? 0 : Convert.ToInt32(target.Target);

        switch ((SnmpOidTargetType)target.TargetTypeID) {
            case SnmpOidTargetType.Asset:
                AssetController assetController = new AssetController(new AssetRepository(), new VmwareRepository(), new DalteLorRepository(), new AssetMacAddressRepository(), new OidRepository(), new LS.Controllers.Azure.AzureController(new AzureRepository()), new LS.Controllers.Intune.IntuneController(new IntuneRepository()), new LS.Controllers.Aws.AwsController(new AwsRepository()));
                targetItemName = assetController.GetAssetName(targetItemId);
                break;
            case SnmpOidTargetType.AssetGroup:
            case SnmpOidTargetType.DynamicAssetGroup:
                AssetGroupController groupController = new AssetGroupController(new AssetGroupRepository());
                targetItemName = groupController.GetAssetGroup(targetItemId).Name;
                break;
            case SnmpOidTargetType.AssetType:
                AssetTypeController assettypeController = new AssetTypeController(new AssetTypeRepository());
                targetItemName = assettypeController.GetAssetTypename(targetItemId);
                break;
            case SnmpOidTargetType.IPRange:
                IpScanRangeController ipController = new IpScanRangeController(new IpScanRangeRepository());
                targetItemName = ipController.GetIpScanRange(targetItemId);
                break;
            case SnmpOidTargetType.Report:
                // The report repository is chosen by the cached IsSqlServer flag.
                IReportRepository reportRepository = ((bool)CacheController.GetFromCache(CacheItem.IsSqlServer)) ? new ReportRepositorySqlServer() : new ReportRepositorySqlCe();
                ReportController reportController = new ReportController(reportRepository);
                targetItemName = reportController.GetReport(target.Target).ReportTitle;
                break;
        }

        // The message joins the description, the type name and the resolved name, e.g. "Deleted
        // custom OID scanning target 'AssetType - Printers'." for an asset type named Printers.
        LoggingController.InsertLogItem(logAction, description + (SnmpOidTargetType)(target.TargetTypeID) + " - " + targetItemName + "'.", User.Current());
    }
}
}
