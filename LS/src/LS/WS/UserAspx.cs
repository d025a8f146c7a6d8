/*
 * Gathers the data behind the user detail page. The ref-parameter Load resolves the requested user
 * by domain and name, or by email, tidies the user's picture files and sets the page title. It
 * also fills the caller's tables with the AD row, logon computers, actions, relations, group
 * memberships, manager, direct reports, helpdesk record and visible tickets. The model-returning
 * Load calls it first, then maps the first user row and helpdesk row onto a UserViewModel and adds
 * an Azure AD presence check by UPN. When neither a username nor an email is given, nothing is
 * queried and the model carries only the Editing flag.
 */
using System;
using System.IO;
using System.Web;
using System.Web.UI.HtmlControls;
using System.Data;

using LS;

namespace LS.WS
{
    public static class Useraspx
    {
        /// <summary>
        /// The user page's view model: the user the request names (username and userdomain, or email) as the table
        /// form below finds it, and which sources hold data of it. The page's title is set as there.
        /// </summary>
        public static Models.ViewModels.UserViewModel Load(object sender, EventArgs e, HtmlHead header)
        {
            HttpContext context = HttpContext.Current;
            var model = new Models.ViewModels.UserViewModel();
            DataTable dsAdvanced = null, dsBasic = null, dsuser = null, logoncomputers = null, dsAssetUserRelations = null, dsADgroups = null,
                manager = null, underlings = null, hduserdata = null, tickets = null;
            string actionpath = null;
            bool existsInDatabase = false, customimg = false, hasOffice365Data = false, hasExchangeData = false;
            Load(sender, e, ref dsAdvanced, ref dsBasic, ref actionpath, ref dsuser, ref logoncomputers, header, ref dsAssetUserRelations, ref existsInDatabase,
                ref dsADgroups, ref manager, ref underlings, ref hduserdata, ref tickets, ref customimg, ref hasOffice365Data, ref hasExchangeData);
            // Set before the early return, so the flag holds even when no user was requested.
            model.Editing = context.Request["edit"] == "1" && User.Current().IsInRole(Enums.Permission.EditData);
            // dsuser stays null only when the request named neither a username nor an email.
            if (dsuser == null)
                return model;

            // Row 0 always exists here: it is either a matched AD row or the placeholder the inner
            // Load adds.
            DataRow user = dsuser.Rows[0];
            model.Username = user["username"].ToString();
            model.Userdomain = user["userdomain"].ToString();
            model.Displayname = Utils.FixDbNull<string>(user["Displayname"]);
            model.Ou = Utils.FixDbNull<string>(user["OU"]);
            model.Upn = Utils.FixDbNull<string>(user["UPN"]);
            model.HasOnPremisesAdData = existsInDatabase;
            // Only an AD row with IsEnabled false marks the user disabled. Placeholder users and
            // NULL values count as enabled.
            model.IsEnabled = !existsInDatabase || user["IsEnabled"] == DBNull.Value || (bool)user["IsEnabled"];
            model.HasOffice365Data = hasOffice365Data;
            model.HasExchangeData = hasExchangeData;
            // hduserdata is filled whenever dsuser is, so it is not null here. Its first row fills
            // in a missing display name or UPN, and a helpdesk user with no AD row is flagged as
            // local.
            if (hduserdata.Rows.Count > 0)
            {
                model.HdUserId = (int)hduserdata.Rows[0]["userid"];
                model.IsLocalUser = !existsInDatabase;
                if (string.IsNullOrEmpty(model.Displayname))
                    model.Displayname = Utils.FixDbNull<string>(hduserdata.Rows[0]["Displayname"]);
                if (string.IsNullOrEmpty(model.Upn))
                    model.Upn = Utils.FixDbNull<string>(hduserdata.Rows[0]["upn"]);
            }
            // The Azure AD lookup runs only when a UPN came from AD or helpdesk data.
            if (!string.IsNullOrEmpty(model.Upn))
                model.HasAzureAdData = new Controllers.AzureAdController(new DAL.AzureAdRepository()).GetAzureAdUserByUpn(model.Upn) != null;
            return model;
        }

