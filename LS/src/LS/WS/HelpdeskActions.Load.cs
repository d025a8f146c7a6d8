/*
 * Routes helpdesk page requests by the lowercased "action" request value to the handler methods of
 * this partial class. Before most calls it checks the current user's agent status, permissions and
 * postback state. The attachment and custom-field handlers at the end read their inputs from
 * HttpContext.Current.Request, work through DB, HistoryController and LoggingController, and write
 * a JsReturnObject as JSON straight to the page response. Exceptions inside those handlers are
 * caught, logged to file unless they are exactly a CustomException, and reported in the JSON's
 * Error and Emsg fields. The savefrmticket branch also keeps application-wide state of who has a
 * ticket's edit form open, guarded by Application.Lock.
 */
namespace LS.WS
{
    using HtmlAgilityPack;
    using LS;
    using LS.Controllers;
    using LS.Enums;
    using LS.Exceptions;
    using LS.Models;
    using LS.WS.Exclude;
    using log4net;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing.Imaging;
    using System.IO.Compression;
    using System.Linq;
    using System.Net.Mail;
    using System.Security.Principal;
    using System.Web;
    using System.Web.UI;

    public partial class HelpdeskActions
    {
        /// <summary>
        /// A compile-time constant, so code that reads it gets the value true embedded when it is
        /// compiled; changing it means rebuilding those callers.
        /// </summary>
        public const bool HIGHLIGHT = true;

