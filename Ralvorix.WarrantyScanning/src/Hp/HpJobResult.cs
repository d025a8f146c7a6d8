using System;

namespace Ralvorix.WarrantyScanning.Hp
{
    /// <summary>
    /// Class representing an HP job result.
    /// </summary>
    public class HpJobResult
    {
        /// <summary>
        /// Set only by the copy constructor and never read by the shown members.
        /// </summary>
        private HpJobResult _hpJobResult;
        private Guid _jobId;
        /// <summary>
        /// Free text; empty or null when no status has been assigned.
        /// </summary>
        private string _status;
        /// <summary>
        /// Count of products finished so far, zero by default.
        /// </summary>
        private int _productsProcessed;
        /// <summary>
        /// Milliseconds; for example 90000 means a wait of one and a half minutes.
        /// </summary>
        private int _estimatedTime;

        /// <summary>
        /// Constructor.
        /// </summary>
        public HpJobResult(HpJobResult hpJobResult)
        {
            _hpJobResult = hpJobResult;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public HpJobResult()
        {
        }

        /// <summary>
        /// Job ID.
        /// </summary>
        public Guid jobId { get => _jobId; set => _jobId = value; }

        /// <summary>
        /// Job status.
        /// </summary>
        public string status { get => _status; set => _status = value; }

        /// <summary>
        /// Amount of processed products.
        /// </summary>
        public int productsProcessed { get => _productsProcessed; set => _productsProcessed = value; }

        /// <summary>
        /// Estimated time in milliseconds.
        /// </summary>
        public int estimatedTime { get => _estimatedTime; set => _estimatedTime = value; }
    }
}
