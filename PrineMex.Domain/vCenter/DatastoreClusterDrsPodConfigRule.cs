/*
 * Stores one DRS pod configuration rule of a datastore cluster with its name, enabled flag and
 * numeric Type.
 */
using System.Runtime.InteropServices;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public class DatastoreClusterDrsPodConfigRule : IEntity
    {
        public int Id { get; set; }

        public int DatastoreClusterId { get; set; }

        public string Name { get; set; }

        public bool? Enabled { get; set; }

        public int? Type { get; set; }
    }
}