        /// <summary>
        /// sender and e are not read here. strdata is passed by reference only to SetNoteData,
        /// which lets the note and description editors hand text back to the caller. A known action
        /// either runs its handler, does nothing when its guard fails, or ends the response; an
        /// unrecognised action throws.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref string strdata)
        {
            HttpContext current = HttpContext.Current;
            Page handler = (Page) HttpContext.Current.Handler;
            // The action is lowercased so matching ignores case: "AllTickets" reaches the
            // "alltickets" case. If no action value is sent, ToLower is called on null and throws
            // before the switch is reached.
            string action = current.Request["action"].ToLower();
            // Inside this switch, return and break have the same effect, because nothing follows
            // the switch in this method.
            switch (action)
            {
                case "alltickets":
                    AllTickets(false, false, 0, false);
                    return;

                case "assigntickets":
                    // The user must be an agent holding at least one of the two assign
                    // permissions. Otherwise the response is ended, which stops the request, so
                    // AssignTickets is never reached. A request that passes but is not a postback
                    // does nothing.
                    if ((!User.Current().IsInRole(Permission.AssignOtherAgents) && !User.Current().IsInRole(Permission.AssignToSelf)) || !User.Current().IsAgent())
                    {
                        current.Response.End();
                    }
                    if (handler.IsPostBack)
                    {
                        AssignTickets();
                    }
                    return;

                case "assignone":
                    // This needs AssignToSelf specifically; AssignOtherAgents alone is not enough
                    // here.
                    if (!User.Current().IsInRole(Permission.AssignToSelf) || !User.Current().IsAgent())
                    {
                        current.Response.End();
                    }
                    AssignOne();
                    return;

                case "pollticket":
                    PollTicket();
                    return;

                case "importtickets":
                    // Only users who may edit configuration can import; everyone else gets an
                    // empty response.
                    if (User.Current().IsInRole(Permission.EditConfiguration))
                    {
                        ImportTickets();
                    }
                    return;

                case "ticketamounts":
                    GetAmountsForTickets();
                    return;

                case "getcustomfilter":
                    GetCustomFilter();
                    return;

                case "createsessionticketfilter":
                    CreateSessionTicketFilter();
                    return;

                case "lastupdatedtickets":
                    // This case differs from alltickets and fullsearch only in passing true as
                    // AllTickets' first argument. Its only guard is that a current user exists.
                    if (User.Current() != null)
                    {
                        AllTickets(true, false, 0, false);
                    }
                    return;

                case "maychangeteam":
                    MayChangeTeam();
                    return;

                case "getdescription":
                    GetDescription();
                    return;

                case "getdateinfo":
                    GetDateInfo();
                    return;

                case "spamtickets":
                    // Spam marking needs both the SetSpam permission and agent status; despamify
                    // below uses the same pair of checks.
                    if (User.Current().IsInRole(Permission.SetSpam) && User.Current().IsAgent())
                    {
                        SpamTickets();
                    }
                    return;

                case "fullsearch":
                    // This is the same call as alltickets, so both actions share one handler and
                    // arguments.
                    AllTickets(false, false, 0, false);
                    return;

                case "changepriorities":
                    // Write actions like this one require a postback as well as the permission and
                    // agent status, so a plain request with the same action returns nothing.
                    if ((handler.IsPostBack && User.Current().IsInRole(Permission.AlterPriority)) && User.Current().IsAgent())
                    {
                        ChangePriorities();
                    }
                    return;

                case "addmultiplesubscription":
                    if ((handler.IsPostBack && User.Current().IsInRole(Permission.AlterSubscribers)) && User.Current().IsAgent())
                    {
                        AddMultipleSubscription();
                    }
                    return;

                case "addmultifollowup":
                    if (User.Current().IsInRole(Permission.AlterFollowUp) && User.Current().IsAgent())
                    {
                        AddMultiFollowup();
                    }
                    return;

                case "addmulticustomfollowup":
                    if ((User.Current().IsInRole(Permission.AlterFollowUp) && User.Current().IsAgent()) && handler.IsPostBack)
                    {
                        AddMultiCustomFollowup();
                    }
                    return;

                case "clientslist":
                    ClientsList();
                    return;

                case "unassignall":
                    // Either assign permission is enough here, the same rule as unassign further
                    // down.
                    if (User.Current().IsAgent() && (User.Current().IsInRole(Permission.AssignOtherAgents) || User.Current().IsInRole(Permission.AssignToSelf)))
                    {
                        UnassignAll();
                    }
                    return;

                case "renamefiler":
                    // This action and selectcustomfields are guarded only by the postback check;
                    // no permission is tested in this method.
                    if (handler.IsPostBack)
                    {
                        RenameFilter();
                    }
                    return;

                case "selectcustomfields":
                    if (handler.IsPostBack)
                    {
                        SelectCustomFields();
                    }
                    return;

                case "removesubscriptions":
                    if (User.Current().IsInRole(Permission.AlterSubscribers) && User.Current().IsAgent())
                    {
                        RemoveSubscriptions();
                    }
                    return;

                case "getattachement":
                    Getattachement();
                    return;

                case "removetask":
                    // All three conditions are required: agent status, calendar access and the
                    // right to alter events.
                    if ((User.Current().IsAgent() && User.Current().IsInRole(Permission.AccessCalendar)) && User.Current().IsInRole(Permission.AlterEvents))
                    {
                        Removetask();
                    }
                    return;

                case "ticketstate":
                    // Ticketstate is skipped only when the user lacks agent status or AlterStates
                    // and, at the same time, the clientclose value in the first row of the
                    // application's hdsetup table is false. So an agent with AlterStates always
                    // proceeds, and when clientclose reads true any user proceeds. bool.Parse
                    // accepts only true or false, in any letter case, and throws on other text.
                    if ((!User.Current().IsAgent() || !User.Current().IsInRole(Permission.AlterStates)) && !bool.Parse(((DataTable)current.Application["hdsetup"]).Rows[0]["clientclose"].ToString()))
                    {
                        break;
                    }
                    Ticketstate();
                    return;

                case "addasset":
                    if (handler.IsPostBack)
                    {
                        Addasset();
                    }
                    return;

                case "delasset":
                    Dellasset();
                    return;

                case "changeuser":
                    // Changing a ticket's user needs agent status plus AlterClient, the same pair
                    // used by the CC and client edit actions below.
                    if (User.Current().IsAgent() && User.Current().IsInRole(Permission.AlterClient))
                    {
                        Changeuser();
                    }
                    return;

                case "getassets":
                    Getassets();
                    return;

                case "addcustom":
                    if (handler.IsPostBack)
                    {
                        Addcustomfield();
                    }
                    return;

                case "removecustom":
                    Removecustomfield();
                    return;

                case "savefrmticket":
                    if (handler.IsPostBack)
                    {
                        Savefrmticket();
                        return;
                    }
                    // On first load of the edit form (not a postback), this records that the
                    // current user has ticket id open. The id is parsed before the lock is taken,
                    // so a bad id throws without holding the lock.
                    int key = int.Parse(current.Request["id"]);
                    // Application state is shared by every request, so the lock serialises the
                    // create, check and add steps below. Without it, two users opening the same
                    // ticket at once could both try to Add the same key, and one Add would throw.
                    current.Application.Lock();
                    // The map from ticket id to (user id to UserStamp) is created the first time
                    // any ticket's form is opened.
                    if (HttpContext.Current.Application["edittickets"] == null)
                    {
                        HttpContext.Current.Application["edittickets"] = new Dictionary<int, Dictionary<int, UserStamp>>();
                    }
                    // An inner map is added per ticket on first open, so later lookups by key
                    // cannot miss.
                    if (!((Dictionary<int, Dictionary<int, UserStamp>>)current.Application["edittickets"]).ContainsKey(key))
                    {
                        ((Dictionary<int, Dictionary<int, UserStamp>>)current.Application["edittickets"]).Add(key, new Dictionary<int, UserStamp>());
                    }
                    // A user reopening the form only refreshes their stamp with their display name
                    // and the current time, because Add on an existing key would throw. For
                    // example, user 5 opening ticket 40 twice leaves one entry [40][5] holding the
                    // later time. The user id is turned into an int key through ToString and
                    // int.Parse.
                    if (((Dictionary<int, Dictionary<int, UserStamp>>)current.Application["edittickets"])[key].ContainsKey(int.Parse(User.Current().UserID.ToString())))
                    {
                        ((Dictionary<int, Dictionary<int, UserStamp>>)current.Application["edittickets"])[key][int.Parse(User.Current().UserID.ToString())] = new UserStamp(User.Current().Displayname, DateTime.Now, null);
                        // Each of the two exit paths releases the lock before returning.
                        current.Application.UnLock();
                        return;
                    }
                    ((Dictionary<int, Dictionary<int, UserStamp>>)current.Application["edittickets"])[key].Add(int.Parse(User.Current().UserID.ToString()), new UserStamp(User.Current().Displayname, DateTime.Now, null));
                    current.Application.UnLock();
                    return;

                case "gettickethistory":
                    GetTicketHistory();
                    return;

                case "assignself":
                    if (User.Current().IsInRole(Permission.AssignToSelf) && User.Current().IsAgent())
                    {
                        // This has the same guard as assignone, but a failed check returns quietly
                        // instead of ending the response.
                        AssignOne();
                    }
                    return;

                case "selectknowledge":
                    if (User.Current().IsAgent() && handler.IsPostBack)
                    {
                        SelectKnowledge();
                    }
                    return;

                case "editnote":
                    // A first load fills strdata through SetNoteData for the caller to render. A
                    // postback saves through EditNote with false, where editdescription passes
                    // true. Unlike editdescription, no permission is checked in this branch.
                    if (!handler.IsPostBack)
                    {
                        SetNoteData(ref strdata);
                        break;
                    }
                    EditNote(false);
                    break;

                case "loadimporttickets":
                case "editnotehistory":
                case "editdescriptionhistory":
                case "userconfig":
                case "getcustfields":
                case "getticketcustfields":
                    // These actions are accepted but do no work in this method; listing them keeps
                    // them from reaching the default branch's exception.
                    break;

                case "despamify":
                    if (User.Current().IsInRole(Permission.SetSpam) && User.Current().IsAgent())
                    {
                        Despamify();
                    }
                    break;

                case "addassettoticket":
                    AddAssetToTicket();
                    return;

                case "edittickclient":
                    if ((handler.IsPostBack && User.Current().IsInRole(Permission.AlterClient)) && User.Current().IsAgent())
                    {
                        EditTickClient();
                    }
                    return;

                case "addsubscription":
                    if ((handler.IsPostBack && User.Current().IsInRole(Permission.AlterSubscribers)) && User.Current().IsAgent())
                    {
                        AddSubscription();
                    }
                    return;

                case "altersubscription":
                    if (User.Current().IsInRole(Permission.AlterSubscribers) && User.Current().IsAgent())
                    {
                        Altersubscription();
                    }
                    return;

                case "addfollowup":
                    if (User.Current().IsInRole(Permission.AlterFollowUp) && User.Current().IsAgent())
                    {
                        AddFollowup();
                    }
                    return;

                case "addcustomfollowup":
                    if ((handler.IsPostBack && User.Current().IsInRole(Permission.AlterFollowUp)) && User.Current().IsAgent())
                    {
                        AddCustomFollowup();
                    }
                    return;

                case "addnewtemplate":
                    if (User.Current().IsAgent() && handler.IsPostBack)
                    {
                        AddNewTemplate();
                    }
                    return;

                case "addclient":
                    if ((handler.IsPostBack && User.Current().IsInRole(Permission.AlterClient)) && User.Current().IsAgent())
                    {
                        AddClient();
                    }
                    return;

                case "unassign":
                    if (User.Current().IsAgent() && (User.Current().IsInRole(Permission.AssignOtherAgents) || User.Current().IsInRole(Permission.AssignToSelf)))
                    {
                        Unassign();
                    }
                    return;

                case "selectmergeable":
                    if (User.Current().IsInRole(Permission.MergeTickets) && User.Current().IsAgent())
                    {
                        SelectMergeable();
                    }
                    return;

                case "duplicateticket":
                    if ((handler.IsPostBack && User.Current().IsInRole(Permission.DupliclateTicket)) && User.Current().IsAgent())
                    {
                        DuplicateTicket();
                    }
                    return;

                case "deleteccuser":
                    // Removing a CC user needs AlterClient and agent status, without the postback
                    // check that removeccclient has.
                    if (User.Current().IsInRole(Permission.AlterClient) && User.Current().IsAgent())
                    {
                        DeleteCCUser();
                    }
                    return;

                case "addccclient":
                    if (handler.IsPostBack)
                    {
                        // Agents with AlterClient may always add CC users on a postback. The else
                        // branch lets other users do so when the ticket's type allows it.
                        if (User.Current().IsInRole(Permission.AlterClient) && User.Current().IsAgent())
                        {
                            AddCCClient();
                        }
                        else
                        {
                            // The ticket's type id is read from the ticket table and looked up in
                            // the cloned cached ticket types. For example, ticket 12 of type 3
                            // whose Addccusers is true reaches AddCCClient; if Addccusers is
                            // false, nothing happens and the response stays empty.
                            int ticketTypeId = (int) DB.ExecuteScalar("SELECT tickettypeid FROM htblticket WHERE ticketid = @p1", new IDbDataParameter[] { DB.NewDBParameter("@p1", int.Parse(current.Request["ticketid"])) });
                            if (TicketTypeController.GetClonedCachedTicketTypes()[ticketTypeId].Addccusers)
                            {
                                AddCCClient();
                                return;
                            }
                        }
                    }
                    return;

                case "removeccclient":
                    if ((handler.IsPostBack && User.Current().IsInRole(Permission.AlterClient)) && User.Current().IsAgent())
                    {
                        RemoveCCClient();
                    }
                    return;

                case "addfromoutside":
                    if ((handler.IsPostBack && User.Current().IsInRole(Permission.AlterClient)) && User.Current().IsAgent())
                    {
                        AddFromOutside();
                    }
                    return;

                case "tryresending":
                    TryResendingMail();
                    return;

                case "editdescription":
                    // Editing a description needs EditTicketDescription and agent status. It then
                    // follows the same load-or-save split as editnote, with true passed to
                    // EditNote.
                    if (User.Current().IsInRole(Permission.EditTicketDescription) && User.Current().IsAgent())
                    {
                        if (!handler.IsPostBack)
                        {
                            SetNoteData(ref strdata);
                        }
                        else
                        {
                            EditNote(true);
                        }
                    }
                    return;

                case "settimeworked":
                    // Agents with access to the ticket get SetTimeWorked on a postback and nothing
                    // on first load; everyone else has the response ended. The id is parsed before
                    // the access check, so a missing or non-numeric id throws.
                    if (User.Current().IsAgent() && TicketController.HasTicketAccess(int.Parse(current.Request["id"])))
                    {
                        if (handler.IsPostBack)
                        {
                            SetTimeWorked();
                        }
                        break;
                    }
                    handler.Response.End();
                    break;

                case "deleteattachment":
                    DeleteAttachment();
                    return;

                case "deletesingleattachment":
                    DeleteSingleAttachment();
                    return;

                case "deltemplate":
                    // Either an agent with EditTemplates, or any holder of EditConfiguration
                    // whether agent or not, may delete templates.
                    if ((User.Current().IsAgent() && User.Current().IsInRole(Permission.EditTemplates)) || User.Current().IsInRole(Permission.EditConfiguration))
                    {
                        DeleteTemplate();
                    }
                    return;

                case "edittemplate":
                    // This uses the same permission rule as deltemplate and adds the postback
                    // requirement.
                    if (handler.IsPostBack && ((User.Current().IsAgent() && User.Current().IsInRole(Permission.EditTemplates)) || User.Current().IsInRole(Permission.EditConfiguration)))
                    {
                        EditTemplate();
                    }
                    return;

                case "savenewticket":
                    SaveNewTicket();
                    return;

                case "addassetnewticket":
                    if (handler.IsPostBack)
                    {
                        AddAssetNewTicket();
                    }
                    return;

                case "getclients":
                    GetClients();
                    return;

                case "selectclient":
                    if (handler.IsPostBack)
                    {
                        SelectClient();
                    }
                    return;

                case "selecttemplate":
                    if (handler.IsPostBack)
                    {
                        GetTemplateText();
                    }
                    return;

                case "selectsubscriber":
                    if ((handler.IsPostBack && User.Current().IsInRole(Permission.AlterSubscribers)) && User.Current().IsAgent())
                    {
                        SelectSubscriber();
                    }
                    return;

                case "assignnewticket":
                // selectsubscribers shares the AssignNewTicket handler with assignnewticket.
                case "selectsubscribers":
                    if (handler.IsPostBack)
                    {
                        AssignNewTicket();
                    }
                    return;

                case "notificationschecked":
                    if (User.Current().IsAgent())
                    {
                        NotificationsChecked();
                    }
                    return;

                case "getmainmytickets":
                {
                    // A fresh JsReturnObject is passed by reference. Nothing in this branch writes
                    // it to the response, so any output comes from the handler.
                    LS.WS.Exclude.JsReturnObject returnObj = new LS.WS.Exclude.JsReturnObject();
                    GetMainMyTickets(ref returnObj, false);
                    return;
                }
                case "getmainrecentchanges":
                {
                    LS.WS.Exclude.JsReturnObject returnObj = new LS.WS.Exclude.JsReturnObject();
                    GetRecentChanges(ref returnObj, false);
                    return;
                }
                case "whichticketschanged":
                    WhichTicketsChanged();
                    return;

                case "submitemail":
                    if (handler.IsPostBack)
                    {
                        SubmitEmail();
                    }
                    return;

                case "agentavailability":
                    AgentAvailability();
                    return;

                case "cleditorimgupload":
                    CleditorImgUpload();
                    return;

                case "changefooter":
                    if (handler.IsPostBack)
                    {
                        ChangeFooter();
                    }
                    return;

                case "autoenddate":
                    if (User.Current().IsInRole(Permission.AlterEvents))
                    {
                        AutoEndDate();
                    }
                    return;

                case "geticon":
                    GetAttachmentIcon();
                    return;

                case "getfooterattachement":
                    GetFooterAttachement();
                    return;

                case "jumptoticket":
                    if (handler.IsPostBack)
                    {
                        JumpToTicket();
                    }
                    return;

                case "getcustomfieldsfortype":
                    if (User.Current().IsAgent())
                    {
                        GetCustomFieldsForType();
                    }
                    return;

                case "getcustomfieldvalues":
                    if (User.Current().IsAgent())
                    {
                        GetCustomFieldValues();
                    }
                    return;

                case "getcustomfields":
                    if (User.Current().IsAgent())
                    {
                        GetCustomFields();
                    }
                    return;

                case "changesla":
                    if (handler.IsPostBack && User.Current().IsAgent())
                    {
                        ChangeSLA();
                    }
                    return;

                case "customsla":
                    if (handler.IsPostBack && User.Current().IsAgent())
                    {
                        CustomSLA();
                    }
                    return;

                case "removesla":
                    RemoveSLA();
                    return;

                case "changetypes":
                    if (handler.IsPostBack && User.Current().IsAgent())
                    {
                        ChangeTypes();
                    }
                    return;

                case "changeteams":
                    if (handler.IsPostBack && User.Current().IsAgent())
                    {
                        ChangeTeams();
                    }
                    return;

                case "openrequiredfields":
                    // This action runs with no permission or agent check, passing 0 and true as
                    // they are.
                    HasOpenRequiredFields(0, true);
                    return;

                case "setpersonal":
                    if (User.Current().IsInRole(Permission.SetPersonal) && User.Current().IsAgent())
                    {
                        SetPersonal();
                    }
                    return;

                case "checkticketagent":
                    CheckTicketAgent();
                    return;

                case "subscribeself":
                    if (User.Current().IsInRole(Permission.AlterSubscribers) && User.Current().IsAgent())
                    {
                        SubscribeSelf();
                    }
                    return;

                case "deletetickets":
                    // Deleting tickets requires the DeleteTickets permission and agent status.
                    if (User.Current().IsInRole(Permission.DeleteTickets) && User.Current().IsAgent())
                    {
                        DeleteTickets();
                    }
                    return;

                case "ticketssummary":
                    Ticketssummary();
                    return;

                case "dismissevent":
                    if (User.Current().IsInRole(Permission.AccessCalendar) && User.Current().IsAgent())
                    {
                        DismissEvent(false, 0);
                    }
                    return;

                case "mergewithaduser":
                    if (handler.IsPostBack && User.Current().IsInRole(Permission.EditConfiguration))
                    {
                        MergeWithADUser();
                    }
                    return;

                case "transferfromuser":
                    if (handler.IsPostBack && User.Current().IsInRole(Permission.EditConfiguration))
                    {
                        TransferFromUser();
                    }
                    return;

                case "geticalendar":
                    GetICalendar();
                    return;

                default:
                    // An unrecognised action throws rather than writing JSON, so the error reaches
                    // the caller of Load.
                    throw new CustomException("Unknown action", "");
            }
        }

