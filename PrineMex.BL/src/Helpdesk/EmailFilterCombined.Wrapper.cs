using System.Collections.Generic;
using PrineMex.Domain.Helpdesk.Enums;
using PrineMex.IBL.Helpdesk;
using PrineMex.Utilities;

namespace PrineMex.BL.Helpdesk
{
    public partial class EmailFilterCombined
    {
        /// <summary>
        /// Whether a mail's sender may become a client: every sender for All, a sender one of the
        /// domain filters matches for DomainFilter, nobody otherwise.
        /// </summary>
        public TriState IsMatch(IMessageInfoWrapper info, AddNewClientType addNewClientType, IEnumerable<IMailFilter> domainFilters)
        {
            if (info == null)
            {
                return TriState.Null;
            }
            switch (addNewClientType)
            {
                case AddNewClientType.All:
                    return TriState.True;
                case AddNewClientType.DomainFilter:
                    TriState match = TriState.False;
                    foreach (IMailFilter filter in domainFilters ?? new List<IMailFilter>())
                    {
                        match |= filter.IsMatch(info);
                    }
                    return match;
                default:
                    return TriState.False;
            }
        }
    }
}
