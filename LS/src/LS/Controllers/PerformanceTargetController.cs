/*
 * Wraps a PerformanceTargetRepository for creating, changing, removing and reading performance
 * scanning targets. Add, update, remove and toggle each call UpdateController.Update with the
 * PerformanceScanningTargets item before the repository write, so that call happens even if the
 * write then throws. Renaming and all reads go straight to the repository without it.
 */
using System;
using System.Collections.Generic;
using LS.DAL;
using LS.Enums;
using LS.Models;
using LS.Models.PerformanceCounters;

namespace LS.Controllers
{
    public class PerformanceTargetController
    {
        private readonly PerformanceTargetRepository _performanceTargetRepository;

        public PerformanceTargetController(PerformanceTargetRepository performanceTargetRepository)
        {
            // A null repository is rejected with an ArgumentException when the controller is
            // built.
            _performanceTargetRepository = performanceTargetRepository ?? throw new ArgumentException();
        }

        public PerformanceTarget AddPerformanceTarget(PerformanceTarget performanceTarget)
        {
            UpdateController.Update(UpdateItem.PerformanceScanningTargets);
            return _performanceTargetRepository.AddPerformanceTarget(performanceTarget);
        }

        public PerformanceTarget UpdatePerformanceTarget(PerformanceTarget performanceTarget)
        {
            UpdateController.Update(UpdateItem.PerformanceScanningTargets);
            return _performanceTargetRepository.UpdatePerfomanceTarget(performanceTarget);
        }

        public void RemovePerformanceTarget(int targetId)
        {
            UpdateController.Update(UpdateItem.PerformanceScanningTargets);
            _performanceTargetRepository.RemovePerformanceTarget(targetId);
        }

        public void TogglePerformanceTarget(int targetId, bool enabled)
        {
            UpdateController.Update(UpdateItem.PerformanceScanningTargets);
            _performanceTargetRepository.TogglePerformanceTarget(targetId, enabled);
        }

        /// <summary>
        /// Unlike the other changes, a name change does not call UpdateController.Update.
        /// </summary>
        public void UpdatePerformanceTargetName(int targetId, string name)
        {
            _performanceTargetRepository.UpdatePerfomanceTargetName(targetId, name);
        }

        public List<PerformanceTarget> GetPerformanceTargets()
        {
            return _performanceTargetRepository.GetPerformanceTargets();
        }

        public PerformanceTarget GetPerformanceTarget(int targetId)
        {
            return _performanceTargetRepository.GetPerformanceTarget(targetId);
        }

        /// <summary>
        /// Passes the target id through; which scans count as the last ones is decided by the
        /// repository.
        /// </summary>
        public List<PerformanceTargetScan> GetPerformanceTargetLastScans(int targetId)
        {
            return _performanceTargetRepository.GetPerformanceTargetLastScans(targetId);
        }
    }
}