        /// <summary>
        /// Soft-deletes every attachment row that shares the requested file id across the notes of
        /// the same ticket, then records history and a log entry. The attachment id is used only to
        /// find the file name and the note, and through the note the ticket. A JSON result is
        /// written in every case, with Error set if any step threw.
        /// </summary>
        private static void DeleteAttachment()
        {
            LS.WS.Exclude.JsReturnObject returnObj = new LS.WS.Exclude.JsReturnObject();
            int ticketId;
            HttpContext current = HttpContext.Current;
            Page handler = (Page) HttpContext.Current.Handler;
            try
            {
                // Convert.ToInt32 turns a missing value into 0 instead of throwing; non-numeric
                // text throws a FormatException, which the catch below reports.
                int attachmentId = Convert.ToInt32(current.Request["attachmentid"]);
                int fileId = Convert.ToInt32(current.Request["fileid"]);
                // The file name is held in the variable action. It becomes the history entry's
                // Action value and part of the log message.
                string action = (string) DB.ExecuteScalar("Select filename from htblattachements where attachmentid = @attachmentid", new IDbDataParameter[] { DB.NewDBParameter("@attachmentid", attachmentId) });
                int noteId = Convert.ToInt32(DB.ExecuteScalar("Select noteid from htblattachements where attachmentid= @attachmentid", new IDbDataParameter[] { DB.NewDBParameter("@attachmentid", attachmentId) }));
                ticketId = Convert.ToInt32(DB.ExecuteScalar("Select ticketid from htblnotes where noteid = @noteid", new IDbDataParameter[] { DB.NewDBParameter("@noteid", noteId) }));
                // The deletion is widened to the whole ticket. If attachment 7 has file id 3 on
                // ticket 12, every row with file id 3 under any note of ticket 12 gets deleted =
                // 1, while rows with file id 3 on other tickets are left alone. Rows stay in the
                // table, so the lookups above still find them on a repeat call.
                DB.ExecuteNonQuery("UPDATE htblattachements SET deleted = 1 WHERE fileid = @fileid and noteid in (SELECT noteid from htblnotes where ticketid = @ticketid)", new IDbDataParameter[] { DB.NewDBParameter("@fileid", fileId), DB.NewDBParameter("@ticketid", ticketId) });
                Dictionary<HistoryItem, object> item = new Dictionary<HistoryItem, object> {
                    { HistoryItem.Action, action },
                    { HistoryItem.Status, 1 }
                };
                // The history entry holds Status 1 and the file name under the AttachmentRemoved
                // type; the trailing 0 is passed as is.
                HistoryController.InsertHistory(HistoryType.AttachmentRemoved, ticketId, item, 0);
                LoggingController.InsertLogItem(LogAction.Deleted, "Deleted attachment '" + action + "' from ticket " + ticketId, User.Current());
            }
            catch (Exception exception)
            {
                // Only exact CustomException instances skip the file log. A subclass is still
                // logged, because the type is compared for equality rather than with is.
                if (exception.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(exception, "");
                }
                returnObj.Error = true;
                returnObj.Emsg = exception.Message;
            }
            // The response is written outside the try, so the caller always receives JSON, with
            // Emsg holding the exception message on failure.
            handler.Response.Write(returnObj.GetJson());
        }

