/*
 * TPM details of a Chrome OS device, held in ChromeOs.ChromeOsTpms and carrying ChromeOsId; every
 * detail is a string, and LastChanged is non-nullable.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.ChromeOs
{
    [ComVisible(false)]
    public class ChromeOsTpm : IEntity
    {
        #region Properties

        public int Id { get; set; }

        public int ChromeOsId { get; set; }

        public string Family { get; set; }

        public string FirmwareVersion { get; set; }

        public string ManufacturerCode { get; set; }

        public string SpecLevel { get; set; }

        public string ModelNumber { get; set; }

        public string VendorSpecific { get; set; }
        
        public DateTime LastChanged { get; set; }

        #endregion Properties
    }
}
