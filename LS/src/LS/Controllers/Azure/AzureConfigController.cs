/*
 * Manages Azure scanning targets by passing each call to a ScanningTargetRepository that the
 * controller creates for itself. It covers listing targets, enabling or disabling them, starting
 * scans, adding, updating and deleting targets, and handling their credentials, schedules and
 * filters. Most methods are one-line forwards. UpdateScanningTarget runs four repository steps in
 * a fixed order, and GetSpecificAzureScanningTargetFilter turns filter rows into an AzureFilter.
 */
using System.Collections.Generic;
using System.Data;
using LS.Models.Azure;
using LS.DAL;
using LS.Enums;

namespace LS.Controllers.Azure
{
    public class AzureConfigController
    {
        /// <summary>
        /// Created in the constructor rather than passed in, so each controller has its own
        /// repository.
        /// </summary>
        private readonly ScanningTargetRepository _targetRepository;

        #region Constructor
        public AzureConfigController()
        {
            _targetRepository = new ScanningTargetRepository();
        }
        #endregion

        #region Scanning Targets

        public List<AzureScanningTarget> GetAllScanningTargets(string servername = "")
        {
            return _targetRepository.GetAllAzureScanningTargetsByServerName(servername);
        }

        public void EnableDisableScanningTarget(int scanningTargetId, bool enabled)
        {
            _targetRepository.EnableDisableAzureScanningTarget(scanningTargetId, enabled);
        }

        /// <summary>
        /// Overload that acts on a server name instead of one target id; which targets it touches
        /// is decided in the repository.
        /// </summary>
        public void EnableDisableScanningTarget(string servername, bool enabled)
        {
            _targetRepository.EnableDisableAzureScanningTarget(servername, enabled);
        }

        public void EnableScanNowOnScanningTarget(int scanningTargetId)
        {
            _targetRepository.EnableScanNowOnAzureScanningTarget(scanningTargetId);
        }

        public void EnableScanNowOnAllScanningTargets(string servername)
        {
            _targetRepository.EnableScanNowOnAllAzureScanningTargets(servername);
        }

        public void DeleteScanningTargetCredential(int scanningTargetId, int credId)
        {
            _targetRepository.DeleteAzureScanningTargetCredential(scanningTargetId, credId);
        }

        /// <summary>
        /// Overload without a credential id; which of the target's credentials go is left to the
        /// repository.
        /// </summary>
        public void DeleteScanningTargetCredential(int scanningTargetId)
        {
            _targetRepository.DeleteAzureScanningTargetCredential(scanningTargetId);
        }

        public void SetPriorityOnScanningTargetCredential(int scanningTargetId, int credId, int priority)
        {
            _targetRepository.SetPriorityOnAzureScanningTargetCredential(scanningTargetId, credId, priority);
        }

        public void AddCredentialToScanningTarget(int scanningTargetId, int credId, int priority)
        {
            _targetRepository.AddAzureCredentialToScanningTarget(scanningTargetId, credId, priority);
        }

        public int AddScanningTarget(AzureScanningTarget scanningTarget)
        {
            return _targetRepository.AddAzureScanningTarget(scanningTarget);
        }

        /// <summary>
        /// Changes are written only when the target has a schedule id. Otherwise the method returns
        /// without writing anything.
        /// </summary>
        public void UpdateScanningTarget(AzureScanningTarget scanningTarget)
        {
            var scanningTargetId = scanningTarget.ScanningTargetId;

            var scheduleId = _targetRepository.GetScheduleIdFromAzureScanningTarget(scanningTargetId);

            if (scheduleId != null)
            {
                // The order is: target row, then its schedule by the looked-up id, then filters
                // deleted and inserted again from scanningTarget. This replaces the stored filters
                // with the object's filters rather than merging them. The int cast on the schedule
                // id cannot fail because of the null check above.
                _targetRepository.UpdateAzureScanningTarget(scanningTarget);
                _targetRepository.UpdateScanSchedule(scanningTarget.Schedule, (int)scheduleId);
                _targetRepository.DeleteAzureScanningFilters(scanningTargetId);
                _targetRepository.InsertAzureFiltersIntoTheDatabase(scanningTarget, scanningTargetId);
            }
        }

        public void DeleteScanningTarget(int scanningTargetId)
        {
            _targetRepository.DeleteAzureScanningTarget(scanningTargetId);
        }

        public DataTable GetAzureScanningTargetFilters(int targetId)
        {
            // Passes 0 in the filter-type position, where GetSpecificAzureScanningTargetFilter
            // passes a real filter type.
            return _targetRepository.GetAzureScanningTargetFilters(targetId, 0);
        }

        public AzureFilter GetSpecificAzureScanningTargetFilter(int targetId, AzureFilterType filterType)
        {
            var dt = _targetRepository.GetAzureScanningTargetFilters(targetId, filterType);

            var list = new List<string>();

            foreach (DataRow dr in dt.Rows)
            {
                // The rows are checked against filterType again, so only matching filters are
                // kept, and with no match Filters is an empty list. The unboxing cast needs the
                // FilterType column to hold the enum's underlying type.
                if ((AzureFilterType)dr["FilterType"] == filterType)
                {
                    list.Add(dr["Filter"].ToString());
                }
            }

            var azureFilter = new AzureFilter
            {
                FilterType = filterType,
                Filters = list
            };

            return azureFilter;
        }

        public DataRow GetScanningTargetWithSchedule(int scheduleId, string servername)
        {
            return _targetRepository.GetAzureScanningTargetWithSchedule(scheduleId, servername);
        }

        public DataTable GetUnmappedNonGlobalAzureScanningCredentials(int targetId)
        {
            return _targetRepository.GetUnmappedNonGlobalAzureScanningCredentials(targetId);
        }

        public DataRow GetScheduleForAzureScanningTarget(int targetId)
        {
            return _targetRepository.GetScheduleForAzureScanningTarget(targetId);
        }

        #endregion
    }
}
