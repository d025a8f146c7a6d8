/*
 * One active-time entry of a Chrome OS device, held in ChromeOs.ActiveTimeRanges and carrying
 * ChromeOsId; both the time and the date may be null.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.ChromeOs
{
    [ComVisible(false)]
    public class ChromeOsActiveTimeRange : IEntity
    {
        #region Properties

        public int Id { get; set; }
        public int ChromeOsId { get; set; }

        public int? ActiveTime { get; set; }

        public DateTime? Date { get; set; }
        
        public DateTime LastChanged { get; set; }

        #endregion Properties
    }
}
