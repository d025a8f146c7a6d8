using System;
using System.Collections.Generic;

namespace LS.Models.vCenter
{
    /// <summary>A snapshot of a VMware guest. Same shape as the service's vCenter entities, plus the columns the console's queries add.</summary>
    public class Snapshot
    {
        public int Id { get; set; }
        public int GuestId { get; set; }
        public string InternalKey { get; set; }
        public string Name { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
