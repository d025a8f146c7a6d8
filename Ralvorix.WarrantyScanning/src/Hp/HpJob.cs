using System;

namespace Ralvorix.WarrantyScanning.Hp
{
    /// <summary>
    /// Class representing an HP job.
    /// </summary>
    public class HpJob
    {
        /// <summary>
        /// Defaults to Guid.Empty until a value is assigned.
        /// </summary>
        private Guid _jobId;
        /// <summary>
        /// Milliseconds, so int caps the estimate at about 24.8 days.
        /// </summary>
        private int _estimatedTime;

        /// <summary>
        /// Job ID.
        /// </summary>
        public Guid jobId { get => _jobId; set => _jobId = value; }

        /// <summary>
        /// Estimated time in milliseconds.
        /// </summary>
        public int estimatedTime { get => _estimatedTime; set => _estimatedTime = value; }
    }
}
