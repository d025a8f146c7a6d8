using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.AWS;
using LS.Models.Azure;
using LS.WS.Exclude;

namespace LS.CF
{
    public static partial class ScanningServerActions
    {
        /// <summary>
        /// The dispatcher of Scanning/ScanningMethods/ScanningServerActions.aspx (its code-behind calls it on every
        /// request): a request for one of the page's pop-up forms ("action" names it) loads what that form shows; a
        /// post of a form, or any other action, runs the handler of that name (the handler's name in lower case, as
        /// "getscantime" runs GetScanTime, and "scantargetnow", the scanning targets' scan-now link, runs
        /// ScanningTargetScanNow) and answers with its JSON.
        /// </summary>
        public static void Load(ref DataTable assetTypes, ref DataTable assetGroups, ref DataTable reports, ref DataRow currentInformation, ref DataTable ouFilters, ref DataTable siteFilters, ref DataRow currentDomainController, ref List<AwsRegion> awsRegions, ref AzureFilter resourceGroupFilter, ref ScanServer currentScanServer, ref DataTable assetExclusionReason, ref List<Credential> awsCredentials, ref List<Credential> microsoftCloudServiceCredentials)
        {
            HttpContext context = HttpContext.Current;
            Page page = (Page)context.Handler;
            string action = context.Request["action"];
            bool post = context.Request.HttpMethod == "POST";

            // The pop-up forms the page renders (on a request that isn't the form's own post).
            if (!post)
            {
                switch (action)
                {
                    case "acteditexclusion":
                        // Its form (Form6) offers the asset types that can still be excluded and the event log's events.
                        LoadTypeExclusion(ref assetTypes);
                        return;
                    case "actaddscanningtarget":
                        bool serverHasO365Target = false, serverHasIntuneTarget = false, serverHasAllAwsRegions = false;
                        LoadAddGroup(ref assetTypes, ref assetGroups, ref reports, ref awsRegions, ref serverHasO365Target, ref serverHasIntuneTarget, ref serverHasAllAwsRegions, ref currentScanServer);
                        awsCredentials = LoadCredentials(CredentialType.AWS);
                        microsoftCloudServiceCredentials = LoadCredentials(CredentialType.Office365);
                        return;
                    case "actEditScanTarget":
                        GetScanTargetInformation(ref assetTypes, ref assetGroups, ref reports, ref currentInformation, ref ouFilters, ref siteFilters, ref awsRegions, ref resourceGroupFilter);
                        awsCredentials = LoadCredentials(CredentialType.AWS);
                        microsoftCloudServiceCredentials = LoadCredentials(CredentialType.Office365);
                        return;
                    case "EditPreferredDomainController":
                        LoadEditPrefDomainController(ref currentDomainController);
                        return;
                    case "addscanningtext":
                    case "frmaddexclusion":
                    case "loadimportranges":
                    case "AddPreferredDomainController":
                    case "changeExclusionServers":
                    case "delExclude":
                        return;
                }
            }
            else if (action == "addscanningtext")
            {
                GetText();
                return;
            }

            JsReturnObject answer = null;
            switch ((action ?? "").ToLowerInvariant())
            {
                // Handlers that answer themselves.
                case "addscanningtargets": AddScanningTargets(); break;
                case "editscantarget": EditScanTarget(); break;
                case "getscantime": GetScanTime(); break;
                case "getsubnettime": GetSubnetTime(); break;
                case "scantimerange": ScanTimeRange(); break;
                case "importscanningranges": ImportScanningRanges(); break;
                case "scanmethodsstatus": ScanMethodsStatus(); break;
                case "addpreferreddomaincontroller":
                case "editpreferreddomaincontroller": AddOrEditPrefDomainController(); break;
                case "changeexclusionservers": ChangeExclusionServers(); break;
                case "scanallassetgroups": ScanAllAssetGroups(); break;
                case "addtypeexclusion": AddTypeExclusion(); break;
                case "adddomainexclude": AddDomainExclude(); break;
                case "editexcludeddomain": EditExcludedDomain(); break;
                case "editexclusions": EditExclusions(); break;
                case "delexclusions": DelExclusions(); break;
                case "batchscanning": BatchScanning(); break;
                case "insertintoscanqueue": InsertIntoScanQueue(); break;
                case "scanactivescanning": ScanActiveScanning(); break;
                // Handlers that answer nothing themselves: the answer is their success.
                case "delscantargets": DelScanTargets(); answer = new JsReturnObject(); break;
                case "enabledscanningtarget": EnabledScanningTarget(); answer = new JsReturnObject(); break;
                case "enableallscanningtargets": EnableAllScanningTargets(); answer = new JsReturnObject(); break;
                case "scantargetnow":
                case "scanningtargetscannow": ScanningTargetScanNow(); answer = new JsReturnObject(); break;
                case "toggleallassetgroups": ToggleAllAssetGroups(); answer = new JsReturnObject(); break;
                case "delexcludedtype": DelExcludedType(); answer = new JsReturnObject(); break;
                case "delexcludeddomain": DelExcludedDomain(); answer = new JsReturnObject(); break;
                case "deleteprefdomaincontroller":
                case "deletepreferreddomaincontroller": DeletePrefDomainController(); answer = new JsReturnObject(); break;
                case "editactivescanningsettings": EditActiveScanningSettings(); answer = new JsReturnObject(); break;
                default:
                    return;
            }
            if (answer != null)
                page.Response.Write(answer.GetJson());
        }

        /// <summary>The credentials of one type, as the add and edit forms offer them.</summary>
        private static List<Credential> LoadCredentials(CredentialType type)
        {
            return DB.ExecuteDataset("SELECT CredID, Credname FROM tsysCredentials WHERE Credtype = @type ORDER BY Credname", DB.NewDBParameter("@type", (int)type))
                .Rows.Cast<DataRow>().Select(r => new Credential(Convert.ToInt32(r["CredID"]), r["Credname"].ToString(), type)).ToList();
        }
    }
}