        /// <summary>
        /// Soft-deletes only the requested attachment row, unlike DeleteAttachment, which flags
        /// every row sharing its file id on the ticket. It then records the same history and log
        /// entries.
        /// </summary>
        private static void DeleteSingleAttachment()
        {
            LS.WS.Exclude.JsReturnObject returnObj = new LS.WS.Exclude.JsReturnObject();
            HttpContext current = HttpContext.Current;
            Page handler = (Page) HttpContext.Current.Handler;
            try
            {
                int attachmentId = Convert.ToInt32(current.Request["attachmentid"]);
                // The flag is set before the file name and ticket are read. This order works
                // because the row is only flagged, not removed, so both lookups still find it.
                DB.ExecuteNonQuery("UPDATE htblattachements SET deleted = 1 WHERE attachmentid = @attachmentid", new IDbDataParameter[] { DB.NewDBParameter("@attachmentid", attachmentId) });
                string action = (string) DB.ExecuteScalar("Select filename from htblattachements where attachmentid = @attachmentid", new IDbDataParameter[] { DB.NewDBParameter("@attachmentid", attachmentId) });
                // The ticket is found in one query through the attachment's note, where
                // DeleteAttachment uses two separate lookups.
                int ticketId = Convert.ToInt32(DB.ExecuteScalar("Select ticketid from htblnotes where noteid = (Select noteid from htblattachements where attachmentid= @attachmentid)", new IDbDataParameter[] { DB.NewDBParameter("@attachmentid", attachmentId) }));
                Dictionary<HistoryItem, object> item = new Dictionary<HistoryItem, object> {
                    { HistoryItem.Status, 1 },
                    { HistoryItem.Action, action }
                };
                HistoryController.InsertHistory(HistoryType.AttachmentRemoved, ticketId, item, 0);
                LoggingController.InsertLogItem(LogAction.Deleted, "Deleted attachment '" + action + "' from ticket " + ticketId, User.Current());
            }
            catch (Exception exception)
            {
                if (exception.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(exception, "");
                }
                returnObj.Error = true;
                returnObj.Emsg = exception.Message;
            }
            handler.Response.Write(returnObj.GetJson());
        }

