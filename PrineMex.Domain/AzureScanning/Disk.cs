/*
 * Azure managed disk record whose zone list is kept in two forms, a list and a comma-joined
 * string, and each setter rewrites the other form so both stay in step.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class Disk : AzureBaseType, IHasResourceGroup
    {
        #region Properties

        public int ResourceGroupId { get; set; }

        public string CreationMethod { get; set; }

        public int? DiskSizeGb { get; set; }

        public string StorageAccountType { get; set; }

        public string OsType { get; set; }

        public string CreationSourceType { get; set; }
        
        public DateTime? TimeCreated { get; set; }

        /// <summary>
        /// Only the setter syncs ZonesInternal; adding to the returned list in place leaves the
        /// string unchanged until the list is assigned again.
        /// </summary>
        public IList<string> Zones
        {
            get { return _zones; }
            set
            {
                _zones = value;
                _zonesInternal = MappingHelpers.GetStringFromList(_zones, ",");
            }
        }
        /// <summary>
        /// Both backing fields start null, since Disk has no constructor that sets them.
        /// </summary>
        private IList<string> _zones;

        public string ZonesInternal
        {
            get { return _zonesInternal; }
            set
            {
                _zonesInternal = value;
                _zones = MappingHelpers.GetListFromString(_zonesInternal, ",");
            }
        }
        private string _zonesInternal;

        #endregion Properties
    }
}
