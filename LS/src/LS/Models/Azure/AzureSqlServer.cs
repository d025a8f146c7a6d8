/*
 * Azure record for a SQL server that belongs to a resource group through IHasResourceGroup and
 * holds its AzureSqlDatabase children.
 */
using System.Collections.Generic;

namespace LS.Models.Azure
{
    public class AzureSqlServer : AzureBaseType, IHasResourceGroup
    {
        public AzureSqlServer()
        {
            // SqlDatabases starts as an empty list, so databases can be added without a null
            // check.
            SqlDatabases = new List<AzureSqlDatabase>();
        }

        public int ResourceGroupId { get; set; }

        public int AssetId { get; set; }

        public List<AzureSqlDatabase> SqlDatabases { get; set; }

        public string State { get; set; }

        public string AdministratorLogin { get; set; }

        public string Fqdn { get; set; }

        public string Version { get; set; }
    }
}
