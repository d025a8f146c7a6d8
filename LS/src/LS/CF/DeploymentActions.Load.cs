using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Controllers;
using LS.Enums;

namespace LS.CF
{
    public static partial class DeploymentActions
    {
        /// <summary>The step types in the editor's order, each under its form section's id (the dropdown's text selects the section).</summary>
        private static readonly KeyValuePair<PackageStepTypeId, string>[] StepTypeSections = {
            new KeyValuePair<PackageStepTypeId, string>(PackageStepTypeId.Installer, "installer"),
            new KeyValuePair<PackageStepTypeId, string>(PackageStepTypeId.Command, "command"),
            new KeyValuePair<PackageStepTypeId, string>(PackageStepTypeId.KillProcess, "killprocess"),
            new KeyValuePair<PackageStepTypeId, string>(PackageStepTypeId.Script, "script"),
            new KeyValuePair<PackageStepTypeId, string>(PackageStepTypeId.Condition, "condition"),
            new KeyValuePair<PackageStepTypeId, string>(PackageStepTypeId.MSIUninstaller, "MSIUninstaller") };

        /// <summary>
        /// What the deployment master and the package editor (deployment/DeploymentActions.aspx) read: the step types, the
        /// package of the request (id or packageID: tsysPackages) with its steps (tsysPackageSteps, their type by name, keyed
        /// by PackageStepID), the requested step (stepId) with its conditions (tsysPackageStepConditions), the condition types
        /// (DeploymentConditionType) with an empty name list for each, the operating systems an OS condition
        /// takes (tsysOS, as the service's deployers read the value), the scan servers and the licensed assets. The MSI
        /// uninstaller's software list (action getsoftwarelist) is answered here as its server-side table asks, and so are
        /// the posts of the add-package dialog and of the package's settings.
        /// </summary>
        public static void Load(ref DataTable stepTypes, ref DataTable steps, ref DataTable StepConditions, ref DataRow CurrentStep, ref DataRow CurrentPackage,
            ref DataTable ConditionTypes, ref Dictionary<int, DataTable> ConditionNames, ref DataTable Software, ref DataTable ScanServers, ref int licensedAssets, ref List<string> oss)
        {
            HttpContext context = HttpContext.Current;
            HttpRequest request = context.Request;
            if (request.HttpMethod == "POST" && request.QueryString["action"] == "addPackage")
            {
                context.Response.Write(AddPackage(request.Form).GetJson());
                context.Response.End();
                return;
            }
            if (request.HttpMethod == "POST" && (request.QueryString["action"] == "addStep" || request.QueryString["action"] == "editStep"))
            {
                context.Response.Write(SaveStep(request).GetJson());
                context.Response.End();
                return;
            }
            if (request.HttpMethod == "POST" && request.QueryString["action"] == "changeStepNr")
            {
                // The step list's arrows swap two steps' numbers: the moved step takes the other's and the other its own.
                DB.ExecuteNonQuery(@"UPDATE tsysPackageSteps SET StepNr = @swapnr WHERE PackageStepID = @step AND PackageID = @package;
                    UPDATE tsysPackageSteps SET StepNr = @nr WHERE PackageStepID = @swap AND PackageID = @package",
                    DB.NewDBParameter("@package", int.Parse(request.Form["packageID"])), DB.NewDBParameter("@step", int.Parse(request.Form["stepID"])),
                    DB.NewDBParameter("@nr", int.Parse(request.Form["stepNr"])), DB.NewDBParameter("@swap", int.Parse(request.Form["swapID"])),
                    DB.NewDBParameter("@swapnr", int.Parse(request.Form["swapNr"])));
                context.Response.End();
                return;
            }
            if (request.HttpMethod == "POST" && SavePackageSetting(request))
            {
                context.Response.End();
                return;
            }
            if (request["action"] == "getsoftwarelist")
            {
                Software = SoftwareList(request["sSearch_0"], request["sSearch_1"]);
                context.Response.ContentType = "application/json";
                context.Response.Write(new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(new Dictionary<string, object> {
                    { "sEcho", request["sEcho"] ?? "" }, { "iTotalRecords", Software.Rows.Count }, { "iTotalDisplayRecords", Software.Rows.Count },
                    { "aaData", Software.Rows.Cast<DataRow>().Select(r => new[] { r["softwareName"].ToString(), r["softwareVersion"].ToString() }).ToArray() } }));
                context.Response.End();
                return;
            }

            stepTypes = new DataTable();
            stepTypes.Columns.Add("StepType", typeof(int));
            stepTypes.Columns.Add("StepTypeName", typeof(string));
            foreach (var type in StepTypeSections)
            {
                stepTypes.Rows.Add((int)type.Key, type.Value);
            }
            ConditionTypes = new DataTable();
            ConditionTypes.Columns.Add("ConditionTypeID", typeof(int));
            ConditionTypes.Columns.Add("TypeName", typeof(string));
            ConditionNames = new Dictionary<int, DataTable>();
            foreach (DeploymentConditionType type in Enum.GetValues(typeof(DeploymentConditionType)))
            {
                ConditionTypes.Rows.Add((int)type, type.ToString());
                var names = new DataTable();
                names.Columns.Add("ConditionNameID", typeof(int));
                names.Columns.Add("ConditionName", typeof(string));
                ConditionNames[(int)type] = names;
            }
            oss = DB.ExecuteDataset("SELECT DISTINCT OSname FROM tsysOS WHERE OSname IS NOT NULL ORDER BY OSname").Rows.Cast<DataRow>().Select(r => r["OSname"].ToString()).ToList();
            ScanServers = DB.ExecuteDataset("SELECT Servername FROM tsysASServers ORDER BY Servername");
            License license = (License)CacheController.GetFromCache(CacheItem.License);
            licensedAssets = license == null ? 0 : license.Assets;

            int.TryParse(request["id"] ?? request["packageID"], out int packageId);
            DataTable package = DB.ExecuteDataset("SELECT * FROM tsysPackages WHERE PackageID = @id", DB.NewDBParameter("@id", packageId));
            CurrentPackage = package.Rows.Count > 0 ? package.Rows[0] : null;
            steps = Steps(packageId);

            if (int.TryParse(request["stepId"], out int stepId))
            {
                DataTable step = DB.ExecuteDataset(@"SELECT PackageStepID, PackageID, StepNr, StepType, StepName, OnSuccess, OnFailure, Path, Exitcodes, Commandline, Parameters,
                    MSIParameters, MSIName, MSIVersion, CAST(ISNULL(EditMode, 0) AS bit) AS editmode FROM tsysPackageSteps WHERE PackageStepID = @id",
                    DB.NewDBParameter("@id", stepId));
                CurrentStep = step.Rows.Count > 0 ? step.Rows[0] : null;
                StepConditions = DB.ExecuteDataset(@"SELECT ConditionID, ConditionTypeID, SpecificationOne, SpecificationTwo, ConditionNameID, Value
                    FROM tsysPackageStepConditions WHERE PackageStepID = @id ORDER BY ConditionID", DB.NewDBParameter("@id", stepId));
                StepConditions.Columns.Add("ConditionType", typeof(string));
                StepConditions.Columns.Add("ConditionName", typeof(string));
                foreach (DataRow condition in StepConditions.Rows)
                {
                    condition["ConditionType"] = condition["ConditionTypeID"] == DBNull.Value ? "" : ((DeploymentConditionType)Convert.ToInt32(condition["ConditionTypeID"])).ToString();
                    condition["ConditionName"] = "[lost: condition name " + condition["ConditionNameID"] + "]";
                }
            }
        }

        /// <summary>
        /// Stores the package setting one of the editor's fields posts (its action; the package is id, else PackageID): name,
        /// description, timeout (hours and minutes) and shutdown time (hours, minutes and seconds) in seconds as the editor
        /// shows them, enabled (1; 2 is disabled), rescan, shutdown option and run mode; with who changed it and when.
        /// </summary>
        private static bool SavePackageSetting(HttpRequest request)
        {
            string column;
            object value;
            switch (request.QueryString["action"])
            {
                case "editPackageName":
                    column = "PackageName";
                    value = (request.Form["value"] ?? "").Trim();
                    break;
                case "editPackageDescription":
                    column = "Description";
                    value = request.Form["value"] ?? "";
                    break;
                case "editTimeout":
                    column = "Timeout";
                    value = Seconds(request.Form["hours"], request.Form["mins"], null);
                    break;
                case "editShutdownTime":
                    column = "ShutdownTime";
                    value = Seconds(request.Form["hours"], request.Form["mins"], request.Form["secs"]);
                    break;
                case "editEnabled":
                    column = "Enabled";
                    value = request.Form["enabled"] == "1";
                    break;
                case "editRescan":
                    column = "Rescan";
                    value = request.Form["value"] == "true";
                    break;
                case "editShutdownOption":
                    column = "ShutdownOption";
                    value = int.Parse(request.Form["value"]);
                    break;
                case "editRunMode":
                    column = "RunMode";
                    value = int.Parse(request.Form["value"]);
                    break;
                default:
                    return false;
            }
            int.TryParse(request.QueryString["id"] ?? request.QueryString["PackageID"], out int packageId);
            DB.ExecuteNonQuery("UPDATE tsysPackages SET " + column + " = @value, ChangedBy = @user, Lastchanged = GETDATE() WHERE PackageID = @id",
                DB.NewDBParameter("@value", value), DB.NewDBParameter("@user", User.Current().UserName ?? ""), DB.NewDBParameter("@id", packageId));
            return true;
        }

        /// <summary>
        /// Adds the package the add dialog posts, enabled, created by the current user; a package without a name is refused
        /// with the field marked (ReturnValues by the field's name), as the dialog's script shows it.
        /// </summary>
        private static LS.WS.Exclude.JsReturnObject AddPackage(System.Collections.Specialized.NameValueCollection form)
        {
            var result = new LS.WS.Exclude.JsReturnObject();
            string name = (form["packageName"] ?? "").Trim();
            if (name == "")
            {
                result.Error = true;
                result.Emsg = "Please fill in a package name.";
                result.ReturnValues["packageName"] = result.Emsg;
                return result;
            }
            string shutdown = (form["shutdownOption"] ?? "0").Split(',')[0];
            result.ReturnValue = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO tsysPackages (PackageName, Description, Timeout, ShutdownOption, ShutdownTime, Rescan, RunMode, Enabled, Createdby, Created)
                VALUES (@name, @description, @timeout, @shutdown, @shutdowntime, @rescan, @runmode, 1, @user, GETDATE()); SELECT CAST(SCOPE_IDENTITY() AS int)",
                DB.NewDBParameter("@name", name),
                DB.NewDBParameter("@description", form["description"] ?? ""),
                DB.NewDBParameter("@timeout", Seconds(form["timeOutHours"], form["timeOutMins"], null)),
                DB.NewDBParameter("@shutdown", int.TryParse(shutdown, out int option) ? option : 0),
                DB.NewDBParameter("@shutdowntime", Seconds(form["shutdownHour"], form["shutdownMin"], form["shutdownSec"])),
                DB.NewDBParameter("@rescan", form["rescan"] == "true"),
                DB.NewDBParameter("@runmode", int.TryParse(form["RunMode"], out int runMode) ? runMode : -1),
                DB.NewDBParameter("@user", User.Current().UserName ?? "")));
            return result;
        }

