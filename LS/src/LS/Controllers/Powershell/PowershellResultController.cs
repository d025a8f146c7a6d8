/*
 * Gathers the stored script output for one asset, grouped under the script definitions that
 * produced it. A first query finds the definitions reached from the asset's result rows through
 * their column definitions, joined to the category for its name and icon. Then each definition
 * gets a second query for its result rows, joined to the column name and type and ordered by
 * result id, row index and column name. When the asset has no results the list is empty and no
 * second query runs.
 */
using System.Collections.Generic;
using LS.Models.Powershell;

namespace LS.Controllers.Powershell
{
    /// <summary>
    /// Holds no state; the one static method goes to the database on every call.
    /// </summary>
    public class PowershellResultController
    {
        /// <summary>
        /// Loads every script definition that has at least one stored result for the asset, ordered
        /// by category name then definition name, and fills each with its result rows.
        /// </summary>
        public static List<PowershellDefinition> GetResultsByAssetId(int assetId)
        {
            // The nested IN subqueries return each definition once, however many result rows point
            // at it. The inner join drops definitions whose category id has no category row.
            List<PowershellDefinition> list =
                Utils.DataTableToList<PowershellDefinition>(DB.ExecuteDataset(@"SELECT tblPowershellDefinition.PowershellDefinitionId, tblPowershellDefinition.AssetTypeId, 
                                                        tblPowershellDefinition.CategoryId, tblPowershellDefinition.Name, tblPowershellDefinition.Content, 
                                                        tblPowershellDefinition.SystemDefault, tblPowershellDefinition.Enabled, tblPowershellDefinition.Icon, 
                                                        tblPowershellCategory.Name AS CategoryName, tblPowershellCategory.Icon AS CategoryIcon
                                                        FROM tblPowershellDefinition
                                                        INNER JOIN tblPowershellCategory ON tblPowershellCategory.CategoryId = tblPowershellDefinition.CategoryId
                                                        WHERE PowershellDefinitionId IN 
                                                        (SELECT PowershellDefinitionId FROM tblPowershellColumnDefinition WHERE PowershellColumnDefinitionId IN
                                                        (SELECT PowershellColumnDefinitionId FROM tblPowershellResult WHERE AssetId = @assetId))
                                                        ORDER BY tblPowershellCategory.Name, tblPowershellDefinition.Name",
                        DB.NewDBParameter("@assetId", assetId)));

            // Each definition is changed in place: its PowershellResults property is replaced, not
            // appended to.
            foreach (var pd in list)
            {
                // One extra query per definition. The query filters on the definition only, so
                // the rows of other assets are dropped here and each list holds only this asset's.
                pd.PowershellResults = Utils.DataTableToList<LS.Models.Powershell.PowershellResult>(DB.ExecuteDataset(
                                                        @"SELECT tblPowershellResult.PowershellResultId, tblPowershellResult.PowershellColumnDefinitionId, tblPowershellResult.AssetId,
                                            tblPowershellResult.RowIndex, tblPowershellResult.Value, tblPowershellColumnDefinition.PowershellDefinitionId, tblPowershellColumnDefinition.Name,
                                            tblPowershellColumnDefinition.Type FROM tblPowershellResult 
                                            INNER JOIN tblPowershellColumnDefinition ON tblPowershellColumnDefinition.PowershellColumnDefinitionId = tblPowershellResult.PowershellColumnDefinitionId
                                            WHERE tblPowershellColumnDefinition.PowershellDefinitionId = @powershellDefinitionId 
                                            ORDER BY tblPowershellResult.PowershellResultId, tblPowershellResult.RowIndex, tblPowershellColumnDefinition.Name",
                        DB.NewDBParameter("@powershellDefinitionId", pd.PowershellDefinitionId))).FindAll(r => r.AssetId == assetId);
            }
            // Definitions keep the category-then-name order of the first query.
            return list;
        }
    }
}
