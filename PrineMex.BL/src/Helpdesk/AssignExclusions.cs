/*
 * Builds the list of user ids to leave out when assigning a ticket, from rows that each carry a
 * State code and a StateValue. Codes 1 and 2 add ids, while codes 3, 4 and 5 can replace the whole
 * result with null.
 */
using System.Collections.Generic;
using System.Data;
using PrineMex.DL.Infrastructure;
using PrineMex.Domain.Helpdesk;

namespace PrineMex.BL.Helpdesk
{
    public class AssignExclusions
    {
        public AssignExclusions()
        {
        }

        /// <summary>
        /// Reads rows in order. State 1 adds StateValue itself, and State 2 treats StateValue as a
        /// team and adds every UserId the team query returns. States 3, 4 and 5 compare StateValue
        /// with the ticket's type, state and priority, and the first match returns null, discarding
        /// any ids already gathered. Example: rows (1,7) and (2,3), with team 3 holding users 8 and
        /// 9, give [7,8,9]; a further row (5,2) for a ticket of priority 2 gives null. Duplicate
        /// ids are kept.
        /// </summary>
        public List<int?> Exclude(Ticket t)
        {
            var ret = new List<int?>();
            using (DataTable data = DB.Instance.ExecuteDataset("Helpdesk_Assignment_Exclusion_Get"))
            {
                foreach (DataRow row in data.Rows)
                {
                    if (Utilities.Utils.FixDbNullInt(row["State"]) == 1)
                    {
                        ret.Add(Utilities.Utils.FixDbNullInt(row["StateValue"]));
                    }
                    if (Utilities.Utils.FixDbNullInt(row["State"]) == 2)
                    {
                        foreach (DataRow r in DB.Instance.ExecuteDataset("use_Helpdesk_Team_Get", DB.Instance.NewDBParameter("@p1", Utilities.Utils.FixDbNullInt(row["StateValue"]))).Rows)
                        {
                            ret.Add(Utilities.Utils.FixDbNullInt(r["UserId"]));
                        }
                    }
                    if (Utilities.Utils.FixDbNullInt(row["State"]) == 3 && t.TicketTypeId == Utilities.Utils.FixDbNullInt(row["StateValue"]))
                    {
                        return null;
                    }
                    if (Utilities.Utils.FixDbNullInt(row["State"]) == 4 && t.TicketStateId == Utilities.Utils.FixDbNullInt(row["StateValue"]))
                    {
                        return null;
                    }
                    if (Utilities.Utils.FixDbNullInt(row["State"]) == 5 && t.Priority == Utilities.Utils.FixDbNullInt(row["StateValue"]))
                    {
                        return null;
                    }
                }
            }
            return ret;
        }
    }
}
