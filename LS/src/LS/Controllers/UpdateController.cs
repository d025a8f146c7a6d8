/*
 * Sets one tsysUpdate column per UpdateItem to the current database time on the row with Config=1.
 * Each column name is the item's description, joined with ", ".
 */
using System.Web;
using LS.Extensions;

namespace LS.Controllers
{
    public class UpdateController
    {
        public static void Update(params LS.Enums.UpdateItem[] parameters)
        {
            string updateQueryPart = "";
            foreach (LS.Enums.UpdateItem updateitem in parameters)
            {
                if (updateQueryPart != "")
                {
                    updateQueryPart += ", ";
                }
                updateQueryPart += updateitem.GetDescription() + @" = GETDATE() ";
            }

            // When no items are passed, no statement is run.
            if (!string.IsNullOrEmpty(updateQueryPart))
            {
                DB.ExecuteNonQuery("UPDATE tsysUpdate SET " + updateQueryPart + " WHERE Config=1");
            }
        }
    }
}
