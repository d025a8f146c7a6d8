using System.Collections.Generic;

namespace Ralvorix.WarrantyScanning
{
    /// <summary>
    /// Result of a warranty sync.
    /// </summary>
    public sealed class WarrantyApiResult
    {
        private int _requestsDone;
        private bool _incomplete;
        private Dictionary<int, List<Warranty>> _warrantyResultDictionary = new();
        private string _errorMessage = string.Empty;

        /// <summary>
        /// Read-only reference so callers add to the same set; it gathers asset ids sent to HP even
        /// when the sync later fails.
        /// </summary>
        private readonly HashSet<int> _sentAssetIds = new();

        # region Properties

        # region API
        /// <summary>
        /// A dictionary containing assetids with their warranty data.
        /// </summary>
        public Dictionary<int, List<Warranty>> Warranties
        {
            get => _warrantyResultDictionary;
            set => _warrantyResultDictionary = value;
        }
        /// <summary>
        /// Number of requests sent.
        /// </summary>
        public int RequestsDone
        {
            // Counts calls made to HP: the token fetch, job submission, each status poll and the
            // download.
            get => _requestsDone;
            set => _requestsDone = value;
        }

        /// <summary>
        /// Error message in case of error.
        /// </summary>
        public string ErrorMessage
        {
            get => _errorMessage;
            set => _errorMessage = value;
        }

        /// <summary>
        /// True when a job was started at the manufacturer but its result couldn't be confirmed yet and may
        /// turn up later. False for outright failures and for complete results.
        /// </summary>
        public bool Incomplete
        {
            get => _incomplete;
            set => _incomplete = value;
        }

        public HashSet<int> SentAssetIds => _sentAssetIds;

        # endregion

        # endregion
    }
}
