/*
 * Writes one ticket history record into htblhistory, then stamps the ticket as updated and points
 * it at the new record. InsertHistory fills gaps in the caller's items from the ticket's current
 * row and flags some history types with LuceneAdded. It then builds the INSERT column and
 * parameter lists directly from the item keys.
 */
using System;
using System.Collections.Generic;
using System.Data;
using LS.Enums;

namespace LS.Controllers
{
    public static class HistoryController
    {
        /// <summary>
        /// History types in this list get LuceneAdded = 1 unless the caller already supplied that
        /// item.
        /// </summary>
        private static readonly List<HistoryType> luceneIgnored = new List<HistoryType>()
        {
            HistoryType.DeadlineChanged,
            HistoryType.AssetAdded,
            HistoryType.TaskAdded,
            HistoryType.Flagged,
            HistoryType.AssetRemoved,
            HistoryType.TaskRemoved,
            HistoryType.EditedTask,
            HistoryType.TicketSLAchanged,
            HistoryType.TicketSLAtimeincreased,
            HistoryType.CustomSLAadded,
            HistoryType.SLARemoved,
            HistoryType.CreatedDuplicate,
            HistoryType.SetPersonal,
            HistoryType.UnsetPersonal,
            HistoryType.TaskRemovedFromTicket,
            HistoryType.TimeWorkedEdited,
            HistoryType.TimeWorkedRemoved,
            HistoryType.AttachmentRemoved
        };

        /// <summary>
        /// The caller's items dictionary is modified and keeps the added entries afterwards.
        /// TypeID, TicketID and UserID are added with Add, so a caller who already supplied any of
        /// them gets an ArgumentException.
        /// </summary>
        public static int InsertHistory(HistoryType historyType, int ticketID, Dictionary<HistoryItem, object> items, int userID = 0)
        {
            #region Add missing items if the item doesn't already exist
            // The inner join to htblticketteam means a ticket with no team row returns no rows and
            // nothing gets filled in. If there are several team rows, the first one is used.
            DataTable dataTable = DB.ExecuteDataset("SELECT htblticket.ticketid, htblticket.ticketstateid, htblticket.tickettypeid, htblticket.priority, htblticketteam.teamid, htblticket.agentid, htblticket.fromuserid " +
                "FROM htblticket " +
                "JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid WHERE htblticket.ticketid = @ticketid", DB.NewDBParameter("@ticketid", ticketID));

            if (dataTable.Rows.Count > 0)
            {
                // Values the caller supplied win; only absent items are taken from the ticket row.
                if (!items.ContainsKey(HistoryItem.TicketStateID)) { items.Add(HistoryItem.TicketStateID, dataTable.Rows[0]["ticketstateid"]); }
                if (!items.ContainsKey(HistoryItem.TicketTypeID)) { items.Add(HistoryItem.TicketTypeID, dataTable.Rows[0]["tickettypeid"]); }
                if (!items.ContainsKey(HistoryItem.Priority)) { items.Add(HistoryItem.Priority, dataTable.Rows[0]["priority"]); }
                if (!items.ContainsKey(HistoryItem.TeamID)) { items.Add(HistoryItem.TeamID, dataTable.Rows[0]["teamid"]); }
                if (!items.ContainsKey(HistoryItem.AgentID)) { items.Add(HistoryItem.AgentID, dataTable.Rows[0]["agentid"]); }
                if (!items.ContainsKey(HistoryItem.UserID2)) { items.Add(HistoryItem.UserID2, dataTable.Rows[0]["fromuserid"]); }
            }

            if (!items.ContainsKey(HistoryItem.LuceneAdded) && luceneIgnored.Contains(historyType)) { items.Add(HistoryItem.LuceneAdded, 1); }
            #endregion

            #region Set user id if passed to method, otherwise, current user
            // A userID of 0 means the current user.
            if (userID == 0) { userID = User.Current().UserID; }
            #endregion

            #region statement words
            System.Text.StringBuilder itemsString = new System.Text.StringBuilder();
            System.Text.StringBuilder parametersString = new System.Text.StringBuilder();

            List<System.Data.IDbDataParameter> parameterList = new List<System.Data.IDbDataParameter>();

            items.Add(HistoryItem.TypeID, historyType);
            if(ticketID != 0) { items.Add(HistoryItem.TicketID, ticketID); }
            items.Add(HistoryItem.UserID, userID);

            foreach (KeyValuePair<HistoryItem, object> item in items)
            {
                // The enum member name serves as both the column name and the parameter name, so
                // HistoryItem names must match htblhistory columns.
                string pName = "@" + item.Key;

                itemsString.Append(item.Key + ", ");
                parametersString.Append(pName + ", ");
                // A null value is sent as DBNull so the column is stored as NULL.
                parameterList.Add(DB.NewDBParameter("@" + item.Key, (item.Value ?? DBNull.Value)));
            }

            // Strips the trailing separator: for items Priority and TypeID, "Priority, TypeID, "
            // becomes "Priority, TypeID" and the parameters become "@Priority, @TypeID". Both
            // lists come from the same loop, so columns and parameters stay aligned.
            string items2 = itemsString.ToString().TrimEnd(new char[] { ' ', ',' });
            string params2 = parametersString.ToString().TrimEnd(new char[] { ' ', ',' });
            #endregion

            #region execute statement
            int newHID;

            // newHID receives the id of the inserted history row and becomes the method's result.
            DB.ExecuteInsert("INSERT htblhistory (" + items2 + ") VALUES (" + params2 + ")", out newHID, parameterList.ToArray());

            // Runs with whatever ticketID was passed, including 0.
            DB.ExecuteNonQuery("UPDATE htblticket SET updated = GETDATE(), histid = @p1 WHERE ticketid = @tid", DB.NewDBParameter("@tid", ticketID), DB.NewDBParameter("@p1", newHID));
            #endregion

            return newHID;
        }
    }
}
