/*
 * One filter entry of an Azure scanning target, keyed to it by ScanningTargetId;
 * AzureScanningTarget.Clone calls Clone on each entry of Filters and FiltersAsObject.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public partial class AzureScanningFilter : IEntity
    {
        #region Properties

        public int Id { get; set; }

        public int ScanningTargetId { get; set; }

        public string Filter { get; set; }

        public AzureFilterType Type { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Member-by-member copy; Filter is an immutable string, so the copy can be changed without
        /// touching the source.
        /// </summary>
        public AzureScanningFilter Clone()
        {
            AzureScanningFilter sf = new AzureScanningFilter()
            {
                Id = Id,
                ScanningTargetId = ScanningTargetId,
                Filter = Filter,
                Type = Type
            };

            return sf;
        }

        #endregion Methods
    }
}
