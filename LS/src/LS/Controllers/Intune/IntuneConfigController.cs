/*
 * Exposes Intune scanning-target operations as instance methods: listing, enabling or disabling,
 * scan-now, adding, updating and deleting targets, and managing their linked credentials. Most
 * methods pass their arguments unchanged to one call on a single ScanningTargetRepository. That
 * repository is the only state the class keeps, so no call order is required. UpdateScanningTarget
 * is the one method that reads before it writes: it looks up the stored schedule id and writes
 * only when one exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Models.Intune;

namespace LS.Controllers.Intune
{
    /// <summary>
    /// Thin layer that forwards Intune scanning-target operations to ScanningTargetRepository.
    /// </summary>
    public class IntuneConfigController
    {
        /// <summary>
        /// Built by the constructor rather than injected, and readonly, so every method of an
        /// instance uses this same repository object.
        /// </summary>
        private readonly ScanningTargetRepository _targetRepository;

        public IntuneConfigController()
        {
            _targetRepository = new ScanningTargetRepository();
        }

        /// <summary>
        /// An empty servername is passed through as given.
        /// </summary>
        public List<IntuneScanningTarget> GetAllScanningTargets(String servername = "")
        {
            return _targetRepository.GetAllIntuneScanningTargetsByServerName(servername);
        }

        public void EnableDisableScanningTarget(int scanningTargetId, Boolean enabled)
        {
            _targetRepository.EnableDisableIntuneScanningTarget(scanningTargetId, enabled);
        }

        /// <summary>
        /// Overload that selects by server name instead of target id; the enabled flag is forwarded
        /// the same way, and the repository decides which targets match.
        /// </summary>
        public void EnableDisableScanningTarget(String servername, Boolean enabled)
        {
            _targetRepository.EnableDisableIntuneScanningTarget(servername, enabled);
        }

        public void EnableScanNowOnScanningTarget(int scanningTargetId)
        {
            _targetRepository.EnableScanNowOnIntuneScanningTarget(scanningTargetId);
        }

        /// <summary>
        /// Takes a server name, whereas EnableScanNowOnScanningTarget takes a single target id.
        /// </summary>
        public void EnableScanNowOnAllScanningTargets(String servername)
        {
            _targetRepository.EnableScanNowOnAllIntuneScanningTargets(servername);
        }

        public int AddScanningTarget(IntuneScanningTarget scanningTarget)
        {
            return _targetRepository.AddIntuneScanningTarget(scanningTarget);
        }

        /// <summary>
        /// If the target has no schedule id, nothing is updated, neither the target nor the
        /// schedule.
        /// </summary>
        public void UpdateScanningTarget(IntuneScanningTarget scanningTarget)
        {
            var targetId = scanningTarget.Id;
            // The schedule id is looked up by targetId in the repository, and UpdateScanSchedule
            // receives this looked-up id rather than one taken from scanningTarget.
            var scheduleId = _targetRepository.GetScheduleIdFromIntuneScanningTarget(targetId);
            // The nullable id is checked here, which is why the (int) cast below cannot throw.
            if (scheduleId != null)
            {
                _targetRepository.UpdateIntuneScanningTarget(scanningTarget);
                // The target row is written before its schedule. The two calls are separate and
                // are not wrapped in a transaction here.
                _targetRepository.UpdateScanSchedule(scanningTarget.Schedule, (int) scheduleId);
            }
        }

        public void DeleteScanningTarget(int scanningTargetId)
        {
            _targetRepository.DeleteIntuneScanningTarget(scanningTargetId);
        }

        public void SetPriorityOnScanningTargetCredential(int scanningTargetId, int credId, int priority)
        {
            _targetRepository.SetPriorityOnIntuneScanningTargetCredential(scanningTargetId, credId, priority);
        }

        public void DeleteScanningTargetCredential(int scanningTargetId, int credId)
        {
            _targetRepository.DeleteIntuneScanningTargetCredential(scanningTargetId, credId);
        }

        /// <summary>
        /// Overload without credId; the other overload names one credential, and here the
        /// repository decides what removal covers for the target alone.
        /// </summary>
        public void DeleteScanningTargetCredential(int scanningTargetId)
        {
            _targetRepository.DeleteIntuneScanningTargetCredential(scanningTargetId);
        }

        /// <summary>
        /// The priority is forwarded as given, with no range check in this class.
        /// </summary>
        public void AddCredentialToScanningTarget(int scanningTargetId, int credId, int priority)
        {
            _targetRepository.AddIntuneCredentialToScanningTarget(scanningTargetId, credId, priority);
        }

        public DataRow GetScanningTargetWithSchedule(int scheduleId, string servername)
        {
            return _targetRepository.GetIntuneScanningTargetWithSchedule(scheduleId, servername);
        }

        public DataTable GetUnmappedNonGlobalScanningCredentials(int targetId)
        {
            return _targetRepository.GetUnmappedNonGlobalScanningCredentials(targetId);
        }

        public DataRow GetScheduleForScanningTarget(int targetId)
        {
            return _targetRepository.GetScheduleForIntuneScanningTarget(targetId);
        }

        public String GetCredentialNameFromLinkedCredential(int scanningTargetId)
        {
            return _targetRepository.GetIntuneCredentialNameFromLinkedCredential(scanningTargetId);
        }

        /// <summary>
        /// All asset ids go to the repository in one call, and its dictionary is returned
        /// unchanged.
        /// </summary>
        public Dictionary<int, int> GetContainerIdsFromAssetIds(List<int> assetIds)
        {
            return _targetRepository.GetIntuneContainerIdsFromAssetIds(assetIds);
        }
    }
}
