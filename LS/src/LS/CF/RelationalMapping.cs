/*
 * Loads every asset relation type, sorted by name, into the caller's ref table.
 */
using System.Data;

namespace LS.CF
{
    public static class RelationalMapping
    {

        public static void Load(ref DataTable relationTypes)
        {
            relationTypes = DB.ExecuteDataset("SELECT * FROM tsysAssetRelationTypes ORDER BY Name");
        }

    }
}