        /// <summary>
        /// The root gets one trailing separator after normalisation, so a sibling folder such as
        /// "userpictures2" does not pass as inside "userpictures".
        /// </summary>
        private static bool IsInsideFolder(string path, string folder)
        {
            string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        
        public static void Load(object sender, EventArgs e,
            ref DataTable dsAdvanced, ref DataTable dsBasic, ref string actionpath, ref DataTable dsuser, 
            ref DataTable logoncomputers, HtmlHead header, ref DataTable dsAssetUserRelations, ref bool existsInDatabase,
            ref DataTable dsADgroups, ref DataTable manager, ref DataTable underlings, ref DataTable hduserdata, ref DataTable tickets,
            ref bool customimg, ref bool hasOffice365Data, ref bool hasExchangeData)
        {
            HttpContext ASPcontext = System.Web.HttpContext.Current;
            
            // With no domain given, the machine's NetBIOS domain is used when the machine is
            // joined to a domain, and the machine name otherwise.
            string _userdomain = (string.IsNullOrEmpty(ASPcontext.Request["userdomain"])) ? (NetUtil.IsInDomain() ? NetUtil.GetMachineNetBiosDomain() : Environment.MachineName) : ASPcontext.Request["userdomain"];
            string _username = ASPcontext.Request["username"] ?? string.Empty;
            // Lower-cased to match the LOWER(email) comparisons in the queries below.
            string _email = (ASPcontext.Request["email"] ?? string.Empty).ToLowerInvariant();

            // Returning here leaves every ref argument exactly as the caller passed it.
            if (string.IsNullOrEmpty(_username) && string.IsNullOrEmpty(_email))
                return;

            bool hasemail = !string.IsNullOrEmpty(_email);

            // userpics
            string userpicpath = ASPcontext.Server.MapPath("~/" + General.PathCombine("userpictures", _userdomain, _username));

            string userpicturesRoot = ASPcontext.Server.MapPath("~/userpictures");
            // Both the final and temp paths must resolve inside ~/userpictures. Otherwise no
            // custom picture is shown and no file is touched.
            bool picInsideFolder = IsInsideFolder(userpicpath + ".jpg", userpicturesRoot) && IsInsideFolder(userpicpath + "(temp).jpg", userpicturesRoot);

            if (picInsideFolder && System.IO.File.Exists(userpicpath + ".jpg"))
            {
                customimg = true;
            }
            else
            {
                customimg = false;
            }

            // A temp upload still present when the page loads is removed, so saveuser cannot later
            // promote an upload left from an abandoned edit.
            if (picInsideFolder && System.IO.File.Exists(userpicpath + "(temp).jpg"))
            {
                System.IO.File.Delete(userpicpath + "(temp).jpg");
            }

            //Search user
            dsuser = DB.ExecuteDataset(@"SELECT tblADusers.*, tblADObjects.LastScanned, Lastchanged
               FROM tblADusers 
               LEFT OUTER JOIN tblADObjects ON tblADusers.ADObjectID = tblADObjects.ADObjectID
               WHERE (tblADusers.Username = @username AND tblADusers.Userdomain = @userdomain) OR (@hasemailparam=1 AND LOWER(tblADusers.email)=@email)", true,
                   DB.NewDBParameter("@username", _username), DB.NewDBParameter("@userdomain", _userdomain), DB.NewDBParameter("@hasemailparam", hasemail), DB.NewDBParameter("@email", _email));

            // After a match by email, every later query uses the first matched row's name and
            // domain instead of the requested ones.
            if (hasemail && dsuser.Rows.Count > 0)
            {
                _userdomain = dsuser.Rows[0]["userdomain"].ToString();
                _username = dsuser.Rows[0]["username"].ToString();
            }

            logoncomputers = DB.ExecuteObject("Web50searchuserlogon", true,
                DB.NewDBParameter("@username", _username), DB.NewDBParameter("@userdomain", _userdomain));

            dsBasic = DB.ExecuteObject("Web50userActionsB", true);

            dsAdvanced = DB.ExecuteObject("Web50userActionsA", true);

            DataTable actionpathTable = DB.ExecuteDataset("SELECT      TOP 1 Actionpath  FROM          TsysConfig", true);
            // TsysConfig must hold at least one row, or Rows[0] throws.
            actionpath = actionpathTable.Rows[0]["actionpath"].ToString();

            // Ensures exactly one trailing backslash is added when missing: "\\srv\actions"
            // becomes "\\srv\actions\".
            if (Strings.Right(actionpath, 1) != "\\")
            {
                actionpath = actionpath + "\\";
            }

            // For an unknown user, a placeholder row with the requested name, domain and email is
            // added, so the title and view model still work.
            if (dsuser.Rows.Count == 0)
            {
                existsInDatabase = false;
                DataRow row = dsuser.NewRow();
                row["username"] = _username;
                row["userdomain"] = _userdomain;
                row["email"] = _email;
                dsuser.Rows.Add(row);
            }
            else
            {
                existsInDatabase = true;
                {
                    // The Office 365 and Exchange checks use the UPN and run only for users with
                    // an AD row.
                    if (LS.Controllers.Office365.Office365UserController.GetHasData(dsuser.Rows[0]["UPN"].ToString()))
                    {
                        hasOffice365Data = true;
                    }
                }
                {
                    if (LS.Controllers.Exchange.ExchangeUserController.GetHasData(dsuser.Rows[0]["UPN"].ToString()))
                    {
                        hasExchangeData = true;
                    }
                }
            }
            // The title is HTML-encoded before it goes into the page head.
            header.Title = HttpUtility.HtmlEncode(dsuser.Rows[0]["userdomain"] + "\\" + dsuser.Rows[0]["username"]);

            dsAssetUserRelations = DB.ExecuteDataset(@"SELECT TOP 100000 tblAssetUserRelations.RelationID, tblAssetUserRelations.Comments, 
               tblAssetUserRelations.AssetID, tblAssets.AssetName, 
               tsysAssetTypes.AssetTypeIcon16 AS icon, tsysAssetRelationTypes.ReverseName AS Type, tsysAssetRelationTypes.RelationTypeIcon16 AS iconType, 
               tblAssetUserRelations.StartDate
               FROM tsysAssetRelationTypes INNER JOIN
               tblAssetUserRelations INNER JOIN
               tblAssets INNER JOIN
               tsysAssetTypes ON tblAssets.Assettype = tsysAssetTypes.AssetType ON tblAssetUserRelations.AssetID = tblAssets.AssetID ON 
               tsysAssetRelationTypes.RelationTypeID = tblAssetUserRelations.Type 
               WHERE tblAssetUserRelations.Username=@username AND tblAssetUserRelations.Userdomain=@domain
               ORDER BY tblAssetUserRelations.StartDate ASC", true,
               DB.NewDBParameter("@username", _username), DB.NewDBParameter("@domain", _userdomain));

            //get group memberships
            dsADgroups = DB.ExecuteDataset(
                    @"SELECT  COALESCE(tblADGroups.name, tblADObjects_1.sAMAccountName)  AS groupname, tblADObjects_1.ADObjectID AS id,
                        tblADGroups.Description
                        FROM tblADMembership 
                        INNER JOIN tblADObjects ON tblADMembership.ChildAdObjectID = tblADObjects.ADObjectID 
                        INNER JOIN tblADObjects AS tblADObjects_1 ON tblADMembership.ParentAdObjectID = tblADObjects_1.ADObjectID 
                        INNER JOIN tblADusers ON tblADObjects.ADObjectID = tblADusers.ADObjectID
                        left outer join tblADGroups on tblADGroups.ADObjectID=tblADObjects_1.ADObjectID 
                        WHERE tblADusers.Userdomain = @userdomain AND tblADusers.Username = @username 
                        ORDER BY groupname", true, DB.NewDBParameter("@userdomain", _userdomain), DB.NewDBParameter("@username", _username));

            //MANAGER Relation
            manager = DB.ExecuteDataset(
                @"SELECT tblADusers.Username, tblADusers.Userdomain, tblADusers.Displayname FROM tblADusers INNER JOIN
                   tblADusers AS tblADusers_1 ON tblADusers.ADObjectID = tblADusers_1.ManagerADObjectId
                   WHERE tblADusers_1.Userdomain = @userdomain AND tblADusers_1.Username = @username",
           true, DB.NewDBParameter("@username", _username), DB.NewDBParameter("@userdomain", _userdomain));

            //UNDERLINGS Relation
            underlings = DB.ExecuteDataset(@"SELECT tblADusers_1.Username, tblADusers_1.Userdomain, tblADusers_1.Displayname FROM tblADusers INNER JOIN
                    tblADusers AS tblADusers_1 ON tblADusers.ADObjectID = tblADusers_1.ManagerADObjectId
                    WHERE tblADusers.Username = @username AND tblADusers.Userdomain = @userdomain
                    ORDER BY tblADusers_1.Displayname", true, DB.NewDBParameter("@username", _username), DB.NewDBParameter("@userdomain", _userdomain));

            // HELPDESK
            hduserdata = DB.ExecuteDataset("SELECT htblusers.* FROM htblusers WHERE (username = @p1 AND userdomain = @p2) OR (@hasemailparam=1 AND LOWER(email)=@email)", true,
                DB.NewDBParameter("@p1", _username), DB.NewDBParameter("@p2", _userdomain), DB.NewDBParameter("@hasemailparam", hasemail), DB.NewDBParameter("@email", _email));
            // Tickets load only when a helpdesk record exists and the first row of the hdsetup
            // table in Application state does not disable the helpdesk. Otherwise tickets stays as
            // the caller passed it.
            int _foundhdUsers = hduserdata.Rows.Count;

            //tickets
            if (_foundhdUsers > 0 && !(bool)((DataTable)ASPcontext.Application["hdsetup"]).Rows[0]["disablehelpdesk"])
            {
                // A non-agent viewing their own record sees tickets they sent or are linked to,
                // with spam excluded.
                if (!User.Current().IsAgent() && hduserdata.Rows[0]["userid"].ToString() == User.Current().UserID.ToString())
                {
                    tickets = DB.ExecuteDataset("SELECT * FROM htblticket WHERE (fromuserid = @p1 OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @p1)) AND spam <> 1 ORDER by date DESC",
                        true, DB.NewDBParameter("@p1", hduserdata.Rows[0]["userid"]));
                }
                else if (User.Current().IsAgent())
                {
                    // An agent without AccessAllTickets sees the same tickets, narrowed to their
                    // teams, their assignments, their own user id or their subscriptions.
                    bool f = !User.Current().IsInRole(LS.Enums.Permission.AccessAllTickets);

                    tickets = DB.ExecuteDataset(@"SELECT htblticket.* FROM htblticket " +
                    (f ? @"INNER JOIN htblticketteam ON htblticketteam.ticketid = htblticket.ticketid " : "") +
                    @"WHERE (htblticket.fromuserid = @p1 OR htblticket.ticketid IN (SELECT ticketid FROM htblticketuserrelation WHERE userid = @p1)) AND htblticket.spam <> 1 " +
                    (f ? @"AND (htblticketteam.teamid IN(SELECT teamid FROM htblagentteam WHERE agentid = @aid) OR htblticket.agentid = @aid OR htblticket.fromuserid = @uid OR htblticket.ticketid IN (SELECT ticketid FROM htblticketsubscribers WHERE agentid = @aid)) " : "") +
                    @"ORDER by date DESC",
                      true, DB.NewDBParameter("@p1", hduserdata.Rows[0]["userid"]), DB.NewDBParameter("@aid", User.Current().AgentID), DB.NewDBParameter("@uid", User.Current().UserID));
                }
                else
                {
                    // A non-agent viewing someone else's record gets an empty table.
                    tickets = new DataTable();
                }
            }
        }
    }
}
