/*
 * Loads the OID label, key and data rows stored for one asset and returns them with exact
 * duplicates removed.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Extensions;
using LS.Models;

namespace LS.DAL
{
    public class OidRepository
    {
        public List<OIDKey> GetOidKeys(int assetId)
        {
            // A null from either the query or the mapping makes the method return null rather than
            // an empty list, so callers must check for null.
            DataTable dataTable = DB.ExecuteDataset("SELECT Label, [Key], Data FROM tblOIDData WHERE AssetID = @assetId", DB.NewDBParameter("@assetId", assetId));
            if (dataTable == null)
            {
                return null;
            }
            List<OIDKey> list = dataTable.DataTableToList<OIDKey>();
            if (list == null)
            {
                return null;
            }
            IEnumerable<OIDKey> enumerable = list.AsEnumerable<OIDKey>();
            if (enumerable == null)
            {
                return null;
            }
            // The anonymous key compares Key, Label and Data by value. Rows equal in all three
            // collapse to their first occurrence, and rows that differ in any one field all stay.
            return enumerable.GroupBy(x => new
                                             {
                                                 x.Key,
                                                 x.Label,
                                                 x.Data
                                             }).Select(x => x.FirstOrDefault()).ToList();
        }
    }
}