        /// <summary>
        /// Detaches a custom field, given by fieldid, from the ticket given by tid, then records a
        /// CustomfieldRemoved history entry. Only users whose access to the ticket is AgentAccess
        /// pass; any other access result ends the response.
        /// </summary>
        private static void Removecustomfield()
        {
            LS.WS.Exclude.JsReturnObject returnObj = new LS.WS.Exclude.JsReturnObject();
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            try
            {
                // int.Parse throws on a missing or non-numeric tid, and the catch below turns that
                // into an error in the JSON.
                int ticketId = int.Parse(current.Request["tid"]);
                if (TicketController.GetTicketAccess(ticketId, null, null) != TicketAccessType.AgentAccess)
                {
                    handler.Response.End();
                }
                int fieldId = int.Parse(current.Request["fieldid"]);
                // Both ids restrict the delete, so the same field stays attached on other tickets.
                DB.ExecuteNonQuery("DELETE FROM htblticketcustomfield WHERE fieldid=@fieldid AND ticketid=@tid", new IDbDataParameter[] { DB.NewDBParameter("@tid", ticketId), DB.NewDBParameter("@fieldid", fieldId) });
                Dictionary<HistoryItem, object> item = new Dictionary<HistoryItem, object> {
                    { HistoryItem.Status, 1 },
                    { HistoryItem.FieldID, fieldId }
                };
                // The history entry holds the field id and Status 1, in the same shape
                // Addcustomfield uses.
                HistoryController.InsertHistory(HistoryType.CustomfieldRemoved, ticketId, item, 0);
            }
            catch (Exception exception)
            {
                if (exception.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(exception, "");
                }
                returnObj.Error = true;
                returnObj.Emsg = exception.Message;
            }
            handler.Response.Write(returnObj.GetJson());
        }

