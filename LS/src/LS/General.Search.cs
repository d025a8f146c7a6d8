using System.Data;
using System.Web;

namespace LS
{
    public static partial class General
    {
        /// <summary>
        /// The top bar's search (goto.aspx, LS.WS.Goto): where the query q leads. The query is looked up as the pages
        /// that show one item name it: an asset
        /// by its name, an AD user by user name or display name, a ticket by its number (helpdesk agents only); category
        /// "asset", "user" or "ticket" limits the lookup to that kind. The first match is opened; with none the asset list
        /// answers. The kind of a picked item (t) and the subcategory are passed on by the form and unused here.
        /// </summary>
        public static string ProcessSearch(string category, string subcategory, string query)
        {
            query = (query ?? "").Trim();
            category = (category ?? "").ToLowerInvariant();
            if (query.Length > 0)
            {
                if (category == "" || category == "asset")
                {
                    DataTable assets = DB.ExecuteDataset("SELECT TOP 1 AssetID FROM tblAssets WHERE AssetName = @q ORDER BY AssetID", DB.NewDBParameter("@q", query));
                    if (assets.Rows.Count > 0)
                        return PathPrefix() + "asset.aspx?AssetID=" + assets.Rows[0]["AssetID"];
                }
                if (category == "" || category == "user")
                {
                    DataTable users = DB.ExecuteDataset("SELECT TOP 1 Username, Userdomain FROM tblADusers WHERE Username = @q OR Displayname = @q ORDER BY ADUserID", DB.NewDBParameter("@q", query));
                    if (users.Rows.Count > 0)
                        return PathPrefix() + "user.aspx?username=" + HttpUtility.UrlEncode(users.Rows[0]["Username"].ToString()) + "&userdomain=" + HttpUtility.UrlEncode(users.Rows[0]["Userdomain"].ToString());
                }
                int ticketId;
                if ((category == "" || category == "ticket") && int.TryParse(query.TrimStart('#'), out ticketId) && User.Current().IsAgent())
                {
                    if (DB.ExecuteDataset("SELECT ticketid FROM htblticket WHERE ticketid = @id", DB.NewDBParameter("@id", ticketId)).Rows.Count > 0)
                        return PathPrefix() + "helpdesk/Ticket.aspx?tid=" + ticketId;
                }
            }
            return PathPrefix() + "Assets.aspx";
        }
    }
}
