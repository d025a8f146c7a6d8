/*
 * Passes group, asset, URL and relay edits from callers to a DalteLorRepository, and pairs most
 * data changes with a change mark. Group edits (state, schedule, URL list, URL order) end with
 * SetGroupChanged. Asset edits (move, enable, state, delete, transfer) call SetAssetChanged for
 * each asset touched. Reads are either passed straight through or turned from DataTable rows into
 * model objects through Utils. Three relay setters also send a DalteLorConfiguration update
 * through UpdateController, and the relay config that is read back is adjusted in memory when its
 * server is reported down.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.DAL;
using LS.Enums;
using LS.Models;

namespace LS.Controllers
{
	public class DalteLorController
	{
        /// <summary>
        /// Every read and write in this class goes through this single repository; it is fixed at
        /// construction and never replaced.
        /// </summary>
        private readonly DalteLorRepository _dalteLorRepository;

		public DalteLorController(DalteLorRepository dalteLorRepository)
		{
            _dalteLorRepository = dalteLorRepository;
		}

        /// <summary>
        /// Builds its own repository, for callers that have none to inject.
        /// </summary>
        public DalteLorController()
        {
            _dalteLorRepository = new DalteLorRepository();
        }

        internal void EnableRelay(bool enabled)
        {
            _dalteLorRepository.EnableRelay(enabled);
        }

        internal void ChangeRelayCommunicationServer(string server)
        {
            _dalteLorRepository.ChangeRelayCommunicationServer(server);
        }

        /// <summary>
        /// The state is written first and the group is marked changed afterwards, so the mark
        /// always follows a completed state write.
        /// </summary>
        internal void EnableGroup(Guid groupId, DalteLorGroupState state)
        {
            _dalteLorRepository.SetGroupStatus(groupId, state);
            _dalteLorRepository.SetGroupChanged(groupId);
        }

        /// <summary>
        /// A null scheduleId is passed through to the repository unchanged.
        /// </summary>
        internal void ChangeGroupSchedule(Guid groupId, int? scheduleId)
        {
            _dalteLorRepository.ChangeGroupSchedule(groupId, scheduleId);
            _dalteLorRepository.SetGroupChanged(groupId);
        }
        /// <summary>
        /// Each asset is soft-deleted through DeleteDalteLorAsset and marked changed, one at a
        /// time, so an exception part way through leaves the earlier assets already deleted.
        /// </summary>
        internal void DeleteAssets(List<Guid> assetIds)
        {
            foreach (Guid assetId in assetIds)
            {
                DeleteDalteLorAsset(assetId);
                _dalteLorRepository.SetAssetChanged(assetId);
            }
        }

        /// <summary>
        /// There is no batch call: each asset gets its own repository move and change mark through
        /// MoveAssetToGroup.
        /// </summary>
        internal void MoveAssetsToGroup(List<Guid> assetIds, Guid groupId)
        {
            foreach (Guid guid in assetIds)
            {
                MoveAssetToGroup(guid, groupId);
            }
        }

        internal void MoveAssetToGroup(Guid assetId, Guid groupId)
        {
            _dalteLorRepository.MoveAssetToGroup(assetId, groupId);
            _dalteLorRepository.SetAssetChanged(assetId);
        }

        /// <summary>
        /// The same enabled flag is applied to every asset in the list, and each one is marked
        /// changed right after its own write.
        /// </summary>
        internal void EnableAssets(List<Guid> assetIds, bool enabled)
        {
            foreach (var assetId in assetIds)
            {
                _dalteLorRepository.EnableAsset(assetId, enabled);
                _dalteLorRepository.SetAssetChanged(assetId);
            }
        }

        public List<DalteLorGroup> GetDalteLorGroups()
        {
            return _dalteLorRepository.GetDalteLorGroups();
        }

        internal List<DalteLorGroupUrl> GetGroupUrls(Guid id)
        {
            return _dalteLorRepository.GetGroupUrls(id);
        }

        /// <summary>
        /// This is a soft delete that only sets the group's state to Deleted; unlike EnableGroup,
        /// it does not mark the group changed.
        /// </summary>
        internal void DeleteGroup(Guid id)
        {
            _dalteLorRepository.SetGroupStatus(id, DalteLorGroupState.Deleted);
        }

        /// <summary>
        /// Returns null when the repository returns no rows; otherwise only the first row is
        /// mapped, and the group's URLs are loaded with a second query keyed by the mapped group
        /// id.
        /// </summary>
        internal DalteLorGroup GetGroup(Guid id)
        {
            DalteLorGroup group = null;

            DataTable dataTable = _dalteLorRepository.GetDalteLorGroup(id);

            if (dataTable.Rows.Count > 0)
            {
                group = Utils.DataRowToObject<DalteLorGroup>(dataTable.Rows[0]);
                group.Urls = GetGroupUrls(group.DalteLorGroupID);
            }

            return group;
        }

        internal Guid AddGroup(DalteLorGroup group)
        {
            return _dalteLorRepository.AddDalteLorGroup(group);
        }

        /// <summary>
        /// Appends the servers after the group's current highest sort order. For example, with
        /// existing orders 1 and 3 the new servers get 4, 5 and so on, in list order; with no
        /// existing URLs the seed is 1, so the first new server gets 2.
        /// </summary>
        internal void AddGroupUrls(Guid dalteLorGroupId,List<string> serverNames)
        {
            List<DalteLorGroupUrl> groupUrls = GetGroupUrls(dalteLorGroupId);
            int maxSortOrder = groupUrls.Count > 0 ? groupUrls.Max(x => x.Sortorder) : 1;
            foreach (string serverName in serverNames)
            {
                DalteLorGroupUrl groupUrl = new DalteLorGroupUrl()
                {
                    DalteLorGroupID = dalteLorGroupId,
                    Sortorder = ++maxSortOrder,
                    ServerName = serverName
                };
                _dalteLorRepository.AddDalteLorGroupUrl(groupUrl);
            }
            // A single change mark covers the whole batch, and it is written even when serverNames
            // is empty.
            _dalteLorRepository.SetGroupChanged(dalteLorGroupId);
        }

        /// <summary>
        /// After the repository moves the assets, every asset now in the target group is marked
        /// changed, including any that were already there before the transfer.
        /// </summary>
        internal void TransferAssetGroup(Guid fromGroupId, Guid toGroupId)
        {
            _dalteLorRepository.TransferAssetGroup(fromGroupId, toGroupId);
            var assets = GetDalteLorGroupAssets(toGroupId);
            foreach (DalteLorAsset asset in assets)
            {
                _dalteLorRepository.SetAssetChanged(asset.DalteLorAssetID);
            }
        }

        internal List<DalteLorAsset> GetDalteLorGroupAssets(Guid dalteLorGroupId)
        {
            return Utils.DataTableToList<DalteLorAsset>(_dalteLorRepository.GetDalteLorGroupAssets(dalteLorGroupId));
        }

        internal List<ScanServer> GetDalteLorUrls()
        {
            return _dalteLorRepository.GetDalteLorUrls();
        }

        internal List<ScanServer> GetAllUrlsNotInGroup(Guid groupId)
        {
            return _dalteLorRepository.GetAllUrlsNotInGroup(groupId);
        }

        internal void DeleteGroupUrl(string serverName, Guid groupId)
        {
            _dalteLorRepository.DeleteGroupUrl(serverName, groupId);
            _dalteLorRepository.SetGroupChanged(groupId);
        }

        /// <summary>
        /// Each server's sort order is written as a separate update in the dictionary's enumeration
        /// order, and the group is marked changed once after all of them.
        /// </summary>
        internal void ChangeUrlOrder(Guid groupId, Dictionary<string, int> orders)
        {
            foreach (string serverName in orders.Keys)
            {
                int sortOrder = orders[serverName];
                _dalteLorRepository.ChangeGroupUrlOrder(groupId, serverName, sortOrder);
            }
            _dalteLorRepository.SetGroupChanged(groupId);
        }

        /// <summary>
        /// Renaming writes only the name and does not mark the group changed.
        /// </summary>
        internal void ChangeGroupName(Guid groupId, string name)
        {
            _dalteLorRepository.UpdateGroupName(groupId, name);
        }

        /// <summary>
        /// Every state change, including the Deleted state set by DeleteDalteLorAsset, marks the
        /// asset changed.
        /// </summary>
        internal void SetAssetState(Guid dalteLorAssetId, DalteLorAssetState state)
        {
            _dalteLorRepository.ChangeDalteLorAssetState(dalteLorAssetId, state);
            _dalteLorRepository.SetAssetChanged(dalteLorAssetId);
        }

        internal void DeleteDalteLorAsset(Guid assetId)
        {
            SetAssetState(assetId, DalteLorAssetState.Deleted);
            _dalteLorRepository.SetAssetChanged(assetId);
        }

        /// <summary>
        /// The defaults give page 1 sorted ascending on sort column 1; sort, order and page are
        /// passed to the repository unchanged.
        /// </summary>
        internal DataTable GetAssetsByGroupId(Guid groupDalteLorGroupId, int sort = 1, string order = "ASC", int page = 1)
        {
            return _dalteLorRepository.GetAssetsByGroupId(groupDalteLorGroupId, sort, order, page);
        }

        internal int GetTotalDalteLorAssetsByGroupId(Guid groupDalteLorGroupId)
        {
            return _dalteLorRepository.GetTotalDalteLorAssetsByGroupId(groupDalteLorGroupId);
        }

        internal DataTable GetSchedules()
        {
            return _dalteLorRepository.GetSchedules();
        }

        public DalteLorRelayConfig GetDalteLorRelayConfig()
        {
            DalteLorRelayConfig relayConfig = _dalteLorRepository.GetDalteLorRelayConfig();
            // When the relay server is reported down, the returned config is overridden in memory
            // to demand validation and block overrides; nothing is written back. With no relay
            // configured there is none (the relay pages show their message instead).
            if (relayConfig != null && relayConfig.Enabled && General.ServiceDown(relayConfig.ServerName))
            {
                relayConfig.RelayErrorMessage = "Scanserver down.";
                relayConfig.RequestValidation = true;
                relayConfig.RequestOverride = false;
                relayConfig.OverrideAvailable = false;
            }
            return relayConfig;
        }

        /// <summary>
        /// This setter and SetOverrideAvailable write straight to the repository; unlike the three
        /// setters that follow them, they send no configuration update.
        /// </summary>
        public void SetRelayErrorMessage(string message)
        {
            _dalteLorRepository.SetRelayErrorMessage(message);
        }

        public void SetOverrideAvailable(bool isOverrideAvailable)
        {
            _dalteLorRepository.SetOverrideAvailable(isOverrideAvailable);
        }

        public void SetRelayVerification(bool enabled)
        {
            _dalteLorRepository.EnableRelayVerification(enabled);
            // Relay setting changes are followed by an DalteLorConfiguration update notification so
            // the new settings are pushed out.
            UpdateController.Update(UpdateItem.DalteLorConfiguration);
        }

        public void SetRequestOverride(bool requestingOverride)
        {
            _dalteLorRepository.SetRequestOverride(requestingOverride);
            UpdateController.Update(UpdateItem.DalteLorConfiguration);
        }
        
        public void SetRequestDisable(bool requestDisable)
        {
            _dalteLorRepository.SetRequestDisable(requestDisable);
            UpdateController.Update(UpdateItem.DalteLorConfiguration);
        }

        /// <summary>
        /// Loads every group and compares names after invariant lower-casing, so for example "Main"
        /// and "MAIN" count as the same name.
        /// </summary>
        public bool DalteLorGroupExists(string name)
        {
            return GetDalteLorGroups().Any(x => x.Name.ToLowerInvariant() == name.ToLowerInvariant());
        }
    }
}
