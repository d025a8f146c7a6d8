using System.Collections.Generic;

namespace Ralvorix.WarrantyScanning.Hp
{
    /// <summary>
    /// Holds the outcome of one batched HP lookup. Warranties, request count and error message are
    /// filled together, so a non-empty ErrorMessage can sit alongside partial results; every
    /// property starts non-null, so callers need no null checks.
    /// </summary>
    public class HpWarrantyResult
    {
        /// <summary>
        /// A Dictionary that maps warranty key to list of warranties, when we made the call with multiple serials,
        /// the resulting warranties can be mapped to the corresponding serial with this dictionary.
        /// </summary>
        public Dictionary<int, List<Warranty>> Warranties { get; set; } = new();
                                                              /// <summary>
                                                              /// This is the amount of HP API requests that were done to retrieve all the results.
                                                              /// </summary>
        public int RequestsDone { get; set; } = 0;
                                                              /// <summary>
                                                              /// An error message to point to for consuming parties.
                                                              /// </summary>
        public string ErrorMessage { get; set; } = string.Empty;
    }
}
