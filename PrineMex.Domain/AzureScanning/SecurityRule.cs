/*
 * Two Azure records: a security rule, whose list NetworkSecurityGroup.SecurityRules holds, and an
 * SQL database, whose list AzureSqlServer.SqlDatabases holds.
 */
using System;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class SecurityRule : AzureBaseType
    {
        #region Properties

        public int NetworkSecurityGroupId { get; set; }

        public string RuleType { get; set; }

        public string Access { get; set; }

        public string Description { get; set; }

        public string Direction { get; set; }

        public string Protocol { get; set; }

        public int Priority { get; set; }

        /// <summary>
        /// Port ranges and address prefixes are kept as unparsed strings.
        /// </summary>
        public string DestinationPortRange { get; set; }

        public string SourcePortRange { get; set; }

        public string DestinationAddressPrefix { get; set; }

        public string SourceAddressPrefix { get; set; }

        #endregion Properties
    }

    [ComVisible(false)]
    public class SqlDatabase : AzureBaseType
    {
        #region Properties

        public int SqlServerId { get; set; }

        public string Status { get; set; }

        public string Collation { get; set; }

        public string ElasticPoolName { get; set; }

        public string Edition { get; set; }

        /// <summary>
        /// CreationDate and the two restore dates are nullable, while MaxSizeBytes and
        /// DatabaseSizeBytes are non-nullable longs that read 0 when never set.
        /// </summary>
        public DateTime? CreationDate { get; set; }

        public long MaxSizeBytes { get; set; }

        public long DatabaseSizeBytes { get; set; }

        public bool IsDataWarehouse { get; set; }

        public DateTime? LastRestoreDate { get; set; }

        public DateTime? EarliestRestoreDate { get; set; }

        #endregion Properties
    }
}
