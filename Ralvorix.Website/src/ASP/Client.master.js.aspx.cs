/*
 * Serves a generated JavaScript file. The page sets a script content type, and its Render writes
 * one long script that splices server values into literal JavaScript: the path prefix, translated
 * strings, the user id, the user's date formats and a UI flag. The script wires up the header
 * popups for user details, notifications, unassigned tickets and event reminders. It also defines
 * a heartbeat function that runs when the tab becomes visible, every 80 seconds, and after all
 * notifications are cleared. For agents the heartbeat fetches RefreshCache.aspx JSON and rebuilds
 * those popups; for other users it only requests SessionHeartbeat.ashx. The emitted functions
 * share the globals eventsOpen and window.isActive, and the click handlers post user actions back
 * to the helpdesk action pages.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;

using Tr = LS.Tr;
using ApplicationProperties = LS.Utility.ApplicationProperties;

namespace ASP
{
    /// <summary>
    /// Implements IReadOnlySessionState, so requests for this script can read session data such as
    /// the current user without taking the exclusive session lock that writable-session pages hold.
    /// </summary>
    public class js_client_master_js_aspx : System.Web.UI.Page, IReadOnlySessionState
    {
        public js_client_master_js_aspx()
        {
            // Sets the app-relative virtual path the page reports for itself: the .js.aspx URL
            // that the browser requests as a script.
            AppRelativeVirtualPath = "~/js/Client.master.js.aspx";
        }

        /// <summary>
        /// Runs before Render, so the response headers and request settings are fixed before any
        /// script text is written.
        /// </summary>
        protected override void FrameworkInitialize()
        {
            base.FrameworkInitialize();
            // Sends the output as UTF-8 JavaScript, so browsers run it as a script and translated
            // strings with non-ASCII letters arrive intact.
            ContentType = "text/javascript";
            ResponseEncoding = "utf-8";
            // The output is plain script with no server form, so view state and event validation
            // are switched off.
            EnableViewState = false;
            EnableEventValidation = false;
            InitializeCulture();
            // Marks the request collections for ASP.NET request validation, which then checks them
            // when they are first read.
            Request.ValidateInput();
        }

        /// <summary>
        /// Wraps the translator for text that is spliced into single-quoted JavaScript string
        /// literals. It asks for the JavaScript encoding mode and passes no format arguments.
        /// </summary>
        private static string Translate(string text)
        {
            return Tr.Do(text, Tr.TranslationEncoding.JavaScript, new object[0]);
        }

        /// <summary>
        /// Writes the whole script in order, alternating verbatim literals with server values. Each
        /// splice point sits inside a JavaScript string or expression, so a quote or brace opened
        /// at the end of one literal must be closed at the start of the next.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            // Response.Expires is in minutes: 10080 lets clients cache the script for seven days
            // (7 × 24 × 60).
            Response.Expires = 10080;

            // Every server URL in the script is built as this prefix followed by a relative path,
            // so all requests from the script resolve against the same base.
            string prefix = LS.General.PathPrefix();
            // Read once here; the flag only changes the arrow offsets emitted in
            // setPositionRightMenuItemArrow.
            bool modernUi = ApplicationProperties.IsUiModernizationEnabled();

            // Opening script: toggles the user details popup by loading usersettings.aspx into it,
            // and hides it on any mouseup outside it. On document ready it checks
            // CachedPageCheck.aspx and redirects to login.aspx when the reply is anything but '0'.
            // It then places the reminders, notifications and unassigned popups at the user block
            // width plus 70, 110 and 150 px. It starts the heartbeat on visibility changes and on
            // an 80000 ms timer. Finally it opens heartbeat with an if(window.isActive) block that
            // the C# branches below fill in.
            writer.Write(@"

var shorcutignore = false;
window.isActive = true;
var eventsOpen = false;

$(document).on(""click"", ""a#userdetails"", function (event) {
    event.preventDefault();

    if ($(""#userdetailsdiv"").css(""display"") == ""none"") {
        $(""#userdetailsdiv"").load(""");
            writer.Write(prefix);
            writer.Write(@"usersettings.aspx"", function (data) {
            $(""#userdetailsdiv"").css('right', '5px');
            $(""#userdetailsdiv"").show();
        });
    } else {
        $(""#userdetailsdiv"").hide();
    }
});

//hide userdetailspopup
    $(document).mouseup(function (e) {
        var container = $(""#userdetailsdiv"");

        if (container.has(e.target).length === 0) {
            container.hide();
        }
    });

$(document).ready(function() {

    $.get('");
            writer.Write(prefix);
            writer.Write(@"CachedPageCheck.aspx', function(cacheResult) {
        if(cacheResult != '0') window.location = '");
            writer.Write(prefix);
            writer.Write(@"login.aspx';
    });

    $('.grtop').css('z-index', '60');
    var userwidth = $('#userdetails').prev().width();
    setPositionRightMenuItemArrow();

    $('#eventremindersdiv').css({'right': userwidth + 70 + 'px'});
    $('#notificationsdiv').css({'right': userwidth + 110 + 'px'});
    $('#unassignedticketsdiv').css({'right' : userwidth + 150 + 'px'});

    Visibility.change(function (e, state) {
        window.isActive = 'visible' == Visibility.state();
        if(window.isActive) {
            heartbeat();
        }
    });

    setInterval(function () {
        heartbeat();
    }, 80000);

    notificationsInit();

    //datepicker translated
    $.datepicker.setDefaults($.datepicker.regional[""variable""]);
});



function heartbeat() {
        if(window.isActive) {
            ");

            // The current user is resolved per request, so the heartbeat body differs by user:
            // agents get the full refresh code, other users get only a session ping.
            var user = LS.User.Current();
            if (user.IsAgent())
            {
                // dateTimeFormat feeds $.dateFormat.date for notification and unassigned
                // timestamps. The two moment formats feed moment().format for event reminders,
                // with the date-only one used for all-day events.
                string dateTimeFormat = user.DateTimeFormat;
                string momentDateFormat = user.GetJMoment(LS.Enums.DateTimeFormats.Date, false, true, false);
                string momentDateTimeFormat = user.GetJMoment(LS.Enums.DateTimeFormats.DateTime, false, true, false);

                // Agent heartbeat: fetches RefreshCache.aspx as JSON and rebuilds, in order, the
                // notifications list, the unassigned tickets list, the filter tab counts and, only
                // while that popup is closed, the event reminders. It then shows or hides the
                // building index indicator.
                writer.Write(@"
                $.getJSON('");
                writer.Write(prefix);
                writer.Write(@"helpdesk/RefreshCache.aspx', function(data) {

                    /* notifications */
                    $('#notificationsdiv table tbody tr').remove();
                    var lastdate = '';
                    var text;
                    var curu = '");
                // The user id goes into the script as curu. Notifications are sorted newest first,
                // and the first one written by curu adds its ticket to ignore, which hides that
                // entry and every older entry for the ticket. Example: ticket 12 with entries,
                // newest first, by another user, by curu, then by another user shows only the
                // first one.
                writer.Write(HttpUtility.HtmlEncode(user.UserId));
                // Rows are capped by count: it starts at 1 and grows after each appended row, and
                // once it passes 200 every remaining entry is skipped, so at most 200 rows show.
                // The badge number, however, is the key count of data.Notifications, not the
                // number of rows shown.
                writer.Write(@"';
                    var ignore = new Array();
                    var notificationCount;

                    var sortedNotifiations = new Array();
                    $.each(data.Notifications, function () {
                        sortedNotifiations.push(this);
                    });
                    sortedNotifiations.sort(function(a, b) {return Date.parse(new Date(b.Date)) - Date.parse(new Date(a.Date))});

                    var count = 1;
                    $.each(sortedNotifiations, function() {
                        if(count > 200) return true;
                        if ($.inArray(this.TicketID, ignore) != -1) {
                            return true;
                        }
                        if (this.UserID == curu) {
                            ignore.push(this.TicketID);
                            return true;
                        }

                        var tr = $('<tr class=""popup"" rel=""hdi||' + this.TicketID + '"" data-tid=""' + this.TicketID + '""><td valign=""top""><img alt="""" src=""");
                // Each row holds a hidden bell image and a tick button (notificationcheck) that
                // clears that notification through the click handler further down.
                writer.Write(prefix);
                writer.Write(@"images/notification.png"" align=""top"" style=""margin: 1px 7px 7px; visibility: hidden;""\/><br\/><img title=""clear"" alt="""" src=""");
                writer.Write(prefix);
                writer.Write(@"images/tick.png"" class=""notificationcheck btn"" align=""top"" style=""margin: 1px 7px 7px;""\/><\/td><\/tr>');

                        text = '<td width=""100%""><a class=""stoppropagation"" style=""display: block;"" href=""");
                // The ticket link carries class stoppropagation; the document click handler leaves
                // the popup open when the clicked element's parent has that class.
                writer.Write(prefix);
                // Single quotes are stripped from the subject before HTML encoding. The history id
                // goes into a notificationhistoryid div that the clear handlers read back. Rows of
                // the DispatcherRuleApplied history type omit the "by name" part.
                writer.Write(@"helpdesk/Ticket.aspx?tid=' + this.TicketID + '""><div><b class=""notificationtitle"" style=""margin-bottom: 4px;"">#' + this.TicketID + ': ' + htmlEncode(this.Subject.replace( /'/g , '')) + '<\/b><\/div><div>';
                        text += makeTicketHistoryItem(this.TypeID, this.Action, this.ActionName, this.Type, this.IconColor, '', '', this.RuleName);
                        text += '<\/div><div class=""notificationhistoryid"">' + this.HistoryID + '<\/div>';
                        tr.append(text + '<div>' + ((this.TypeID == historyType.DispatcherRuleApplied ? '' : ' ' + htmlEncode('");
                // Translated text is written inside a single-quoted JavaScript literal and
                // HTML-encoded again in the browser before insertion.
                writer.Write(Translate("by"));
                writer.Write(@"') + ' <b>' + htmlEncode(this.Name) + '<\/b>') + '<\/div><div style=""font-size: 11px;"">@' + (lastdate == '' ? $.dateFormat.date(this.Date, """);
                // The user's format is spliced raw into a double-quoted JavaScript literal.
                // lastdate is still '' here, so each row formats its own date.
                writer.Write(dateTimeFormat);
                writer.Write(@""") : lastdate) + '<\/div><\/a><\/td>') + '<\/div>');
                        $('#notificationsdiv table tbody').append(tr);
                        count++;
                    });

                    notificationCount = Object.keys(data.Notifications).length;
                    $('#notifications span').html(notificationCount > 0 ? notificationCount : '');
                    if($('#notificationsdiv table tbody tr').length > 0) $('#notifications span').show();
                    else {
                        $('#notifications span').hide();
                        $('#notificationsdiv table tbody').append('<tr><td style=""padding-left:5px"">' + htmlEncode('");
                // This placeholder row is written when no notification row was appended, and the
                // badge span is hidden in that case.
                writer.Write(Translate("No notifications"));
                writer.Write(@"') + '.<\/td><\/tr>');
                    }

                    $('#notifications a img').attr('src', '");
                writer.Write(prefix);
                // Unassigned tickets are built as one HTML string and appended after the old list
                // is removed. Each row has a star image, a linked subject, the type icon and name,
                // the date, and a 5 px bar coloured by this.Priority.Color. The badge shows the
                // key count of data.Unassigned, left blank when it is zero.
                writer.Write(@"images/notification.png');

                    /* unassigned */
                    var table = '<div><table cellpadding=""1"" style=""width: 100%;""><tbody>';
                    $.each(data.Unassigned, function(key, value) {
                        table += '<tr class=""popup"" rel=""hdi||' + this.TicketID + '"" data-tid=""' + this.TicketID + '""><td valign=""top""><img style=""margin: 1px 7px 7px;"" src=""");
                writer.Write(prefix);
                writer.Write(@"images/full-star.png"" alt=""New"" width=""16"" height=""16""\/><\/td>';
                        table += '<td width=""100%""><a class=""stoppropagation"" style=""display: block;"" href=""");
                writer.Write(prefix);
                writer.Write(@"helpdesk/Ticket.aspx?tid=' + this.TicketID + '""><b style=""width: 100%;"">#' + this.TicketID + ': ' + htmlEncode(this.Subject) + '<\/b>';
                        table += '<div style=""margin-top: 5px; color:' + this.TypeColor + ';""><img align=""absbottom"" alt="""" src=""");
                writer.Write(prefix);
                // The type name is HTML-escaped by passing it through a detached jQuery div's
                // text() and html() rather than through htmlEncode.
                writer.Write(@"helpdesk/icons/' + this.Icon + '"" width=""16"" height=""16""\/>&nbsp;' + $('<div/>').text(this.TypeName).html() + '<\/div>';
                        table += '<div style=""font-size: 11px; margin-top: 5px;"">@' + $.dateFormat.date(this.Date, """);
                writer.Write(dateTimeFormat);
                writer.Write(@""") + '<\/div><\/td>';
                        table += '<td height=""100%""><div style=""min-height: 56px; height: 100%; width: 5px; height: 100%; background-color: ' + this.Priority.Color + '; color: ' + this.Priority.Color + '; margin: 0px;"">.<\/div><\/a><\/td><\/tr>';
                    });

                    $('#unassignedticketsdiv div').remove();
                    $('#unassignedtickets span').html(Object.keys(data.Unassigned).length > 0 ? Object.keys(data.Unassigned).length : '');
                    if (Object.keys(data.Unassigned).length > 0) {
                        $('#unassignedtickets span').show();
                    } else {
                        $('#unassignedtickets span').hide();
                        table += '<tr><td>' + htmlEncode('");
                writer.Write(Translate("No new tickets"));
                // Filter tab counts: TabTicketCount is stringified, stripped of quotes and braces,
                // then split on commas and colons. Example: {"3":5,"7":0} becomes "3:5,7:0" and
                // then [["3","5"],["7","0"]]. #filtertab3 then gets " (5)" appended unless its
                // parent is the selected tab; if it already has a count span, that span is updated
                // instead. Events are rebuilt only while eventsOpen is false, so an open reminders
                // popup is not redrawn under the user.
                writer.Write(@"') + '.<\/td><\/tr>';
                    }
                    $('#unassignedticketsdiv').append(table + '<\/tbody><\/table><\/div>');

                    /* filtertabs */
                    data.TabTicketCount = JSON.stringify(data.TabTicketCount).replace(/\""/g,'').replace('{','').replace('}','').split(',');
                    for(var i = 0; i < data.TabTicketCount.length; i++) {
                        data.TabTicketCount[i] = data.TabTicketCount[i].split(':');
                        if($('#filtertab' + data.TabTicketCount[i][0]).length > 0) {
                            if ($('#filtertab' + data.TabTicketCount[i][0] + ' .otherfilteramount').length == 0) {
                                if (!$('#filtertab' + data.TabTicketCount[i][0]).parent().hasClass('selectedtab')) $('#filtertab' + data.TabTicketCount[i][0]).append('<span class=""otherfilteramount""> (' + data.TabTicketCount[i][1] + ')</span>');
                            }
                            else {
                                $('#filtertab' + data.TabTicketCount[i][0] + ' .otherfilteramount').html('(' + data.TabTicketCount[i][1] + ')');
                            }
                        }
                    }

                    /* events */
                    if(!eventsOpen) {
                        $('#eventremindersdiv table tr').remove();
                        if (data.EventReminders.length == 0) {
                            eventsOpen = false;
                        } else $('#eventreminders').css('visibility', '');

                        var nextDateFormat;
                        for (var j = 0; j < data.EventReminders.length; j++) {
                            if(data.EventReminders[j].Event.IsAllDay) {
                                nextDateFormat = '");
                writer.Write(momentDateFormat);
                // nextDateFormat takes the date-only moment format for all-day events and the
                // date-time format otherwise.
                writer.Write(@"';
                            }else {
                                nextDateFormat = '");
                writer.Write(momentDateTimeFormat);
                // Reminder rows branch on values in ReminderTypes. Containing 0 makes a reminder
                // row with snooze and dismiss; otherwise it is an info row with a tick button.
                // Containing 4 or 5 makes a removedevent row with no popup link. The icon suffix
                // is _delete (no 0, has 5), _edit (no 0, no 5), _repeat (has 0 and repeating), or
                // nothing.
                writer.Write(@"';
                            }
                            var reminderOrInfo = $.inArray(0, data.EventReminders[j].ReminderTypes) != -1 ? 'reminder' : 'eventInfo';
                            var event = '<tr title=""' + htmlEncode(data.EventReminders[j].Event.Title).replace(/""/g, '&quot;') + '"" ';
                            if($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[j].ReminderTypes) == -1) event += 'class=""popup eventRow '+reminderOrInfo+'"" data-id=""' + data.EventReminders[j].Event.EventID + '"" rel=""cal||' + data.EventReminders[j].Event.EventID + '""';
                            else event += 'class=""removedevent eventRow '+reminderOrInfo+'"" style=""cursor: default; background-color: #ffffff;""';
                            event += '><td valign=""top""><img src=""");
                writer.Write(prefix);
                writer.Write(@"images/date';
                            event += $.inArray(0, data.EventReminders[j].ReminderTypes) == -1 ? ($.inArray(5, data.EventReminders[j].ReminderTypes) != -1 ? ""_delete"" : ""_edit"") : (data.EventReminders[j].Event.IsRepeating ? ""_repeat"" : """");
                            event += '.png"" align=""absbottom"" width=""16"" height=""16"" style=""padding-top: 1px;""/></td><td style=""padding-right: 7px;white-space: nowrap;"">';
                            if ($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[j].ReminderTypes) == -1) event += '<a class=""stoppropagation"" style=""display: inline-block; vertical-align: middle; width: 310px;"" href=""");
                writer.Write(prefix);
                // The calendar link opens the event in edit mode by reid. It is closed with </a>
                // only under the same 4-and-5 check that opened it, so both checks must stay
                // identical.
                writer.Write(@"Calendar/Default.aspx?reid=' + data.EventReminders[j].Event.EventID + '&edit=1"">';
                            if($.inArray(0, data.EventReminders[j].ReminderTypes) == -1) {
                                event += '<div style=""display: inline-block; max-width: 307px;width: 307px;vertical-align: middle"">';

                                event += '<div><b style=""white-space: nowrap;text-overflow: ellipsis;max-width: 310px;overflow: hidden;display: inline-block;"">' + htmlEncode(data.EventReminders[j].Event.Title) + '</b></div>';
                                event += '<div style=""max-width: 307px;"">' + (new moment(data.EventReminders[j].Event.Start).format(nextDateFormat) + (data.EventReminders[j].Event.IsAllDay ? ' (' + htmlEncode('");
                writer.Write(Translate("all day"));
                writer.Write(@"') + ')' : '')) + (data.EventReminders[j].Event.Summary != '' && data.EventReminders[j].Event.Summary != null ? (', ' + htmlEncode(data.EventReminders[j].Event.Summary)) : '') + '</div>';
                                event += '<div style=""max-width: 307px;white-space: normal""><b style=""color: #334499; font-weight: normal;"">';
                                event += htmlEncode(data.EventReminders[j].ReminderTypeString) + ' ' + htmlEncode('");
                writer.Write(Translate("by"));
                writer.Write(@"') + ' ' + htmlEncode(data.EventReminders[j].User.Name) + '.</b>&nbsp;';
                                event += '<b style=""color: #334499; font-weight: normal; font-size: 11px;"">@' + new moment(data.EventReminders[j].ChangeDate).format(""");
                writer.Write(momentDateTimeFormat);
                // Info rows show who changed the event and when, using ChangeDate. They also get a
                // checkevent tick carrying the event id and ReminderID, which the checkevent
                // handler posts.
                writer.Write(@""") + '</b>';
                                event += '</div>';
                                event += '</div>';
                                if ($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[j].ReminderTypes) == -1) event += '</a>';
                                event += '<div style=""text-align: right; width: 70px; vertical-align: middle; display: inline-block"">';
                                event += '<b class=""btn checkevent"" style=""display:inline-block; margin-left: 10px;"" data-id=""' + data.EventReminders[j].Event.EventID + '"" data-info=""' + data.EventReminders[j].ReminderID + '"" title=""clear""><img alt="""" src=""");
                writer.Write(prefix);
                writer.Write(@"images/tick.png""/></b>';
                                event += '</div>';
                            } else
                            {
                                event += '<b style=""white-space: nowrap;text-overflow: ellipsis;max-width: 300px;overflow: hidden;display: inline-block;"">' + htmlEncode(data.EventReminders[j].Event.Title) + '</b>';
                                event += '<div style=""max-width: 300px;"">' + (new moment(data.EventReminders[j].Date).format(nextDateFormat) + (data.EventReminders[j].Event.IsAllDay ? ' (' + htmlEncode('");
                writer.Write(Translate("all day"));
                // Reminder rows show the reminder's Date, and DueString turns red once the event's
                // Start is earlier than now.
                writer.Write(@"') + ')' : '')) + (data.EventReminders[j].Event.Summary != '' && data.EventReminders[j].Event.Summary != null ? (', ' + htmlEncode(data.EventReminders[j].Event.Summary)) : '') + '</div>';
                                event += '<div style=""max-width: 300px;' + (new moment(data.EventReminders[j].Event.Start) < new Date() ? 'color: red;' : '') + '"">' + data.EventReminders[j].DueString + '</div>';
                                if ($.inArray(5, data.EventReminders[j].ReminderTypes) == -1 && $.inArray(4, data.EventReminders[j].ReminderTypes) == -1) event += '</a>';
                                event += '<div style=""width: 380px;"">';
                                event += '<select class=""snoozeselect stylish"" style=""width: 175px; float: left;"">' + $('#snoozeselect').clone().html() + '</select>';
                                event += '<div style=""margin-left: 5px;float: left;"" href=""#"" rel=""' + data.EventReminders[j].Event.EventID + '"" class=""snoozeevent btn""><b style=""font-weight: normal;"">' + $('<div/>').text('");
                writer.Write(Translate("Snooze"));
                // The snooze select copies its options from the page's #snoozeselect element. The
                // snooze handler reads the select's value as minutes from the button's previous
                // sibling, so the select must stay directly before the button.
                writer.Write(@"').html() + '</b></div>';
                                event += '<div style=""text-align: right; float: right;"">';
                                event += '<div href=""#"" rel=""' + data.EventReminders[j].Event.EventID + '"" class=""dismissevent btn""><b style=""font-weight: normal;"">' + $('<div/>').text('");
                writer.Write(Translate("Dismiss"));
                // After each row is appended, a reminder whose Date has already passed loses the
                // removableoptgroup in its cloned select, and the next group's label is blanked.
                // With no reminders, the badge is hidden, the arrows are repositioned and
                // eventsOpen is reset.
                writer.Write(@"').html() + '</b></div>';
                                event += '</div>';
                                event += '</div>';
                            }

                            event += '</td><td><div style=""width: 10px;"">&nbsp;</div></td></tr>';


                            $('#eventremindersdiv > div > table > tbody').append(event);
                            if (new moment(data.EventReminders[j].Date) < new moment()) {
                                $('#eventremindersdiv table tbody tr:last-child .removableoptgroup').next().attr('label', '');
                                $('#eventremindersdiv table tbody tr:last-child .removableoptgroup').remove();
                            }
                        }
                        $('#eventreminders span').html(data.EventReminders.length > 0 ? data.EventReminders.length : '');

                        if (data.EventReminders.length > 0) {
                            $('#eventreminders').css('visibility', '');
                        }
                        else {
                            $('#eventreminders span').css('display', 'none');
                            setPositionRightMenuItemArrow();
                            eventsOpen = false;
                        }
                    }

                    if (data.BuildingIndex) $('.buildingindex').show();
                    else $('.buildingindex').hide();
                });
            ");
            }
            else
            {
                // Non-agent heartbeat: only pings SessionHeartbeat.ashx and updates nothing on the
                // page.
                writer.Write(@"
                $.get('");
                writer.Write(prefix);
                writer.Write(@"helpdesk/SessionHeartbeat.ashx'); 
            ");
            }

            // Closes the if(window.isActive) block opened earlier, so both C# branches must leave
            // the JavaScript braces balanced. A hidden tab still pings SessionHeartbeat.ashx, for
            // agents too.
            writer.Write(@"
        }
        else $.get('");
            writer.Write(prefix);
            // Popup toggle: the popup id is the clicked link's parent id plus "div", so
            // #notifications opens #notificationsdiv. Opening sets eventsOpen and clears the
            // badge. It caps the popup height at min(window height, 500) − 10 and the inner div at
            // min(window height, 470) − 40; a 400 px window gives 390 and 360. Opening the
            // notifications popup also posts notificationschecked.
            writer.Write(@"helpdesk/SessionHeartbeat.ashx'); 
    }

$(document).on('click', '#scanservernotifications > a, #notifications > a, #unassignedtickets > a, #eventreminders a', function(e) {
        e.preventDefault();
        var id = '#' + $(this).parent().attr('id') + 'div';
        if($(id).css('display') == 'none') {
            eventsOpen = true;
            $(id).show();
            $(id + ' span').html('');
            $(id).css('max-height', ($(window).height() > 500 ? 500 : $(window).height()) - 10 + 'px');
            $(id).css('*height', ($(window).height() > 500 ? 500 : $(window).height()) - 10 + 'px');
            $(id + ' > div').css('max-height', ($(window).height() > 470 ? 470 : $(window).height()) - 40 + 'px');
            $(id + ' > div').css('*height', ($(window).height() > 470 ? 470 : $(window).height()) - 40 + 'px');
            if ($.browser.msie && ($.browser.version < 8)) {
                $('#notificationsdiv').css('overflow', 'hidden');
            }
            if(id == '#notificationsdiv') $.post('");
            writer.Write(prefix);
            // A document click closes each popup unless the target or its parent belongs to that
            // popup's toggle, or the target's parent has class stoppropagation. For reminders,
            // clicks on a snooze, dismiss or select control also keep it open. Closing reminders
            // resets eventsOpen so the next heartbeat redraws them. Clicks on the first
            // notification cell stop propagating there.
            writer.Write(@"helpdesk/helpdeskactions.aspx?action=notificationschecked');
        }
        else {
            eventsOpen = false;
            $(this).parent().find(id).hide();
        }
    });
$(document).on('click', function(e) {
    if ($(e.target).parent().attr('id') != 'notifications' && $(e.target).parent().parent().attr('id') != 'notifications' && !$(e.target).parent().hasClass('stoppropagation')) $('#notificationsdiv').hide();
    if ($(e.target).parent().attr('id') != 'unassignedtickets' && $(e.target).parent().parent().attr('id') != 'unassignedtickets' && !$(e.target).parent().hasClass('stoppropagation')) $('#unassignedticketsdiv').hide();
    if ($(e.target).parent().attr('id') != 'eventreminders' && $(e.target).parent().parent().attr('id') != 'eventreminders' && !$(e.target).hasClass('snoozeevent') && !$(e.target).hasClass('dismissevent') && !$(e.target).hasClass('snoozeselect') && !$(e.target).parent().hasClass('snoozeselect') && !$(e.target).parent().parent().hasClass('snoozeselect') && !$(e.target).parent().hasClass('snoozeevent') && !$(e.target).parent().hasClass('dismissevent')) {
        $('#eventremindersdiv').hide(); 
        eventsOpen = false;
    } 
});

$(document).on('mouseover', '.notificationcheck', function(e) {
    $(this).css({ '-ms-transform': 'scale(1.1,1.1)', '-webkit-transform': 'scale(1.1,1.1)', 'transform': 'scale(1.1,1.1)' });
});
$(document).on('mouseout', '.notificationcheck', function(e) {
    $(this).css({ '-ms-transform': 'scale(1,1)', '-webkit-transform': 'scale(1,1)', 'transform': 'scale(1,1)' });
});

$(document).on('click', '#notificationsdiv table tr td:nth-child(1)', function(e) {
        e.stopPropagation();
});

$(document).on('click', '.notificationcheck', function(e) {
        e.stopPropagation();
        e.preventDefault();
        var element = $(this);
        var id = '';
        element.parent().parent().find('.notificationhistoryid').each(function() {
            if (id != '') id += ',';
            id += $(this).html();
        });
        element.parent().parent().remove();
        $('#hvr').remove();
        $('#load').hide();              //remove hover info

        $.post('");
            writer.Write(prefix);
            // Clearing one notification joins the notificationhistoryid values in its row with
            // commas, removes the row and the hover info, then posts the ids. On success the new
            // count is data.AddedRows[0], and a count of zero or less hides both the badge and the
            // popup.
            writer.Write(@"helpdesk/HelpdeskActions2.aspx?action=checknotification', { id: id }, function(data) {
            data = JSON.parse(data);
            if (!data.Error) {
                var notificationCount  = data.AddedRows[0];
                $('#notifications span').html(notificationCount > 0 ? notificationCount : '');
                if(notificationCount <= 0) {
                    $('#notifications span').hide();
                    $('#notificationsdiv').hide();
                }

                $('#notifications > a img').attr('src', '");
            writer.Write(prefix);
            writer.Write(@"images/notification.png');
                $('#notificationsdiv').prev().find('span').html(notificationCount);
            }
        });
    });

$(document).on('click', '.snoozeevent', function(e) {
    e.preventDefault();
    e.stopPropagation();
    var id = $(this).attr('rel');
    var min = $(this).prev().val();
    $('.snoozeevent[rel=""' + id + '""]').closest('tr').remove();
    $('#load').hide();              //remove hover info
    $.post('");
            writer.Write(prefix);
            // Snooze posts the event id and the selected minutes, removes every row with that rel,
            // and recounts through setEventsAmount without waiting for the reply. Dismiss below
            // does the same through HelpdeskActions.aspx.
            writer.Write(@"helpdesk/HelpdeskActions2.aspx?action=snoozeevent', {eid:id, min:min});
    setEventsAmount();
    return false;
});
$(document).on('click', '.dismissevent', function(e) {
    e.preventDefault();
    e.stopPropagation();
    var id = $(this).attr('rel');
    $('.dismissevent[rel=""' + id + '""]').closest('tr').remove();
    $('#load').hide();              //remove hover info
    $.post('");
            writer.Write(prefix);
            // setEventsAmount sets the badge to the number of rows in the reminders table; at zero
            // it hides the badge and popup and repositions the arrows. The arrow function places
            // each arrow at the user block width plus a fixed offset, minus the UI flag value.
            writer.Write(@"helpdesk/HelpdeskActions.aspx?action=dismissevent', {eid:id});
    setEventsAmount();
    return false;
});
$(document).on('click', '#eventremindersdiv select', function(e) {
    e.preventDefault();
    e.stopPropagation();
});

function setEventsAmount() {
    $('#eventreminders span').html($('#eventremindersdiv table tr').length > 0 ? $('#eventremindersdiv table tr').length : '');
    if($('#eventremindersdiv table tr').length > 0) $('#eventreminders').css('visibility', '');
    else {
        $('#eventreminders span').css('display', 'none');
        setPositionRightMenuItemArrow();
        $('#eventremindersdiv').hide();
    }
}

function setPositionRightMenuItemArrow() {
    var userwidth = $('#userdetails').prev().width();
    $('#eventremindersdiv .rightmenuitemarrow').css({'right': userwidth + 104 - parseInt('");
            // Emits 5 with the modern UI, otherwise 0, inside a quoted string that parseInt reads
            // back. With userwidth 100 and the modern UI, the reminders arrow sits at 100 + 104 −
            // 5 = 199 px.
            writer.Write(modernUi ? 5 : 0);
            writer.Write(@"') + 'px'});
    $('#notificationsdiv .rightmenuitemarrow').css({'right': userwidth + 163 - parseInt('");
            writer.Write(modernUi ? 20 : 0);
            writer.Write(@"') + 'px'});
    $('#unassignedticketsdiv .rightmenuitemarrow').css({'right' : userwidth + 234 - parseInt('");
            // With the modern UI, the notifications and unassigned arrows shift by 20 and 25 px.
            writer.Write(modernUi ? 25 : 0);
            writer.Write(@"') + 'px'});
}

$(document).on('dragstart', '.btn, img:not(.ui-draggable):not(.draggable), .nextbtn, .prevbtn', function() {
        return false;
    });

$(document).on('click', '#gototicket', function(e) {
    e.preventDefault();
    StandardDialog('");
            writer.Write(prefix);
            // The ticket jump dialog posts to jumptoticket. On success, Emsg carries the ticket id
            // and the browser goes to ticket.aspx. Otherwise Emsg is shown as an error, appended
            // to an existing .verror in the button pane or prepended as a new one.
            writer.Write("helpdesk/HelpdeskActions.aspx?action=jumptoticket', '");
            writer.Write(Translate("Go to ticket nr"));
            writer.Write(@"', function (data) {
        var dat = JSON.parse(data);
        if (!dat.Error) {
            window.location = '");
            writer.Write(prefix);
            writer.Write(@"helpdesk/ticket.aspx?tid=' + dat.Emsg;
        }  
        else {
            $('.verror').html('');
            if ($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').length > 0) $('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html($('#DialogLoader').parent().find('.ui-dialog-buttonpane .verror').html() + '<span class=""rred"">' + dat.Emsg + '</span>');
            else $('#DialogLoader').parent().find('.ui-dialog-buttonpane').prepend('<div class=""verror"" data-cy=""errormessage""  style=""float: left;""><span class=""rred"">' + dat.Emsg + '</span><br></div>');
            return false;
        }
    });
});

$(document).on('click', '#clearallnotifications', function(e) {
    e.preventDefault();
    var ids = new Array();
    $(""#notificationsdiv table tr"").each(function(){ids.push($(this).find("".notificationhistoryid"").text());});
    $.post('");
            writer.Write(prefix);
            // Clear all posts the history ids of every row, then empties the list and lowers the
            // badge by the number of ids. Example: a badge of 12 with 5 rows leaves 7, and a
            // result of 0 or less shows the empty row instead. heartbeat then reloads the real
            // data.
            writer.Write(@"helpdesk/HelpdeskActions2.aspx?action=clearallnotifications', {ids: ids.join()}, function(){
        $('#notificationsdiv tr').remove();
        var count = parseInt($('#notifications span').text());
        if(count - ids.length <= 0){
            $('#notifications span').hide();
            $('#notificationsdiv table tbody').append('<tr><td style=""padding-left:5px""><div>");
            writer.Write(Translate("No notifications"));
            writer.Write(@".</div><\/td><\/tr>');
        }else{
            $('#notifications span').text(count - ids.length);
        }
        heartbeat();
    });
});

$(document).on('click', '.checkevent', function(e) {
    e.preventDefault();
    e.stopPropagation();
    var id = $(this).attr('data-id');
    var info = $(this).attr('data-info'); 
    $.post('");
            writer.Write(prefix);
            // Clearing a reminder posts the event id and the ReminderID from data-info. It removes
            // every eventRow holding a tick for that event and recounts without waiting for the
            // reply.
            writer.Write(@"helpdesk/HelpdeskActions2.aspx?action=checkevent', {eid:id, iid:info});
    $('.checkevent[data-id=""' + id + '""]').parents("".eventRow"").remove();
    $('#hvr').remove();
    $('#load').hide();              //remove hover info
    setEventsAmount();
});

$(document).on('click', '#inactiveagenterror a.btn', function(e) {
    e.preventDefault();
    $.post('");
            writer.Write(prefix);
            // Posts inactiveagenterror and removes the clicked button's parent element.
            writer.Write(@"helpdesk/HelpdeskActions2.aspx?action=inactiveagenterror');
    $(this).parent().remove();
});
");
        }
    }
}
