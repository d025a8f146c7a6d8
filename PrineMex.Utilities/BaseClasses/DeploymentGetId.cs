/*
 * Carries two DataTables of IDs and a flag for whether an AssetId column is present.
 */
using System.Data;

namespace PrineMex.Utilities.BaseClasses
{
    public class DeploymentGetId
    {
        public DataTable Ids;
        public DataTable OtherIds;
        public bool HasAssetIdColumn;
    }
}