        /// <summary>
        /// Saves the step dialog's form: a new step (addStep, the package's next number) or the step of stepId. The form's
        /// section of the chosen type gives the step's fields: the installer's and script's path and parameters (with the
        /// MSI options), the process to kill (its path) with its kill options (parameters), the uninstaller's software, the
        /// command line and "Edit mode"; a condition step's conditions come as the dialog's JSON (by condition id, "new_"
        /// ones added, missing ones deleted). ReturnValue is the step's id.
        /// </summary>
        private static LS.WS.Exclude.JsReturnObject SaveStep(HttpRequest request)
        {
            var result = new LS.WS.Exclude.JsReturnObject();
            var form = request.Form;
            int.TryParse(request.QueryString["id"] ?? form["packageID"], out int packageId);
            int.TryParse(request.QueryString["stepId"] ?? form["stepID"], out int stepId);
            int type = int.TryParse(form["type"], out int t) ? t : (int)PackageStepTypeId.Installer;
            bool kill = type == (int)PackageStepTypeId.KillProcess;
            string msiParameters = string.Join(" ", new[] { form["msiOperation"], form["msiNoRestart"], form["msiQuiet"] }.Where(p => !string.IsNullOrEmpty(p)));
            var parameters = new[] {
                DB.NewDBParameter("@package", packageId),
                DB.NewDBParameter("@step", stepId),
                DB.NewDBParameter("@type", type),
                DB.NewDBParameter("@name", (form["stepName"] ?? "").Trim()),
                DB.NewDBParameter("@success", int.TryParse(form["success"], out int success) ? success : -1),
                DB.NewDBParameter("@fail", int.TryParse(form["fail"], out int fail) ? fail : -3),
                DB.NewDBParameter("@path", (kill ? form["processName"] : form["path"]) ?? ""),
                DB.NewDBParameter("@exitcodes", form["succesCodes"] ?? ""),
                DB.NewDBParameter("@command", form["command"] ?? ""),
                DB.NewDBParameter("@parameters", (kill ? (form["forceParam"] + " " + form["childKillParam"]).Trim() : form["parameters"]) ?? ""),
                DB.NewDBParameter("@msiparameters", msiParameters),
                DB.NewDBParameter("@msiname", form["MSIName"] ?? ""),
                DB.NewDBParameter("@msiversion", form["MSIVersion"] ?? ""),
                DB.NewDBParameter("@editmode", form["editMode"] == "on") };
            if (request.QueryString["action"] == "addStep")
            {
                stepId = Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO tsysPackageSteps (PackageID, StepNr, StepType, StepName, OnSuccess, OnFailure, Path, Exitcodes, Commandline,
                    Parameters, MSIParameters, MSIName, MSIVersion, EditMode) VALUES (@package, (SELECT ISNULL(MAX(StepNr), 0) + 1 FROM tsysPackageSteps WHERE PackageID = @package),
                    @type, @name, @success, @fail, @path, @exitcodes, @command, @parameters, @msiparameters, @msiname, @msiversion, @editmode); SELECT CAST(SCOPE_IDENTITY() AS int)", parameters));
            }
            else
            {
                DB.ExecuteNonQuery(@"UPDATE tsysPackageSteps SET StepType = @type, StepName = @name, OnSuccess = @success, OnFailure = @fail, Path = @path, Exitcodes = @exitcodes,
                    Commandline = @command, Parameters = @parameters, MSIParameters = @msiparameters, MSIName = @msiname, MSIVersion = @msiversion, EditMode = @editmode
                    WHERE PackageStepID = @step AND PackageID = @package", parameters);
            }
            if (type == (int)PackageStepTypeId.Condition)
            {
                SaveConditions(stepId, form["conditions"]);
            }
            DB.ExecuteNonQuery("UPDATE tsysPackages SET ChangedBy = @user, Lastchanged = GETDATE() WHERE PackageID = @id",
                DB.NewDBParameter("@user", User.Current().UserName ?? ""), DB.NewDBParameter("@id", packageId));
            result.ReturnValue = stepId;
            result.ReturnValues["stepID"] = stepId;
            return result;
        }

        /// <summary>The condition dialog's conditions: [type, id, specification one, two, condition name, value] by id.</summary>
        private static void SaveConditions(int stepId, string json)
        {
            var conditions = string.IsNullOrEmpty(json) ? new Dictionary<string, object>()
                : new System.Web.Script.Serialization.JavaScriptSerializer().Deserialize<Dictionary<string, object>>(json);
            var kept = new List<int>();
            foreach (var condition in conditions.Values.OfType<System.Collections.ArrayList>())
            {
                object Value(int i) => i < condition.Count && condition[i] != null && condition[i].ToString() != "" ? condition[i].ToString() : DBNull.Value;
                object Number(int i) => int.TryParse(Convert.ToString(Value(i)), out int n) ? n : DBNull.Value;
                var values = new[] {
                    DB.NewDBParameter("@step", stepId),
                    DB.NewDBParameter("@type", Number(0)),
                    DB.NewDBParameter("@one", Value(2)),
                    DB.NewDBParameter("@two", Value(3)),
                    DB.NewDBParameter("@name", Number(4)),
                    DB.NewDBParameter("@value", Value(5)),
                    DB.NewDBParameter("@id", int.TryParse(Convert.ToString(condition[1]), out int id) ? id : 0) };
                if (id > 0)
                {
                    DB.ExecuteNonQuery(@"UPDATE tsysPackageStepConditions SET ConditionTypeID = @type, SpecificationOne = @one, SpecificationTwo = @two, ConditionNameID = @name,
                        Value = @value WHERE ConditionID = @id AND PackageStepID = @step", values);
                    kept.Add(id);
                }
                else
                {
                    kept.Add(Convert.ToInt32(DB.ExecuteScalar(@"INSERT INTO tsysPackageStepConditions (PackageStepID, ConditionTypeID, SpecificationOne, SpecificationTwo, ConditionNameID, Value)
                        VALUES (@step, @type, @one, @two, @name, @value); SELECT CAST(SCOPE_IDENTITY() AS int)", values)));
                }
            }
            foreach (DataRow row in DB.ExecuteDataset("SELECT ConditionID FROM tsysPackageStepConditions WHERE PackageStepID = @step", DB.NewDBParameter("@step", stepId)).Rows)
            {
                if (!kept.Contains(Convert.ToInt32(row["ConditionID"])))
                {
                    DB.ExecuteNonQuery("DELETE FROM tsysPackageStepConditions WHERE ConditionID = @id", DB.NewDBParameter("@id", row["ConditionID"]));
                }
            }
        }

        private static int Seconds(string hours, string minutes, string seconds)
        {
            int.TryParse(hours, out int h);
            int.TryParse(minutes, out int m);
            int.TryParse(seconds, out int s);
            return h * 3600 + m * 60 + s;
        }

        /// <summary>The package's steps in their order, each step's type as its section's name; found by PackageStepID (as text).</summary>
        private static DataTable Steps(int packageId)
        {
            DataTable rows = DB.ExecuteDataset("SELECT PackageStepID, StepNr, StepType, StepName, OnSuccess, OnFailure FROM tsysPackageSteps WHERE PackageID = @id ORDER BY StepNr",
                DB.NewDBParameter("@id", packageId));
            var steps = new DataTable();
            foreach (string column in new[] { "PackageStepID", "StepNr", "StepType", "StepName", "OnSuccess", "OnFailure" })
            {
                steps.Columns.Add(column, typeof(string));
            }
            steps.PrimaryKey = new[] { steps.Columns["PackageStepID"] };
            foreach (DataRow row in rows.Rows)
            {
                string type = StepTypeSections.Where(t => (int)t.Key == Convert.ToInt32(row["StepType"])).Select(t => t.Value).FirstOrDefault() ?? row["StepType"].ToString();
                steps.Rows.Add(row["PackageStepID"].ToString(), row["StepNr"].ToString(), type, row["StepName"].ToString(), row["OnSuccess"].ToString(), row["OnFailure"].ToString());
            }
            return steps;
        }

        /// <summary>The scanned software (name and version) whose name and version contain the column searches, for the MSI uninstaller's choice.</summary>
        private static DataTable SoftwareList(string name, string version)
        {
            return DB.ExecuteDataset(@"SELECT DISTINCT tblSoftwareUni.softwareName, tblSoftware.softwareVersion FROM tblSoftware
                INNER JOIN tblSoftwareUni ON tblSoftwareUni.SoftID = tblSoftware.softID
                WHERE tblSoftwareUni.softwareName LIKE @name AND ISNULL(tblSoftware.softwareVersion, '') LIKE @version
                ORDER BY tblSoftwareUni.softwareName, tblSoftware.softwareVersion",
                DB.NewDBParameter("@name", "%" + (name ?? "") + "%"), DB.NewDBParameter("@version", "%" + (version ?? "") + "%"));
        }
    }
}
