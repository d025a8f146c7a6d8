using System.Collections.Generic;
using System.Dynamic;

namespace LS.CF
{
    /// <summary>
    /// The removal prechecks' warnings (TicketContentActions.cs/.2.cs): one per kind of object that still uses the item,
    /// shaped as TeamRemovalPrecheck builds its ticket types warning (Image, Title, Data: id → name, Link to the page
    /// that lists them). Each has the team check's icon, the helpdesk configuration page's name as its title, and a
    /// link to that page's table.
    /// </summary>
    public static partial class TicketContentActions
    {
        private static object MakeDispatchingWarning(Dictionary<int, string> rules)
        {
            return MakeWarning("Dispatching rules", rules, "configuration/TicketContent/Default.aspx#tbldispatching");
        }

        private static object MakeEmailTemplatesWarning(Dictionary<int, string> templates)
        {
            return MakeWarning("E-mail templates", templates, "configuration/HelpdeskEmail/Default.aspx#tbltemplates");
        }

        private static object MakeAutoCloseWarning(Dictionary<int, string> rules)
        {
            return MakeWarning("Automatic closing rules", rules, "configuration/TicketContent/Default.aspx#tblautoclose");
        }

        private static object MakeSLAWarning(Dictionary<int, string> slas)
        {
            return MakeWarning("Service level agreements", slas, "configuration/TicketContent/Default.aspx#tblsla");
        }

        private static object MakeWarning(string title, Dictionary<int, string> data, string link)
        {
            dynamic message = new ExpandoObject();
            message.Image = "Performanceinfo.png";
            message.Title = title;
            message.Data = data;
            message.Link = link;
            return message;
        }
    }
}
