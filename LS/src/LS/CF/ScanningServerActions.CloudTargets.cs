/*
 * Handles the AJAX requests that edit and delete AWS scanning regions and add, edit and delete
 * Office 365, Azure and Intune scanning targets, reading every input from the current request's
 * fields. Add and edit handlers validate fields, build a target object with a schedule from
 * GetscanScheduleFromRequest, save it through the matching config controller, signal
 * UpdateController and then refresh the credential mapping keyed by the target ID. The Office 365
 * and Intune add handlers also create an encrypted credential and link it to the new target. Edit
 * handlers return one display row of name, encoded description, icon, empty cell and a "1"/"0"
 * enabled flag. Add and edit errors are caught and turned into the returned JsReturnObject, while
 * delete handlers have no catch and let exceptions reach their caller.
 */
namespace LS.CF
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web;
    using LS.Controllers;
    using LS.Controllers.Aws;
    using LS.Controllers.Azure;
    using LS.Controllers.Intune;
    using LS.Controllers.Office365;
    using LS.DAL;
    using LS.Enums;
    using LS.Exceptions;
    using LS.Models;
    using LS.Models.AWS;
    using LS.Models.Azure;
    using LS.Models.Intune;
    using LS.Models.Office365;
    using LS.WS.Exclude;

    using Optimized = ag.O.Optimized;

    /// <summary>
    ///     Class handling all ajax actions for custom scanning server targets
    /// </summary>
    public static partial class ScanningServerActions
    {
        #region AWS

        /// <summary>
        /// Edit Aws region and return jsonobject
        /// </summary>
        /// <returns>JsonObject</returns>
        public static JsReturnObject EditAwsRegion()
        {
            // Inputs come from the current request rather than from parameters, so this must run
            // inside an ASP.NET request.
            HttpContext c = HttpContext.Current;

            JsReturnObject jsReturnObject = new JsReturnObject();

            try
            {
                // Decode inputs
                string servername = HttpUtility.UrlDecode(c.Request["servername"]);
                // UniqueInfo is the ID of the region entry being edited; a missing or non-numeric
                // value throws here and ends in the catch block, so nothing is updated.
                int uniqueInfo = int.Parse(c.Request["UniqueInfo"]);
                string description = c.Request["description"];
                // Null, empty or whitespace-only descriptions pass; only text longer than 1000
                // characters is rejected, e.g. a 1001-character string throws before any database
                // write.
                if (!string.IsNullOrWhiteSpace(description) && description.Length > 1000)
                {
                    throw new CustomException("The allowed max. charachters of the description field is 1000.", string.Empty);
                }

                // The checkbox counts as enabled only when it posts exactly "on"; an absent field
                // gives null and so false.
                bool enabled = c.Request["enabled"] == "on";
                // The selected region ID is used both for the update and to look up the name and
                // icon for the returned row.
                int regionId = int.Parse(c.Request["awsregions"]);

                ScanSchedule scanschedule = GetscanScheduleFromRequest(c);

                // Update cloud entry
                AwsConfigController.UpdateScanningRegion(
                    new AwsScanningRegion
                    {
                        Servername = servername,
                        Description = description,
                        Enabled = enabled,
                        RegionId = regionId,
                        ScanningRegionId = uniqueInfo,
                        Schedule = scanschedule
                    });

                // Get AWS region of ID
                AwsRegion region = AwsConfigController.GetAwsRegionForRegionId(regionId);
                // The row has five cells in the order name, description, icon, an empty cell and
                // the enabled flag; name and description are HTML-encoded because they are shown
                // in the page.
                jsReturnObject.AddedRows.Add(new[]
                                                 {
                                                     HttpUtility.HtmlEncode(region.Name),
                                                     HttpUtility.HtmlEncode(description),
                                                     HttpUtility.HtmlEncode(region.Icon),
                                                     string.Empty,
                                                     enabled ? "1" : "0"
                                                 });

                // The mapping is refreshed after the update so it reflects the saved region, keyed
                // by the region entry ID as a string.
                CredentialMappingsController.UpdateMapping(CredentialMappingType.Aws, uniqueInfo.ToString());

                UpdateController.Update(new[] { UpdateItem.AwsScanningRegions });
            }
            catch (Exception ex)
            {
                // Any exception, including the validation CustomExceptions above, is handed to
                // General.CatchException with the posted original value, which fills
                // jsReturnObject instead of rethrowing.
                General.CatchException(ref jsReturnObject, ex, c.Request["originalvalue"]);
            }

            return jsReturnObject;
        }

        /// <summary>
        /// Delete aws scanning region
        /// </summary>
        /// <param name="c">httpcontext</param>
        private static void DelAwsScanningRegion(HttpContext c)
        {
            // Decode inputs
            int uniqueInfo = int.Parse(c.Request["UniqueInfo"]);

            // Delete cloud entry
            AwsConfigController.DeleteScanningRegion(uniqueInfo);

            // Order is delete, signal the change, then drop the credential mapping; with no
            // try/catch here, a parse or delete failure stops the later steps and propagates to
            // the caller.
            UpdateController.Update(new[] { UpdateItem.AwsScanningRegions });

            CredentialMappingsController.RemoveMapping(uniqueInfo.ToString(), CredentialMappingType.Aws);
        }

        #endregion

        #region O365

        /// <summary>
        /// Add Office365 target
        /// </summary>
        /// <returns>JsonObject</returns>
        private static JsReturnObject AddOffice365Target()
        {
            HttpContext c = HttpContext.Current;

            string name, description, encPass;
            int targetId;

            JsReturnObject jsReturnObject = new JsReturnObject();

            try
            {
                // The encryption algorithm and key hash come from application state under
                // "CredentialEncryption"; the cast throws if that entry is missing or of another
                // type, which the catch block reports.
                PasswordEncryption encryption = ((CredentialEncryption)c.Application["CredentialEncryption"]).CredentialEncryptionAlgorithm;
                int? credentialEncryptionHash = ((CredentialEncryption)c.Application["CredentialEncryption"]).credentialEncryptionHash;

                // Decode inputs
                string servername = HttpUtility.UrlDecode(c.Request["servername"]);
                description = c.Request["description"];
                if (!string.IsNullOrWhiteSpace(description) && description.Length > 1000)
                {
                    throw new CustomException("The allowed max. charachters of the description field is 1000.", string.Empty);
                }

                // The add form posts its checkbox as enabledcheck, while the Office 365 edit
                // handler reads enabled.
                bool enabled = c.Request["enabledcheck"] == "on";

                // Trim on a missing field throws a NullReferenceException, which lands in the
                // catch block; the 100-character limit is checked on the trimmed name.
                name = c.Request["credname"].Trim();

                if (!string.IsNullOrWhiteSpace(name) && name.Length > 100)
                {
                    throw new CustomException("The allowed max. charachters of the name field is 100.", string.Empty);
                }

                string user = c.Request["username"].Trim();
                encPass = c.Request["password"].Trim();

                // The password is trimmed and then encoded with the application's algorithm, so
                // only the encoded value reaches the database.
                encPass = encryption.EncodePassword(encPass);

                int credentialId = 0;

                // Name uniqueness is checked before any insert, so a duplicate name leaves the
                // database untouched.
                if (CredentialController.CredentialExists(name))
                {
                    throw new CustomException("This credential name is already in use.", string.Empty);
                }

                // Inserts the credential row directly and returns its new ID through credentialId;
                // a null key hash is written as DBNull so the column stays NULL.
                DB.ExecuteInsert(
                    @"INSERT INTO tsyscredentials(Username, Credname, Blank, Password, CredType, KeyHash) 
                    VALUES(@login,@name,@blank, @password,@type, @hash)",
                    out credentialId,
                    DB.NewDBParameter("@login", user),
                    DB.NewDBParameter("@name", name),
                    DB.NewDBParameter("@password", encPass),
                    DB.NewDBParameter("@blank", 0),
                    DB.NewDBParameter("@type", (int)CredentialType.Office365),
                    DB.NewDBParameter("@hash", credentialEncryptionHash ?? (object)DBNull.Value));

                LoggingController.InsertLogItem(
                    LogAction.Added, "Added credential: '" + name + "'(Credentials)", User.Current());

                // Create cloud entry
                ScanSchedule scanSchedule = GetscanScheduleFromRequest(c);

                // The target is created with ScanNow set; its returned ID is needed both to link
                // the credential and to key the mapping.
                targetId = Office365ScanningTargetController.AddScanningTarget(
                    new Office365ScanningTarget
                    {
                        Servername = servername,
                        Description = description,
                        Enabled = enabled,
                        Schedule = scanSchedule,
                        ScanNow = true
                    });

                // An ID below 1 is treated as a failed insert and reported through the catch
                // block.
                if (targetId < 1)
                {
                    throw new CustomException("A database error occurred.", string.Empty);
                }

                // Links the credential inserted above to the new target, so it can only run once
                // both IDs exist.
                Office365ScanningTargetController.AddCredential(targetId, credentialId, 1);

                UpdateController.Update(new[] { UpdateItem.Office365ScanningTargets });
                UpdateController.Update(new UpdateItem[1]);

                LoggingController.InsertLogItem(
                    LogAction.Added,
                    "Added Office 365 scanning target. (Scanning targets)",
                    User.Current());

                // The mapping is keyed by the new target ID, after the credential link has been
                // added.
                CredentialMappingsController.UpdateMapping(CredentialMappingType.Office365, targetId.ToString());
            }
            catch (Exception ex)
            {
                General.CatchException(ref jsReturnObject, ex, c.Request["originalvalue"]);
            }

            return jsReturnObject;
        }

        /// <summary>
        /// Edit Office365 scanning target
        /// </summary>
        /// <returns>JsonObject</returns>
        private static JsReturnObject EditOffice365ScanningTarget()
        {
            HttpContext c = HttpContext.Current;

            JsReturnObject jsReturnObject = new JsReturnObject();

            try
            {
                // Decode inputs
                string servername = HttpUtility.UrlDecode(c.Request["servername"]);
                int uniqueInfo = int.Parse(c.Request["UniqueInfo"]);
                string description = c.Request["description"];
                if (!string.IsNullOrWhiteSpace(description) && description.Length > 1000)
                {
                    throw new CustomException("The allowed max. charachters of the description field is 1000.", string.Empty);
                }

                bool enabled = c.Request["enabled"] == "on";

                ScanSchedule scanschedule = GetscanScheduleFromRequest(c);

                // Update cloud entry
                Office365ScanningTargetController.UpdateScanningTarget(
                    new Office365ScanningTarget
                    {
                        Servername = servername,
                        Description = description,
                        Enabled = enabled,
                        ScanningTargetId = uniqueInfo,
                        Schedule = scanschedule
                    });

                // Looks up the credential linked to this target so its name can fill the first
                // cell of the returned row.
                CredentialMapping credMapping = CredentialMappingsController.GetClonedCachedCredentialMapping(uniqueInfo.ToString(), CredentialMappingType.Office365);
                // A null mapping makes the comparison null > 0, which is false, so the name falls
                // back to an empty string, as it does for a mapping with no credentials; otherwise
                // the first credential's name is used.
                string credentialName = credMapping?.Credentials.Count > 0 ? credMapping.Credentials.First().Value.Name : "";

                // Unlike the AWS row, the icon cell here is a fixed file name.
                jsReturnObject.AddedRows.Add(new[]
                {
                    credentialName,
                    HttpUtility.HtmlEncode(description),
                    "office365_16.png",
                    string.Empty,
                    enabled ? "1" : "0"
                });

                CredentialMappingsController.UpdateMapping(CredentialMappingType.Office365, uniqueInfo.ToString());

                UpdateController.Update(new[] { UpdateItem.Office365ScanningTargets });
            }
            catch (Exception ex)
            {
                General.CatchException(ref jsReturnObject, ex, c.Request["originalvalue"]);
            }

            return jsReturnObject;
        }

        /// <summary>
        /// Delete Office365 scanning targets
        /// </summary>
        /// <param name="c">httpcontext</param>
        private static void DelOffice365ScanningTarget(HttpContext c)
        {
            // A missing or non-numeric UniqueInfo throws here, before anything is deleted.
            int id = int.Parse(c.Request["UniqueInfo"]);
            // Mapping keys are the mapping type's integer value, an underscore and the target ID,
            // e.g. target 7 matches "<type value>_7". The Where query is lazy and is re-run by
            // each Any and First call below.
            IEnumerable<KeyValuePair<string, CredentialMapping>> credMapping = CredentialMappingsController.GetCachedCredentialMappings().Where(x => x.Key == (int)CredentialMappingType.Office365 + "_" + id);
            // When a linked credential exists, the first one is deleted from the credential table,
            // logged by name, then dropped from the mapping cache; its name is read for the log
            // before the cache removal.
            if (credMapping.Any())
            {
                DB.ExecuteNonQuery(
                 @"DELETE FROM tsyscredentials WHERE CredID=@CredID", DB.NewDBParameter("@CredID", credMapping.First().Value.Credentials.First().Value.CredID));
                LoggingController.InsertLogItem(LogAction.Deleted, "Deleted credential: '" + credMapping.First().Value.Credentials.First().Value.Name + "'(Credentials)", User.Current());
                CredentialMappingsController.DeleteCredential(credMapping.First().Value.Credentials.First().Value.CredID);
            }
            
            // The target is deleted whether or not a credential was found, then the change is
            // signalled and the target's mapping removed.
            Office365ScanningTargetController.DeleteScanningTarget(id);
            UpdateController.Update(new[] { UpdateItem.Office365ScanningTargets });

            CredentialMappingsController.RemoveMapping(id.ToString(), CredentialMappingType.Office365);
        }

        #endregion

        #region Azure

        /// <summary>
        /// Add Azure target
        /// </summary>
        /// <returns>JsonObject</returns>
        private static JsReturnObject AddAzureTarget()
        {
            HttpContext c = HttpContext.Current;
            JsReturnObject jsReturnObject = new JsReturnObject();

            try
            {
                // FillAzureScanningTarget does all input validation and throws CustomException on
                // bad input, which ends in the catch block before any write.
                AzureScanningTarget azureScanningTarget = FillAzureScanningTarget(c);
                // Rejects a subscription ID already used by an existing Azure target before the
                // insert.
                CheckAzureScanningTargetWithSubscriptionIdExists(azureScanningTarget);
                int targetId = AzureConfigController.AddScanningTarget(azureScanningTarget);

                // An ID below 1 is treated as a failed insert; no credential is created here, only
                // the mapping is refreshed for the new ID.
                if (targetId < 1)
                {
                    throw new CustomException("A database error occurred.", string.Empty);
                }

                UpdateController.Update(new[] { UpdateItem.AzureScanningTargets });

                LoggingController.InsertLogItem(
                    LogAction.Added,
                    "Added Azure scanning target. (Scanning targets)",
                    User.Current());

                CredentialMappingsController.UpdateMapping(CredentialMappingType.Azure, targetId.ToString());
            }
            catch (Exception ex)
            {
                General.CatchException(ref jsReturnObject, ex, c.Request["originalvalue"]);
            }

            return jsReturnObject;
        }

        /// <summary>
        /// Set filters from the request
        /// </summary>
        /// <param name="c">Httpcontext</param>
        /// <param name="subscriptionId">Subscription id</param>
        /// <returns>List of AzureFilter</returns>
        private static List<AzureFilter> GetFiltersFromRequest(HttpContext c, string subscriptionId)
        {
            // Builds up to two filters: an optional resource-group filter and a subscription
            // filter that is always appended last.
            List<AzureFilter> azureFilterList = new List<AzureFilter>();
            // A missing field gives null and skips the resource-group filter; a posted field
            // always splits into at least one element, so Count > 0 holds whenever it was sent.
            List<string> resourceGroupFilter = c.Request["ResourceGroupFilter"]?.Split(',').ToList();
            if (resourceGroupFilter != null && resourceGroupFilter.Count > 0)
            {
                // The length check runs on the raw split pieces, before blank pieces are removed.
                if (resourceGroupFilter.Any(x => x.Length > 255))
                {
                    throw new CustomException("One of your resource group names exceeds the maximum of 255 characters.", string.Empty);
                }

                // Blank pieces are dropped but kept pieces are not trimmed, e.g. "rg1, ,rg2"
                // splits to "rg1", " ", "rg2" and keeps "rg1" and "rg2"; an empty field gives one
                // empty piece and so a filter with an empty list.
                AzureFilter azureFilter = new AzureFilter
                {
                    Filters = resourceGroupFilter.Where(x => x.Trim().Length > 0).ToList(),
                    FilterType = AzureFilterType.ResourceGroupName
                };
                azureFilterList.Add(azureFilter);
            }

            // The subscription filter holds only the subscription ID passed in, which
            // FillAzureScanningTarget has already checked as a GUID.
            AzureFilter azureSubscriptionFilter = new AzureFilter
            {
                Filters = new List<string> { subscriptionId },
                FilterType = AzureFilterType.Subscription
            };
            azureFilterList.Add(azureSubscriptionFilter);
            return azureFilterList;
        }

        /// <summary>
        /// Edit Azure scanning target
        /// </summary>
        /// <returns>JsonObject</returns>
        private static JsReturnObject EditAzureScanningTarget()
        {
            AzureScanningTarget azureScanningTarget;
            HttpContext c = HttpContext.Current;
            JsReturnObject jsReturnObject = new JsReturnObject();

            try
            {
                azureScanningTarget = FillAzureScanningTarget(c);
                // The ID is set before the duplicate check so the target being edited can be
                // excluded from it.
                azureScanningTarget.ScanningTargetId = int.Parse(c.Request["UniqueInfo"]);
                // With isNew false the check skips this target's own row, so keeping the same
                // subscription ID passes.
                CheckAzureScanningTargetWithSubscriptionIdExists(azureScanningTarget, false);

                // The row is built from the posted values before the update is saved; its first
                // cell is the subscription ID.
                jsReturnObject.AddedRows.Add(
                    new[]
                    {
                        azureScanningTarget.Name,
                        HttpUtility.HtmlEncode(azureScanningTarget.Description),
                        "azure16.png",
                        string.Empty,
                        azureScanningTarget.Enabled ? "1" : "0"
                    });

                AzureConfigController.UpdateScanningTarget(azureScanningTarget);

                UpdateController.Update(new[] { UpdateItem.AzureScanningTargets });

                // The log entry records the edited target's ID and server name.
                LoggingController.InsertLogItem(
                    LogAction.Added,
                    $"Edited Azure scanning target (Scanning targets). Information: targetId = {azureScanningTarget.ScanningTargetId}, servername = {azureScanningTarget.Servername}.",
                    User.Current());

                CredentialMappingsController.UpdateMapping(CredentialMappingType.Azure, azureScanningTarget.ScanningTargetId.ToString());
            }
            catch (Exception ex)
            {
                General.CatchException(ref jsReturnObject, ex, c.Request["originalvalue"]);
            }

            return jsReturnObject;
        }

        /// <summary>
        /// Delete Azure scanning target
        /// </summary>
        /// <param name="c">httpcontext</param>
        private static void DelAzureScanningTarget(HttpContext c)
        {
            // Decode inputs
            int uniqueInfo = int.Parse(c.Request["UniqueInfo"]);

            // Delete cloud entry
            AzureConfigController.DeleteScanningTarget(uniqueInfo);

            // Same order as the other deletes: remove the entry, signal the change, drop the
            // mapping; exceptions propagate to the caller.
            UpdateController.Update(new[] { UpdateItem.AzureScanningTargets });

            CredentialMappingsController.RemoveMapping(uniqueInfo.ToString(), CredentialMappingType.Azure);
        }

        /// <summary>
        /// fill the AzureScanningTarget object
        /// </summary>
        /// <param name="c">the http context</param>
        /// <returns> a AzureScanningTarget </returns>
        private static AzureScanningTarget FillAzureScanningTarget(HttpContext c)
        {
            // Decode inputs
            string servername = HttpUtility.UrlDecode(c.Request["servername"]);
            string description = c.Request["description"];
            if (!string.IsNullOrWhiteSpace(description) && description.Length > 1000)
            {
                throw new CustomException("The allowed max. charachters of the description field is 1000.", string.Empty);
            }

            // Accepts either checkbox name, so the same method serves the add form (enabledcheck)
            // and the edit form (enabled).
            bool enabled = c.Request["enabledcheck"] == "on" || c.Request["enabled"] == "on";

            // Target carries the subscription ID; it must parse as a GUID, and the trimmed text,
            // not the parsed Guid, is what is stored as Name and put in the subscription filter.
            string subscriptionId = c.Request["Target"].Trim();
            if (!Guid.TryParse(subscriptionId, out Guid guid))
            {
                throw new CustomException("Subscription ID must be a GUID (format xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx).", string.Empty);
            }

            // Schedule and filters are read only after validation, so an invalid subscription ID
            // throws before they are parsed.
            ScanSchedule scanschedule = GetscanScheduleFromRequest(c);
            List<AzureFilter> filters = GetFiltersFromRequest(c, subscriptionId);

            // ScanningTargetId is left unset here; the edit handler assigns it afterwards.
            return new AzureScanningTarget
            {
                Servername = servername,
                Description = description,
                Enabled = enabled,
                Schedule = scanschedule,
                Filters = filters,
                Name = subscriptionId
            };
        }

        /// <summary>
        /// Checks if a scanning target with subscriptionId already exists.
        /// </summary>
        /// <param name="azureScanningTarget">The new (isNew = true) or to edit (isNew = false) azure scanning target object.</param>
        /// <param name="isNew">If the azureScanningTarget is to add or to edit.</param>
        private static void CheckAzureScanningTargetWithSubscriptionIdExists(AzureScanningTarget azureScanningTarget, bool isNew = true)
        {
            // For an add, any target whose Name equals the subscription ID conflicts; for an edit,
            // the target with the same ScanningTargetId is skipped. E.g. editing target 5 may keep
            // its own subscription ID, but one used by target 9 throws. Targets are fetched with
            // an empty-string argument and searched in memory.
            AzureScanningTarget targetToExistCheck = isNew ? AzureConfigController.GetAllScanningTargets("").FirstOrDefault(x => x.Name == azureScanningTarget.Name) : AzureConfigController.GetAllScanningTargets("").FirstOrDefault(x => (x.Name == azureScanningTarget.Name) && x.ScanningTargetId != azureScanningTarget.ScanningTargetId);
            // A conflict throws a CustomException for the caller's catch block; with no match the
            // method simply returns.
            if (targetToExistCheck != null)
            {
                throw new CustomException("An existing Azure scanning target is already using Subscription ID: " + azureScanningTarget.Name + ".", string.Empty);
            }
        }

        #endregion

        #region Intune

        /// <summary>
        /// Add Intune target
        /// </summary>
        /// <returns>JsonObject</returns>
        private static JsReturnObject AddIntuneTarget()
        {
            HttpContext c = HttpContext.Current;

            string name, description, encPass, username, applicationId;
            int credentialId, targetId;

            JsReturnObject jsReturnObject = new JsReturnObject();

            try
            {
                // Decode inputs
                string servername = HttpUtility.UrlDecode(c.Request["servername"]);
                description = c.Request["description"];
                if (!string.IsNullOrWhiteSpace(description) && description.Length > 1000)
                {
                    throw new CustomException("The allowed max. charachters of the description field is 1000.", string.Empty);
                }

                bool enabled = c.Request["enabledcheck"] == "on";

                username = c.Request["username"].Trim();

                // The username must be an email address; this is checked before any credential is
                // created.
                if (!General.IsValidEmail(username))
                {
                    throw new CustomException("Username must be an email address.", string.Empty);
                }

                name = c.Request["credname"].Trim();

                if (!string.IsNullOrWhiteSpace(name) && name.Length > 100)
                {
                    throw new CustomException("The allowed max. charachters of the name field is 100.", string.Empty);
                }

                encPass = c.Request["password"].Trim();
                applicationId = c.Request["applicationId"].Trim();
                // Application ID must be a GUID; it is stored with the credential below.
                if (!General.IsValidGuid(applicationId))
                {
                    throw new CustomException("Application ID must be a GUID (format xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx).", string.Empty);
                }

                // The encryption algorithm and key hash come from application state, as in the
                // Office 365 add handler.
                PasswordEncryption encryption = ((CredentialEncryption)c.Application["CredentialEncryption"]).CredentialEncryptionAlgorithm;
                int? credentialEncryptionHash = ((CredentialEncryption)c.Application["CredentialEncryption"]).credentialEncryptionHash;

                encPass = encryption.EncodePassword(encPass);
                // Uniqueness is checked after encoding but before the credential is added, so a
                // duplicate name adds nothing.
                if (CredentialController.CredentialExists(name))
                {
                    throw new CustomException("This credential name is already in use.", string.Empty);
                }

                // Creates the credential through CredentialController with the key hash and
                // application ID, returning its ID for linking and logging.
                credentialId = CredentialController.AddCredential(name, username, encPass, false, CredentialType.Intune, false, credentialEncryptionHash, applicationId);
                LoggingController.InsertLogItem(LogAction.Added, "Added credential: '" + name + $"' with id {credentialId} (Credentials)", User.Current());

                // Create cloud entry
                ScanSchedule scanSchedule = GetscanScheduleFromRequest(c);
                IntuneScanningTarget intuneScanningTarget = new IntuneScanningTarget
                {
                    Servername = servername,
                    Description = description,
                    Enabled = enabled,
                    Schedule = scanSchedule
                };

                targetId = IntuneConfigController.AddScanningTarget(intuneScanningTarget);

                // An ID below 1 is treated as a failed insert; the credential created above
                // remains in place when this throws.
                if (targetId < 1)
                {
                    throw new CustomException("A database error occurred.", string.Empty);
                }

                // Links the credential to the new target once both IDs exist.
                IntuneConfigController.AddCredentialToScanningTarget(targetId, credentialId, 1);
                UpdateController.Update(new[] { UpdateItem.IntuneScanningTargets });
                LoggingController.InsertLogItem(LogAction.Added, "Added Intune scanning target. (Scanning targets)", User.Current());

                // The mapping is refreshed last, keyed by the new target ID.
                CredentialMappingsController.UpdateMapping(CredentialMappingType.Intune, targetId.ToString());
            }
            catch (Exception ex)
            {
                General.CatchException(ref jsReturnObject, ex, c.Request["originalvalue"]);
            }

            return jsReturnObject;
        }

        /// <summary>
        /// Edit Intune scanning target
        /// </summary>
        /// <returns>JsonObject</returns>
        private static JsReturnObject EditIntuneScanningTarget()
        {
            HttpContext c = HttpContext.Current;
            string description;
            int uniqueInfo;

            JsReturnObject jsReturnObject = new JsReturnObject();

            try
            {
                // Decode inputs
                string servername = HttpUtility.UrlDecode(c.Request["servername"]);
                uniqueInfo = int.Parse(c.Request["UniqueInfo"]);
                description = c.Request["description"];
                if (!string.IsNullOrWhiteSpace(description) && description.Length > 1000)
                {
                    throw new CustomException("The allowed max. charachters of the description field is 1000.", string.Empty);
                }

                bool enabled = c.Request["enabled"] == "on";

                ScanSchedule scanschedule = GetscanScheduleFromRequest(c);
                // Id identifies the target being edited; the other fields replace its stored
                // values.
                IntuneScanningTarget intuneScanningTarget = new IntuneScanningTarget
                {
                    Id = uniqueInfo,
                    Servername = servername,
                    Description = description,
                    Enabled = enabled,
                    Schedule = scanschedule
                };

                // The credential name comes from the credential linked to this target and fills
                // the first cell of the returned row.
                string credentialname = IntuneConfigController.GetCredentialNameFromLinkedCredential(uniqueInfo);

                // The row is added before the update is saved.
                jsReturnObject.AddedRows.Add(
                   new[]
                   {
                        credentialname,
                        HttpUtility.HtmlEncode(description),
                        "intune16.png",
                        string.Empty,
                        enabled ? "1" : "0"
                   });

                IntuneConfigController.UpdateScanningTarget(intuneScanningTarget);

                UpdateController.Update(new[] { UpdateItem.IntuneScanningTargets });

                LoggingController.InsertLogItem(
                    LogAction.Added,
                    $"Edited Intune scanning target (Scanning targets). Information: targetId = {uniqueInfo}, servername = {servername}.",
                    User.Current());

                CredentialMappingsController.UpdateMapping(CredentialMappingType.Intune, uniqueInfo.ToString());
            }
            catch (Exception ex)
            {
                General.CatchException(ref jsReturnObject, ex, c.Request["originalvalue"]);
            }

            return jsReturnObject;
        }

        /// <summary>
        /// Delete Intune scanning target
        /// </summary>
        /// <param name="c">httpcontext</param>
        private static void DeleteIntuneScanningTarget(HttpContext c)
        {
            // Decode inputs
            int uniqueInfo = int.Parse(c.Request["UniqueInfo"]);

            // ToList evaluates the filter once; the key is the Intune mapping type's integer
            // value, an underscore and the target ID.
            List<KeyValuePair<string, CredentialMapping>> keyValue = CredentialMappingsController.GetCachedCredentialMappings().Where(x => (x.Key == ((int)CredentialMappingType.Intune).ToString() + "_" + uniqueInfo)).ToList();
            if (Optimized.ListAny(keyValue))
            {
                // Only the first credential of the first matching mapping is deleted through
                // CredentialController, logged by name and ID, then removed from the mapping
                // cache.
                int credentialId = keyValue.First().Value.Credentials.First().Value.CredID;
                CredentialController.DeleteCredential(credentialId);
                LoggingController.InsertLogItem(LogAction.Deleted, "Deleted credential: '" + keyValue.First().Value.Credentials.First().Value.Name + $" with id {credentialId} '(Credentials)", User.Current());
                CredentialMappingsController.DeleteCredential(credentialId);
            }

            // The target is deleted whether or not a credential was found; exceptions here
            // propagate to the caller.
            IntuneConfigController.DeleteScanningTarget(uniqueInfo);
            UpdateController.Update(new[] { UpdateItem.IntuneScanningTargets });

            CredentialMappingsController.RemoveMapping(uniqueInfo.ToString(), CredentialMappingType.Intune);
        }

        #endregion

        /// <summary>
        /// Get schedule from request
        /// </summary>
        /// <param name="c">HttpContext</param>
        /// <returns>scanschedule</returns>
        private static ScanSchedule GetscanScheduleFromRequest(HttpContext c)
        {
            // Each weekday flag is true only when its checkbox posts exactly "on".
            bool monday = c.Request["chMon"] == "on";
            bool tuesday = c.Request["chTue"] == "on";
            bool wednesday = c.Request["chWed"] == "on";
            bool thursday = c.Request["chThu"] == "on";
            bool friday = c.Request["chFri"] == "on";
            bool saturday = c.Request["chSat"] == "on";
            bool sunday = c.Request["chSun"] == "on";
            // A missing recurring field is treated as empty and so false.
            bool recurring = (c.Request["chRecurring"] ?? string.Empty) == "on";

            // Every day's time is parsed even for unchecked days, so each field must hold
            // "hours:minutes"; a missing field makes Split throw, which the add and edit handlers
            // catch.
            string[] monstr = c.Request["txtMon"].Split(':');
            string[] tuestr = c.Request["txtTue"].Split(':');
            string[] wedstr = c.Request["txtWed"].Split(':');
            string[] thustr = c.Request["txtThu"].Split(':');
            string[] fristr = c.Request["txtFri"].Split(':');
            string[] satstr = c.Request["txtSat"].Split(':');
            string[] sunstr = c.Request["txtSun"].Split(':');

            // An empty or missing interval becomes 0; any other non-integer text throws.
            int waittime = int.Parse(string.IsNullOrEmpty(c.Request["txtRecurr"]) ? "0" : c.Request["txtRecurr"]);
            // Minutes is true only for the exact value "Minutes"; a missing field gives false.
            bool minutes = (c.Request["minhourip"] ?? "") == "Minutes";

            // Times sit on one fixed date so only hour and minute matter; e.g. "14:30" splits to
            // "14" and "30" and gives 14:30:00. An hour above 23 or a minute above 59 throws, and
            // a third piece such as seconds is ignored.
            ScanSchedule scanschedule = new ScanSchedule
            {
                Day1 = monday,
                Day2 = tuesday,
                Day3 = wednesday,
                Day4 = thursday,
                Day5 = friday,
                Day6 = saturday,
                Day7 = sunday,
                Day1Time = new DateTime(1900, 1, 1, int.Parse(monstr[0]), int.Parse(monstr[1]), 0, 0),
                Day2Time = new DateTime(1900, 1, 1, int.Parse(tuestr[0]), int.Parse(tuestr[1]), 0, 0),
                Day3Time = new DateTime(1900, 1, 1, int.Parse(wedstr[0]), int.Parse(wedstr[1]), 0, 0),
                Day4Time = new DateTime(1900, 1, 1, int.Parse(thustr[0]), int.Parse(thustr[1]), 0, 0),
                Day5Time = new DateTime(1900, 1, 1, int.Parse(fristr[0]), int.Parse(fristr[1]), 0, 0),
                Day6Time = new DateTime(1900, 1, 1, int.Parse(satstr[0]), int.Parse(satstr[1]), 0, 0),
                Day7Time = new DateTime(1900, 1, 1, int.Parse(sunstr[0]), int.Parse(sunstr[1]), 0, 0),
                Waittime = waittime,
                Minutes = minutes,
                Recurring = recurring
            };
            return scanschedule;
        }
    }
}
