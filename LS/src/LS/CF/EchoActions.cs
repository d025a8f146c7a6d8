/*
 * Serves a configuration page for DalteLor groups, URLs and the relay. Load either fills an
 * EchoViewModel for a first render or sends the request's "action" value, by reflection, to the
 * private handler of the same name. Each handler reads its own request fields and usually checks
 * the cached License first. It then calls DalteLorController, and ScanServerController where
 * server names are needed, and answers with a JsReturnObject of added rows, return values or an
 * error. GetAssets is a separate entry that fills sorting and paging for a group's asset list.
 * Malformed GUID, bool or int fields throw parse exceptions out of the handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Script.Serialization;
using LS.Controllers;
using LS.Enums;
using LS.Exceptions;
using LS.Models;
using LS.Models.ViewModels;
using LS.WS.Exclude;
using Newtonsoft.Json;

namespace LS.CF
{
    public class EchoActions
    {
        /// <summary>
        /// Shared by every handler; it carries out all group, asset, URL and relay changes.
        /// </summary>
        private readonly DalteLorController _dalteLorController;
        /// <summary>
        /// Used only to turn URL ids into scan server records, for log text and for the names
        /// returned to the page.
        /// </summary>
        private readonly ScanServerController _scanServerController;
        /// <summary>
        /// Read from the cache once per instance, when it is created, so a license change in the
        /// cache is not seen by an instance that already exists. Most handlers refuse to run when
        /// HasAccessToFeatures is false.
        /// </summary>
        public License License = (License)CacheController.GetFromCache(CacheItem.License);

        public EchoActions(DalteLorController dalteLorController, ScanServerController scanServerController)
        {
            _dalteLorController = dalteLorController;
            _scanServerController = scanServerController;
        }

        /// <summary>
        /// Returns null when it has only filled viewModel for a first render, and a JsReturnObject
        /// when it ran an action. An action missing from the switch is dispatched even on a first
        /// render, because control falls through to the reflection lookup.
        /// </summary>
        public JsReturnObject Load(HttpContext c, bool isPostBack, EchoViewModel viewModel)
        {
            string action = c.Request["action"];
            if (!isPostBack)
            {
                Guid selectedGroupId;
                switch (action)
                {
                    case "GroupInfo":
                        {
                            // A missing or blank id becomes Guid.Empty, and GetGroup decides which
                            // group that resolves to. A non-GUID value throws FormatException.
                            selectedGroupId = !string.IsNullOrWhiteSpace(c.Request["id"]) ? Guid.Parse(c.Request["id"]) : Guid.Empty;
                            viewModel.Group = _dalteLorController.GetGroup(selectedGroupId);
                            viewModel.Schedules = _dalteLorController.GetSchedules();
                            // The scan server list is read through DB.GetDataFromCache under the
                            // "web60scanServers" key, so a repeated render can reuse it instead of
                            // querying tsysASServers again.
                            viewModel.Scanservers = DB.GetDataFromCache(
                                false, 30,
                                "web60scanServers",
                                "SELECT * FROM tsysASServers ORDER BY Servername");
                            return null;
                        }
                    case "GroupAssets":
                        {
                            selectedGroupId = !string.IsNullOrWhiteSpace(c.Request["id"]) ? Guid.Parse(c.Request["id"]) : Guid.Empty;
                            viewModel.Group = _dalteLorController.GetGroup(selectedGroupId);
                            return null;
                        }
                    // On a first render this only supplies the list of target groups. The
                    // MoveToGroup handler of the same name runs only on a postback.
                    case "MoveToGroup":
                        {
                            viewModel.Groups = _dalteLorController.GetDalteLorGroups();
                            return null;
                        }
                    case "AddGroupUrls":
                        {
                            // groupId is required here. Unlike "id" above, a missing value makes
                            // Guid.Parse throw.
                            Guid groupId = Guid.Parse(c.Request["groupId"]);
                            viewModel.Urls = _dalteLorController.GetAllUrlsNotInGroup(groupId);
                            return null;
                        }
                    case "DeleteGroup":
                        {
                            // Loads the doomed group's assets and all groups, so the page can
                            // offer a group to move those assets to before the DeleteGroup handler
                            // runs on postback.
                            viewModel.GroupAssets = _dalteLorController.GetDalteLorGroupAssets(Guid.Parse(c.Request["groupid"]));
                            viewModel.Groups = _dalteLorController.GetDalteLorGroups();
                            return null;
                        }
                    // This action goes straight to EditGroupName whether or not it is a postback,
                    // so a failed rename comes back as a JsReturnObject with the original value.
                    case "Tblechogroups":
                        {
                            return EditGroupName(c);
                        }
                    case "AddGroup":
                        {
                            // Returning null keeps the AddGroup handler from running on a first
                            // render. It runs only when the page posts back.
                            return null;
                        }
                }
            }

            // Only the actions declared here, in their form (private, taking the context, answering a JsReturnObject).
            var actionMethod = action == null ? null : typeof(EchoActions)
                .GetMethod(action, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, new[] { typeof(HttpContext) }, null);

            // Requiring a private method whose return type is exactly JsReturnObject keeps public
            // methods such as Load and GetAssets, and the void ValidateLsGroupName, out of reach.
            // The name match is case sensitive, and any other value gets an empty JsReturnObject.
            if (actionMethod != null && actionMethod.IsPrivate && actionMethod.ReturnType == typeof(JsReturnObject))
            {
                // Exceptions thrown inside the handler, including CustomException, reach the
                // caller wrapped in a TargetInvocationException because the call goes through
                // MethodInfo.Invoke.
                return (JsReturnObject)actionMethod.Invoke(this, new object[] { c });
            }

            return new JsReturnObject();
        }

        /// <summary>
        /// Defaults: sort 1, order "ASC", page 1. The count and the page of assets are fetched in
        /// two separate calls, and both use the id of the group GetGroup returned, not the raw
        /// request value.
        /// </summary>
        public void GetAssets(EchoViewModel viewModel, HttpContext c)
        {
            var selectedGroupId = !string.IsNullOrWhiteSpace(c.Request["groupid"]) ? Guid.Parse(c.Request["groupid"]) : Guid.Empty;
            viewModel.Sort = !string.IsNullOrWhiteSpace(c.Request["sort"]) ? int.Parse(c.Request["sort"]) : 1;
            viewModel.Order = !string.IsNullOrWhiteSpace(c.Request["order"]) ? c.Request["order"] : "ASC";
            viewModel.Page = !string.IsNullOrWhiteSpace(c.Request["page"]) ? int.Parse(c.Request["page"]) : 1;
            viewModel.Group = _dalteLorController.GetGroup(selectedGroupId);
            var total = _dalteLorController.GetTotalDalteLorAssetsByGroupId(viewModel.Group.DalteLorGroupID);
            viewModel.Assets = _dalteLorController.GetAssetsByGroupId(viewModel.Group.DalteLorGroupID, viewModel.Sort, viewModel.Order, viewModel.Page);
            viewModel.TotalAssets = total;
        }

        private JsReturnObject EnableRelay(HttpContext c)
        {
            if (!License.HasAccessToFeatures())
            {
                throw new CustomException("This feature is disabled for your licensetype.", "");
            }
            // The call order sets the relay state first and then its dependent flags. For
            // enabled=true the relay and verification are switched on and the request to disable
            // is cleared. For enabled=false the relay and verification go off, a disable request
            // is set, and the override flags are also cleared. Either way, any stored relay error
            // message is wiped.
            var enabled = bool.Parse(c.Request["enabled"]);
            _dalteLorController.EnableRelay(enabled);
            _dalteLorController.SetRelayVerification(enabled);
            _dalteLorController.SetRequestDisable(!enabled);
            if (!enabled)
            {
                _dalteLorController.SetOverrideAvailable(enabled);
                _dalteLorController.SetRequestOverride(enabled);
            }
            _dalteLorController.SetRelayErrorMessage(string.Empty);
            return new JsReturnObject();
        }

        private JsReturnObject ChangeRelayCommunicationServer(HttpContext c)
        {
            if (!License.HasAccessToFeatures())
            {
                throw new CustomException("This feature is disabled for your licensetype.", "");
            }
            // The server value is passed on as given, and may be null if the field is absent.
            var relayServerUrl = c.Request["server"];
            _dalteLorController.ChangeRelayCommunicationServer(relayServerUrl);
            return new JsReturnObject();
        }
        private JsReturnObject EnableGroup(HttpContext c)
        {
            if (!License.HasAccessToFeatures())
            {
                throw new CustomException("This feature is disabled for your licensetype.", "");
            }
            var groupId = Guid.Parse(c.Request["groupId"]);
            var enabled = bool.Parse(c.Request["enabled"]);
            // The boolean is mapped onto the two DalteLorGroupState values that the controller
            // stores.
            _dalteLorController.EnableGroup(groupId, enabled ? DalteLorGroupState.Enabled : DalteLorGroupState.Disabled);
            return new JsReturnObject();
        }
        private JsReturnObject ChangeGroupSchedule(HttpContext c)
        {
            if (!License.HasAccessToFeatures())
            {
                throw new CustomException("This feature is disabled for your licensetype.", "");
            }
            // The field must be present and numeric. A value of 0 is turned into null below, so
            // the controller receives "no schedule" instead of schedule id 0.
            var scheduleId = (int?)int.Parse(c.Request["scheduleid"]);
            var groupId = Guid.Parse(c.Request["groupId"]);
            if (scheduleId == 0) scheduleId = null;
            _dalteLorController.ChangeGroupSchedule(groupId, scheduleId);
            return new JsReturnObject();
        }

        private JsReturnObject DeleteAssets(HttpContext c)
        {
            if (!License.HasAccessToFeatures())
            {
                throw new CustomException("This feature is disabled for your licensetype.", "");
            }
            // Every comma-separated entry must be a GUID. Because the list is built fully before
            // the controller call, one bad entry, or an empty string, throws before anything is
            // deleted.
            var assetIds = c.Request["echoAssetIds"].Split(',').Select(Guid.Parse).ToList();
            _dalteLorController.DeleteAssets(assetIds);
            return new JsReturnObject();
        }
        
        private JsReturnObject MoveToGroup(HttpContext c)
        {
            if (!License.HasAccessToFeatures())
            {
                throw new CustomException("This feature is disabled for your licensetype.", "");
            }
            var serializer = new JavaScriptSerializer();
            // The "Ok" field holds a JSON string literal, for example "\"id1,id2\"". It is
            // deserialized to the plain text id1,id2 first and then split into GUIDs.
            var echoGroups = serializer.Deserialize<string>(c.Request["Ok"]).Split(',').Select(Guid.Parse).ToList();
            var groupId = Guid.Parse(c.Request["targetGroupId"]);
            _dalteLorController.MoveAssetsToGroup(echoGroups, groupId);
            return new JsReturnObject();
        }
        
        private JsReturnObject EnableAssets(HttpContext c)
        {
            if (!License.HasAccessToFeatures())
            {
                throw new CustomException("This feature is disabled for your licensetype.", "");
            }
            var assetIds = c.Request["echoAssetIds"].Split(',').Select(Guid.Parse).ToList();
            // Only rel=1 enables; every other integer disables, and a non-numeric value throws.
            var enable = int.Parse(c.Request["rel"]) == 1;
            _dalteLorController.EnableAssets(assetIds, enable);
            return new JsReturnObject();
        }
        private JsReturnObject AddGroup(HttpContext c)
        {
            if (!License.HasAccessToFeatures())
            {
                throw new CustomException("This feature is disabled for your licensetype.", "");
            }
            JsReturnObject jsReturnObject = new JsReturnObject();
            var value = c.Request["echogroupname"];
            // Validation runs before any insert, so a name that is too long or already used throws
            // a CustomException and creates nothing.
            ValidateLsGroupName(value);
            Guid newGroupId;
            var tempAgentGroup = new DalteLorGroup() { Name = value, Status = DalteLorGroupState.Enabled };
            newGroupId = _dalteLorController.AddGroup(tempAgentGroup);
            LoggingController.InsertLogItem(LogAction.Added, $"Added DalteLor group '{value}'.", User.Current());
            // The row holds the name, the new group id and "0", in that order.
            jsReturnObject.AddedRows.Add(value, newGroupId.ToString(), "0");
            return jsReturnObject;
        }
        private JsReturnObject DeleteGroup(HttpContext c)
        {
            if (!License.HasAccessToFeatures())
            {
                throw new CustomException("This feature is disabled for your licensetype.", "");
            }
            JsReturnObject jsReturnObject = new JsReturnObject();
            var newGroupId = string.IsNullOrEmpty(c.Request["newgroupid"]) ? Guid.Empty : Guid.Parse(c.Request["newgroupid"]);
            Guid groupId = Guid.Parse(c.Request["groupid"]);
            // Two guards keep at least one group and the default group from being deleted. Both
            // throw CustomException before any change is made.
            if (_dalteLorController.GetDalteLorGroups().Count == 1)
            {
                throw new CustomException("At least one DalteLor group is required.", "");
            }
            DalteLorGroup group = _dalteLorController.GetGroup(groupId);
            if (group.Default)
            {
                throw new CustomException("Cannot delete the default DalteLor group.", "");
            }
            // Assets are transferred before the delete, so they are moved away from the group
            // before it disappears. With no target id nothing is transferred, and the returned
            // groupid is the empty GUID, with the asset count taken for Guid.Empty.
            if (newGroupId != Guid.Empty)
            {
                _dalteLorController.TransferAssetGroup(groupId, newGroupId);
            }
            _dalteLorController.DeleteGroup(groupId);
            jsReturnObject.ReturnValues.Add("groupid", newGroupId.ToString());
            jsReturnObject.ReturnValues.Add("assets", _dalteLorController.GetDalteLorGroupAssets(newGroupId).Count);
            LoggingController.InsertLogItem(LogAction.Deleted, $"DalteLor group'{group.Name}' deleted.", User.Current());
            return jsReturnObject;
        }
        private JsReturnObject DeleteGroupUrl(HttpContext c)
        {
            if (!License.HasAccessToFeatures())
            {
                throw new CustomException("This feature is disabled for your licensetype.", "");
            }
            JsReturnObject jsReturnObject = new JsReturnObject();
            var echoUrlId = c.Request["echoUrlID"];
            var groupId = Guid.Parse(c.Request["groupId"]);
            // The scan server record is fetched before the URL is removed, so its ServerName is
            // still available for the log entry.
            var agent = _scanServerController.GetScanServer(echoUrlId);
            _dalteLorController.DeleteGroupUrl(echoUrlId, groupId);
            LoggingController.InsertLogItem(LogAction.Deleted, "DalteLor URL deleted. (DalteLor Configuration)", agent.ServerName, User.Current());
            return jsReturnObject;
        }
        private JsReturnObject AddGroupUrls(HttpContext c)
        {
            if (!License.HasAccessToFeatures())
            {
                throw new CustomException("This feature is disabled for your licensetype.", "");
            }
            JsReturnObject jsReturnObject = new JsReturnObject();
            // A missing field becomes an empty string, and RemoveEmptyEntries turns that, or stray
            // commas such as "a,,b", into a list without blanks. With no ids nothing is added and
            // no rows are returned.
            var echoUrlIds = (c.Request["selectedexistingurls"] ?? "").Split(new[] { "," }, StringSplitOptions.RemoveEmptyEntries).ToList();
            Guid groupId = Guid.Parse(c.Request["groupId"]);
            _dalteLorController.AddGroupUrls(groupId, echoUrlIds);
            // The server names of the added URLs are sent back as rows, one per server record
            // returned.
            foreach (var agent in _scanServerController.GetScanServers(echoUrlIds))
            {
                jsReturnObject.AddedRows.Add(agent.ServerName);
            }
            return jsReturnObject;
        }
        private JsReturnObject ChangeUrlOrder(HttpContext c)
        {
            if (!License.HasAccessToFeatures())
            {
                throw new CustomException("This feature is disabled for your licensetype.", "");
            }
            var json = c.Request["sortings"];
            Guid groupId = Guid.Parse(c.Request["groupId"]);
            // The field is a JSON object mapping each URL id to its position, for example
            // {"u1":0,"u2":1}.
            var sortings = JsonConvert.DeserializeObject<Dictionary<string, int>>(json);
            _dalteLorController.ChangeUrlOrder(groupId, sortings);
            return new JsReturnObject();
        }
        private JsReturnObject GetRelayStatus(HttpContext c)
        {
            JsReturnObject jsReturnObject = new JsReturnObject();
            // The default instance is replaced by the controller's config. Any failure while
            // reading it is rethrown as a CustomException that carries the original message.
            DalteLorRelayConfig config = new DalteLorRelayConfig();
            try
            {
                config = _dalteLorController.GetDalteLorRelayConfig();
            }
            catch (Exception ex)
            {
                throw new CustomException("something went wrong. ERROR: " + ex.Message, "");
            }
            // ReturnValues is replaced with a fresh dictionary before the six relay settings are
            // added under the keys the page reads.
            jsReturnObject.ReturnValues = new Dictionary<string, object>();
            jsReturnObject.ReturnValues.Add("relayErrorMessage", config.RelayErrorMessage);
            jsReturnObject.ReturnValues.Add("requestValidation", config.RequestValidation);
            jsReturnObject.ReturnValues.Add("overrideAvailable", config.OverrideAvailable);
            jsReturnObject.ReturnValues.Add("requestOverride", config.RequestOverride);
            jsReturnObject.ReturnValues.Add("enabled", config.Enabled);
            jsReturnObject.ReturnValues.Add("agentKey", config.AgentKey);
            return jsReturnObject;
        }
        /// <summary>
        /// Runs without a license check. It records the override request, marks the override as no
        /// longer available and clears the relay error message.
        /// </summary>
        private JsReturnObject OverrideRelayAccess(HttpContext c)
        {
            _dalteLorController.SetRequestOverride(true);
            _dalteLorController.SetOverrideAvailable(false);
            _dalteLorController.SetRelayErrorMessage(string.Empty);
            return new JsReturnObject();
        }
        private JsReturnObject EditGroupName(HttpContext c)
        {
            // The license check sits outside the try block, so a license refusal throws instead of
            // coming back as an error result.
            if (!License.HasAccessToFeatures())
            {
                throw new CustomException("This feature is disabled for your licensetype.", "");
            }
            JsReturnObject jsReturnObject = new JsReturnObject();
            try
            {
                var value = c.Request["value"];
                ValidateLsGroupName(value);
                Guid id = Guid.Parse(c.Request["groupid"]);
                _dalteLorController.ChangeGroupName(id, value);
                jsReturnObject.AddedRows.Add(value);
            }
            catch (Exception ex)
            {
                // Only non-CustomException errors are written to the log file, and the check is an
                // exact type match, so a subclass of CustomException would be logged too. Any
                // error sets Error and Emsg and returns "originalvalue" as the row, so the caller
                // gets back the name as it was before the edit.
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }

                jsReturnObject.Error = true;
                jsReturnObject.Emsg = ex.Message;
                jsReturnObject.AddedRows.Add(c.Request["originalvalue"]);
            }
            return jsReturnObject;
        }

        private void ValidateLsGroupName(string name)
        {
            // Names of up to 256 characters pass; 257 or more are rejected. Uniqueness is then
            // checked through the controller, and each failure is a CustomException with a message
            // for the user.
            if (name.Length > 256)
            {
                throw new CustomException("Your group name is too long. (Maximum 256 characters)", "");
            }
            if (_dalteLorController.DalteLorGroupExists(name))
            {
                throw new CustomException("Group names must be unique.", "");
            }
        }
    }
}
