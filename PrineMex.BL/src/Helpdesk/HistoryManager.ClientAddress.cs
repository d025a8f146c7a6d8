using System;
using System.Collections.Generic;
using PrineMex.Domain.Helpdesk;
using PrineMex.Domain.Helpdesk.Enums;

namespace PrineMex.BL.Helpdesk;

public static partial class HistoryManager
{
    /// <summary>
    /// The ticket's snapshot for a history entry, with the note it records, the note's time and
    /// (for a client's reply) the client address flag, each only when given.
    /// </summary>
    public static Dictionary<HistoryItem, object> AddHistoryItemsToDictionary(Ticket t, int? noteId = null, DateTime? noteTime = null, int? clientAddress = null)
    {
        var items = AddHistoryItemsToDictionary(t, null, noteId, noteTime, null);
        if (clientAddress != null)
        {
            items.Add(HistoryItem.ClientAddress, clientAddress);
        }

        return items;
    }
}
