/*
 * One VMware snapshot, linked to its guest by GuestId, with its internal key, name and creation
 * time.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public class Snapshot : IEntity
    {
        public int Id { get; set; }
        public int GuestId { get; set; }
        public string InternalKey { get; set; }
        public string Name { get; set; }
        public DateTime CreateTime { get; set; }
    }
}
