/*
 * A recent user of a Chrome OS device, held in ChromeOs.RecentUsers, with an email, a type string,
 * ChromeOsId and a non-nullable LastChanged.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.ChromeOs
{
    [ComVisible(false)]
    public partial class ChromeOsRecentUser : IEntity
    {
        #region Properties

        public int Id { get; set; }

        public int ChromeOsId { get; set; }

        public string Email { get; set; }

        public string Type { get; set; }
        
        public DateTime LastChanged { get; set; }

        #endregion Properties
    }
}
