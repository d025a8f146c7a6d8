/*
 * One storage volume of a Chrome OS device, held in ChromeOs.Volumes; free and total storage are
 * nullable longs, so a missing size stays null rather than 0.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.ChromeOs
{
    [ComVisible(false)]
    public class ChromeOsVolume : IEntity
    {
        #region Properties

        public int Id { get; set; }
        public int ChromeOsId { get; set; }

        public string VolumeId { get; set; }
        public long? StorageFree { get; set; }
        public long? StorageTotal { get; set; }
        public DateTime LastChanged { get; set; }

        #endregion Properties
    }
}