        /// <summary>
        /// Attaches a custom field to a ticket, records CustomfieldAdded history, and returns the
        /// field's definition so the page can show it. Access is checked with HasTicketAccess
        /// rather than the AgentAccess test used by Removecustomfield.
        /// </summary>
        private static void Addcustomfield()
        {
            LS.WS.Exclude.JsReturnObject returnObj = new LS.WS.Exclude.JsReturnObject();
            Page handler = (Page) HttpContext.Current.Handler;
            HttpContext current = HttpContext.Current;
            try
            {
                int ticketid = int.Parse(current.Request["tid"]);
                if (!TicketController.HasTicketAccess(ticketid))
                {
                    handler.Response.End();
                }
                int fieldId = int.Parse(current.Request["fieldid"]);
                // Adds one link row joining the field to the ticket.
                DB.ExecuteNonQuery("INSERT INTO htblticketcustomfield(fieldid,ticketid) VALUES(@fieldid,@tid)", new IDbDataParameter[] { DB.NewDBParameter("@tid", ticketid), DB.NewDBParameter("@fieldid", fieldId) });
                Dictionary<HistoryItem, object> item = new Dictionary<HistoryItem, object> {
                    { HistoryItem.Status, 1 },
                    { HistoryItem.FieldID, fieldId }
                };
                HistoryController.InsertHistory(HistoryType.CustomfieldAdded, ticketid, item, 0);
                // The field definition is read after the insert. The column order in this SELECT
                // fixes the positions in the returned array.
                DataTable table = DB.ExecuteDataset("SELECT fieldid,name,type,labeltext,defvalue,editable FROM htblcustomfields WHERE fieldid=@fieldid", new IDbDataParameter[] { DB.NewDBParameter("@fieldid", fieldId) });
                // The array holds one string per column, indexed by ordinal: fieldid at 0, name at
                // 1, type at 2, labeltext at 3, defvalue at 4 and editable at 5. Each value goes
                // through ToString, so a database null becomes an empty string.
                string[] row = new string[table.Columns.Count];
                foreach (DataColumn column in table.Columns)
                {
                    row[column.Ordinal] = table.Rows[0][column.ColumnName].ToString();
                }
                // The row reaches the client in the AddedRows list of the JSON.
                returnObj.AddedRows.Add(row);
            }
            catch (Exception exception)
            {
                if (exception.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(exception, "");
                }
                returnObj.Error = true;
                returnObj.Emsg = exception.Message;
            }
            handler.Response.Write(returnObj.GetJson());
        }
    }
}
