/*
 * Azure SQL server record that holds its databases in SqlDatabases and refers to a resource group
 * and an asset, the asset both by AssetId and by the Asset reference.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.AzureScanning
{
    [ComVisible(false)]
    public class AzureSqlServer : AzureBaseType, IHasResourceGroup
    {
        /// <summary>
        /// Starts SqlDatabases empty, so callers can add databases without a null check.
        /// </summary>
        public AzureSqlServer()
        {
            SqlDatabases = new List<SqlDatabase>();
        }

        #region Properties

        public int ResourceGroupId { get; set; }

        public int AssetId { get; set; }

        public Asset Asset { get; set; }

        public List<SqlDatabase> SqlDatabases { get; set; }

        public string State { get; set; }

        public string AdministratorLogin { get; set; }

        public string Fqdn { get; set; }

        public string Version { get; set; }

        #endregion Properties
    }
}
