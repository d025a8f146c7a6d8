/*
 * One filter entry of a Chrome OS scanning target, keyed by ScanningTargetId, with the filter text
 * and a ChromeOsFilterType.
 */
using PrineMex.Domain.Enums;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.ChromeOs
{
    [ComVisible(false)]
    public class ChromeOsScanningFilter
    {
        #region Properties

        public int Id { get; set; }

        public int ScanningTargetId { get; set; }

        public string Filter { get; set; }

        public ChromeOsFilterType Type { get; set; }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Member-by-member copy; Filter is an immutable string, so the copy can be changed without
        /// touching the source.
        /// </summary>
        public ChromeOsScanningFilter Clone()
        {
            ChromeOsScanningFilter sf = new ChromeOsScanningFilter()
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
