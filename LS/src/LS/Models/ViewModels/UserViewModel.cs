using System.Web;

namespace LS.Models.ViewModels
{
    /// <summary>What the user page (user.aspx) shows: the user, the sources that hold data of it (on-premises AD, a
    /// local helpdesk user, Azure AD, Office 365, Exchange) and the query its tab pages are run with; filled by
    /// LS.WS.Useraspx.Load.</summary>
    public class UserViewModel
    {
        public string Username;
        public string Userdomain;
        public string Displayname;
        public string Ou;
        public string Upn;
        /// <summary>The user is in tblADusers.</summary>
        public bool HasOnPremisesAdData;
        /// <summary>A helpdesk user (htblusers) that no directory holds.</summary>
        public bool IsLocalUser;
        public bool IsEnabled;
        public bool HasAzureAdData;
        public bool HasOffice365Data;
        public bool HasExchangeData;
        public int HdUserId;
        /// <summary>The page's edit mode (edit=1), for users who may edit asset data.</summary>
        public bool Editing;

        /// <summary>The query the user page runs its tab pages with: "?username=..&amp;userdomain=..&amp;upn=.." and, in edit
        /// mode, "&amp;edit=1".</summary>
        public string TabUrlParameters =>
            "?username=" + HttpUtility.UrlEncode(Username) + "&userdomain=" + HttpUtility.UrlEncode(Userdomain) + "&upn=" + HttpUtility.UrlEncode(Upn) + (Editing ? "&edit=1" : "");

        /// <summary>How many of the main tabs' sources hold data; the main tab strip shows from two on.</summary>
        public int NumberOfSourcesWithData =>
            (HasOnPremisesAdData || IsLocalUser ? 1 : 0) + (HasAzureAdData ? 1 : 0) + (HdUserId > 0 || Editing ? 1 : 0) + (HasOffice365Data ? 1 : 0) + (HasExchangeData ? 1 : 0);

        public string GetUserDisplayName()
        {
            if (!string.IsNullOrEmpty(Displayname))
                return Displayname;
            return string.IsNullOrEmpty(Userdomain) ? Username : Userdomain + "\\" + Username;
        }
    }
}
