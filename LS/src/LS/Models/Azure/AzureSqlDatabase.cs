/*
 * Azure record for a database that inherits id, name, region and tags from AzureBaseType and is
 * linked to its server by SqlServerId.
 */
using System;

namespace LS.Models.Azure
{
    public class AzureSqlDatabase : AzureBaseType
    {
        public AzureSqlDatabase() { }

        public int SqlServerId { get; set; }

        public string Status { get; set; }

        public string Collation { get; set; }

        public string ElasticPoolName { get; set; }

        public string Edition { get; set; }

        public DateTime? CreationDate { get; set; }

        /// <summary>
        /// Sizes are long byte counts; the three dates are nullable, so an absent date stays null
        /// instead of becoming DateTime.MinValue.
        /// </summary>
        public long MaxSizeBytes { get; set; }

        public long DatabaseSizeBytes { get; set; }

        public bool IsDataWarehouse { get; set; }

        public DateTime? LastRestoreDate { get; set; }

        public DateTime? EarliestRestoreDate { get; set; }
    }
}
