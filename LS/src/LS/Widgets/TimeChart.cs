/*
 * Builds a time-series chart widget on an ASP.NET page. Load either saves the posted settings into
 * the page's XML State and then draws the chart, or loads the saved State and then draws it.
 * Either way ShowWidget reads its settings only from State, not from the request. ShowWidget lists
 * the chart reports the user's roles allow and turns the saved time range into a start and end
 * date. It runs the chosen report's stored query once to learn its column count, then wraps that
 * query in grouping SQL whose bucket size follows the span. The grouped rows become a dictionary
 * of bucket labels to series values, returned through ref parameters; ShowWidget reports failures
 * as text in error.
 */
using LS.Exceptions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Xml.Linq;
using Optimized = ag.O.Optimized;
using System.Globalization;


namespace LS.Widgets
{

    public static class TimeChart
    {
        /// <summary>
        /// Entry point for each request. Every argument is passed by ref, so the chart data, the
        /// options, the error text and the control settings written here or in ShowWidget are seen
        /// by the caller. The radio list is refilled on every call. When IsSaveState reports true,
        /// the posted values are written to State first, so ShowWidget draws from what was just
        /// saved.
        /// </summary>
        public static void Load(ref HtmlForm widgetForm, ref string myCount, ref string myUrl, ref string chartoptions, ref string charttypeselected, ref Dictionary<string, Dictionary<string, double>> data, ref string error, ref int height, ref string legendposition, ref bool showdata, ref bool showlegend, ref string title, ref CheckBox chkShowlegend, ref DropDownList drplegendposition, ref DropDownList report, ref TextBox txtheight, ref RadioButtonList charttype, ref DateTime startdate, ref DateTime enddate, ref TimeRange timeRange, ref CheckBox chkAverages, ref CheckBox chkTotals, ref int labelAngle)
        {
            var context = HttpContext.Current;
            var basePage = (BaseControl)HttpContext.Current.CurrentHandler;
            // The widget form posts back to the address given by the hosting page.
            widgetForm.Action = basePage.FormAction;
            // Both items are rebuilt each time, so the list never holds duplicates. The item
            // values "Column" and "Line" are the strings that ShowWidget later stores and
            // compares.
            charttype.Items.Clear();
            charttype.Items.Add(new ListItem("<img src=\"" + General.PathPrefix() + "images/chart_column.png" + "\" width=\"16\" height=\"16\" /> " + Tr.Do("Column"), "Column"));
            charttype.Items.Add(new ListItem("<img src=\"" + General.PathPrefix() + "images/chart_line.png" + "\" width=\"16\" height=\"16\" /> " + Tr.Do("Line"), "Line"));

            if (basePage.IsSaveState())
            {
                // A missing standardTimeRange field gives 0, which is TimeRange.Custom, so the
                // custom start and end dates are then parsed. A non-numeric value makes int.Parse
                // throw, and that exception leaves Load uncaught.
                timeRange = context.Request["standardTimeRange"] != null ? (TimeRange)int.Parse(context.Request["standardTimeRange"]) : 0;
                if (timeRange == TimeRange.Custom)
                {
                    try
                    {
                        // Dates are parsed with the user's own date format. Only a FormatException
                        // is caught here, so a missing field, which makes ParseExact throw
                        // ArgumentNullException, leaves Load.
                        startdate = DateTime.ParseExact(context.Request["startdate"], User.Current().DateFormat, CultureInfo.InvariantCulture);
                        // The end date is moved to the last tick of the chosen day, so the whole
                        // end day is included. For example, an end of 5 March becomes 5 March
                        // 23:59:59.9999999.
                        enddate = DateTime.ParseExact(context.Request["enddate"], User.Current().DateFormat, CultureInfo.InvariantCulture).AddDays(1).AddTicks(-1);
                    }
                    catch (FormatException)
                    {
                        // Both dates become DateTime.MinValue on a bad entry. ShowWidget checks
                        // for this value and shows the invalid-date error instead of querying.
                        startdate = DateTime.MinValue;
                        enddate = DateTime.MinValue;
                    }

                }
                // State is replaced as a whole on every save, so any element not added below is
                // gone after SaveState.
                basePage.State = new XElement("bc.State", "");
                // The report, chart type, height and legend position are taken straight from the
                // posted request fields. The three check boxes are read from the controls' Checked
                // values.
                basePage.State.Add(new XElement("chartreport", context.Request["report"]));
                basePage.State.Add(new XElement("charttype", context.Request["charttype"]));
                basePage.State.Add(new XElement("txtheight", context.Request["txtheight"]));
                // The dates are stored and read back with InvariantCulture.
                basePage.State.Add(new XElement("startdate", startdate.ToString(CultureInfo.InvariantCulture)));
                basePage.State.Add(new XElement("enddate", enddate.ToString(CultureInfo.InvariantCulture)));
                // The time range is stored as its integer value, matching the int.Parse in
                // ShowWidget.
                basePage.State.Add(new XElement("timerange", (int)timeRange));
                basePage.State.Add(new XElement("showlegend", chkShowlegend.Checked));
                basePage.State.Add(new XElement("average", chkAverages.Checked));
                basePage.State.Add(new XElement("totals", chkTotals.Checked));
                basePage.State.Add(new XElement("legendposition", HttpContext.Current.Request["drplegendposition"]));
                basePage.SaveState();

                // This runs only after SaveState, so the chart reflects the settings just
                // submitted.
                ShowWidget(ref chartoptions, ref charttypeselected, ref data, ref error, ref height, ref legendposition, ref showdata, ref showlegend, ref title, ref chkShowlegend, ref drplegendposition, ref report, ref txtheight, ref charttype, ref startdate, ref enddate, ref timeRange, ref chkAverages, ref chkTotals, ref labelAngle);
            }
            else
            {
                // On a normal view, the saved settings are loaded before ShowWidget reads
                // basePage.State.
                basePage.LoadState();
                ShowWidget(ref chartoptions, ref charttypeselected, ref data, ref error, ref height, ref legendposition, ref showdata, ref showlegend, ref title, ref chkShowlegend, ref drplegendposition, ref report, ref txtheight, ref charttype, ref startdate, ref enddate, ref timeRange, ref chkAverages, ref chkTotals, ref labelAngle);
            }

        }

        /// <summary>
        /// Computes everything the widget shows. It fills the report list from the user's roles,
        /// restores the controls from State, and derives the date range. It then runs the report
        /// query twice: first raw, to learn its column count, then wrapped in grouping SQL. Finally
        /// it turns the grouped rows into data. Every exception is caught at the end and turned
        /// into the error text. Only exceptions other than CustomException are logged.
        /// </summary>
        private static void ShowWidget(ref string chartoptions, ref string charttypeselected, ref Dictionary<string, Dictionary<string, double>> data, ref string error, ref int height, ref string legendposition, ref bool showdata, ref bool showlegend, ref string title, ref CheckBox chkShowlegend, ref DropDownList drplegendposition, ref DropDownList report, ref TextBox txtheight, ref RadioButtonList charttype, ref DateTime startdate, ref DateTime enddate, ref TimeRange timeRange, ref CheckBox chkAverages, ref CheckBox chkTotals, ref int LabelAngle)
        {
            try
            {
                DataTable dataset;
                DataTable subDataset;
                string sql;
                string query;
                var basePage = (BaseControl)HttpContext.Current.CurrentHandler;
                var subReports = new DataTable();

                // The report choice depends on two roles. A user with both sees every object whose
                // name contains "timechart", including the timechartHD ones. Asset management
                // alone excludes timechartHD. Agent alone sees only timechartHD. A user with
                // neither role keeps an empty table and later gets the "No time chart reports
                // available" error.
                if (User.Current().IsInRole(LS.Enums.Permission.AccessAssetManagement) && User.Current().IsAgent())
                {
                    subReports = DB.ExecuteDataset("SELECT DBobjName, Displayname FROM tsysDBobjects WHERE DBobjName LIKE '%timechart%' order by Displayname asc", true);
                }
                else if (User.Current().IsInRole(LS.Enums.Permission.AccessAssetManagement))
                {
                    subReports = DB.ExecuteDataset("SELECT DBobjName, Displayname FROM tsysDBobjects WHERE DBobjName LIKE '%timechart%' AND DBobjName NOT LIKE '%timechartHD%' order by Displayname asc", true);
                }
                else if (User.Current().IsAgent())
                {
                    subReports = DB.ExecuteDataset("SELECT DBobjName, Displayname FROM tsysDBobjects WHERE DBobjName LIKE '%timechartHD%' order by Displayname asc", true);
                }

                // With no State, the list is bound and the controls get their defaults: auto
                // height, column chart, legend at "ne", today, and legend shown. The method then
                // returns with only a prompt in error and no chart data.
                if (basePage.State == null)
                {
                    error = Tr.Do("Please select a report to show.");
                    report.DataSource = subReports;
                    report.DataTextField = "DisplayName";
                    report.DataValueField = "DBObjName";
                    report.DataBind();
                    txtheight.Text = "auto";
                    charttype.SelectedValue = "Column";
                    drplegendposition.SelectedValue = "ne";
                    timeRange = TimeRange.Today;
                    chkShowlegend.Checked = true;
                    return;
                }
                else if (subReports.Rows.Count > 0)
                {
                    // The saved report name is reused below, both to select the list item and to
                    // look up the report row and its stored query.
                    var chartreport = basePage.State.Element("chartreport").Value;
                    report.DataSource = subReports;
                    report.DataTextField = "DisplayName";
                    report.DataValueField = "DbObjName";
                    report.DataBind();
                    report.SelectedValue = chartreport;

                    charttypeselected = basePage.State.Element("charttype").Value;
                    charttype.SelectedValue = charttypeselected;
                    txtheight.Text = basePage.State.Element("txtheight").Value;
                    // Boolean.Parse throws on anything other than "True" or "False", ignoring
                    // case. A failure here escapes to the outer catch and becomes the error text.
                    showlegend = Boolean.Parse(basePage.State.Element("showlegend").Value);
                    legendposition = basePage.State.Element("legendposition").Value;
                    chkShowlegend.Checked = showlegend;
                    drplegendposition.SelectedValue = legendposition;
                    // The time range and check boxes have their own fallback. If any of these
                    // elements is missing or unparsable, the widget shows today's data with
                    // averages and totals off.
                    try
                    {
                        timeRange = (TimeRange)int.Parse(basePage.State.Element("timerange").Value);
                        chkAverages.Checked = Boolean.Parse(basePage.State.Element("average").Value);
                        chkTotals.Checked = Boolean.Parse(basePage.State.Element("totals").Value);
                    }
                    catch
                    {
                        timeRange = TimeRange.Today;
                        chkAverages.Checked = false;
                        chkTotals.Checked = false;

                    }
                    // chartoptions is a jqPlot options fragment. A column chart adds the bar
                    // renderer; a line chart adds nothing, so the default line renderer is used.
                    if (charttypeselected.ToLower() == "column")
                    {
                        chartoptions = ",renderer:$.jqplot.BarRenderer";
                    }
                    else
                    {
                        chartoptions = "";
                    }

                    try
                    {
                        // "auto", in any case, and any value that int.Parse rejects both give a
                        // height of 300 pixels.
                        if (txtheight.Text.ToLowerInvariant() == "auto")
                        {
                            height = 300;
                        }
                        else
                        {
                            height = int.Parse(txtheight.Text);
                        }
                    }
                    catch (Exception)
                    {
                        height = 300;
                    }

                    // curdate is midnight today and curdatetime is now. Every range below is built
                    // from one or the other, so all of them use the same moment.
                    var curdate = DateTime.Today;
                    var curdatetime = DateTime.Now;

                    switch (timeRange)
                    {
                        case TimeRange.Custom:
                            try
                            {
                                // Custom dates were saved with InvariantCulture in Load and are
                                // read back the same way. If either fails to parse, both become
                                // MinValue, which leads to the invalid-date error further on.
                                startdate = DateTime.Parse(basePage.State.Element("startdate").Value, CultureInfo.InvariantCulture);
                                enddate = DateTime.Parse(basePage.State.Element("enddate").Value, CultureInfo.InvariantCulture);
                            }
                            catch (FormatException)
                            {
                                startdate = DateTime.MinValue;
                                enddate = DateTime.MinValue;
                            }
                            break;
                        case TimeRange.Last24Hours:
                            // The window covers 24 whole hours and ends with the current hour. For
                            // example, at 14:37:52 the start is yesterday 15:00:00 and the end is
                            // today 14:59:59. Any sub-second part of now is kept. The span is just
                            // under one day, so hourly buckets are used.
                            startdate = curdatetime.AddHours(-23).AddMinutes(curdatetime.Minute * -1).AddSeconds(curdatetime.Second * -1);
                            enddate = curdatetime.AddMinutes(curdatetime.Minute * -1).AddSeconds(curdatetime.Second * -1).AddHours(1).AddSeconds(-1);

                            break;
                        case TimeRange.Today:
                            // Today and Yesterday each run from midnight to the last tick of that
                            // day. The span is one day minus one tick, which picks hourly buckets
                            // and gives 24 labels from 00:00 to 23:00.
                            startdate = curdate;
                            enddate = curdate.AddDays(1).AddTicks(-1);
                            break;
                        case TimeRange.Yesterday:
                            startdate = curdate.AddDays(-1);
                            enddate = curdate.AddTicks(-1);
                            break;
                        case TimeRange.ThisWeek:
                            // The day of the week is shifted so that Monday is 0 and Sunday is 6.
                            // On a Sunday, startdate goes back 6 days. enddate is the last tick
                            // of Sunday.
                            var currentDayOfWeek = (Convert.ToInt32(curdate.DayOfWeek) + 6) % 7;
                            startdate = curdate.AddDays(0 - currentDayOfWeek);
                            enddate = curdate.AddDays(7 - currentDayOfWeek).AddTicks(-1);
                            break;
                        case TimeRange.Last7Days:
                            // The window covers seven calendar days, today included: six days back
                            // at midnight through the last tick of today. This yields seven daily
                            // buckets.
                            startdate = curdate.AddDays(-6);
                            enddate = curdate.AddDays(1).AddTicks(-1);
                            break;
                        case TimeRange.ThisMonth:
                            // For 17 March, currentDayOfMonth is 16, so the start is 1 March. The
                            // end is 17 March plus 31 - 1 - 16 = 14 days, which is 31 March, moved
                            // to its last tick.
                            var currentDayOfMonth = curdate.Day - 1;
                            startdate = curdate.AddDays(0 - currentDayOfMonth);
                            enddate = curdate.AddDays(DateTime.DaysInMonth(curdate.Year, curdate.Month) - 1 - currentDayOfMonth).AddDays(1).AddTicks(-1);
                            break;
                        case TimeRange.Last30Days:
                            // The window covers thirty calendar days, today included, which gives
                            // daily buckets.
                            startdate = curdate.AddDays(-29);
                            enddate = curdate.AddDays(1).AddTicks(-1);
                            break;
                        case TimeRange.ThisYear:
                            startdate = new DateTime(curdate.Year, 1, 1);
                            // The window runs from 1 January to the last tick of 31 December. In a
                            // leap year that is more than 365 days, but it ends before start plus
                            // one year, so datetest clamps it to just under 365 days. Either way
                            // the chart uses 12 monthly buckets.
                            enddate = new DateTime(curdate.Year, 12, 31).AddDays(1).AddTicks(-1);
                            break;
                        case TimeRange.Last12Months:
                            // For 17 March 2024, AddMonths(-11) gives 17 April 2023, and
                            // subtracting 15 days gives 2 April 2023. The end is the last tick of
                            // 31 March 2024. That span is one tick under 365 days, so it uses
                            // monthly buckets labelled Apr through Mar.
                            startdate = curdate.AddMonths(-11).AddDays(-1 * (curdate.Day - 2));
                            enddate = curdate.AddDays(DateTime.DaysInMonth(curdate.Year, curdate.Month) - curdate.Day).AddDays(1).AddTicks(-1);
                            break;
                        case TimeRange.PreviousYear:
                            startdate = new DateTime(curdate.Year - 1, 1, 1);
                            enddate = new DateTime(curdate.Year - 1, 12, 31).AddDays(1).AddTicks(-1);
                            break;
                        case TimeRange.Last5Years:
                            // The window runs from 1 January four years back to the end of this
                            // year, covering five calendar years. That span takes the yearly
                            // branch, which gives five labels.
                            startdate = new DateTime(curdate.Year - 4, 1, 1);
                            enddate = new DateTime(curdate.Year, 12, 31).AddDays(1).AddTicks(-1);
                            break;
                        default:
                            // For an unknown range value, start and end are both now. The span is
                            // then zero, so the chart gets one hourly bucket.
                            startdate = curdatetime;
                            enddate = curdatetime;
                            break;
                    }
                    // Single quotes are doubled because the name is placed in a DataTable.Select
                    // filter string. The row is looked up only among the reports this user's roles
                    // listed.
                    var subReport = Optimized.ArrayFirstOrDefault(subReports.Select("DbObjName='" + chartreport.Replace("'", "''") + "'"));
                    if (subReport == null)
                    {
                        // CustomException is not logged by the catch below; its message becomes
                        // the error text shown to the user.
                        throw new CustomException("This timechart no longer exists.", "");
                    }

                    // The shown title drops the first 11 characters of the display name. A shorter
                    // name makes Remove throw, and the catch turns that into the error text.
                    title = subReport["DisplayName"].ToString().Remove(0, 11);

                    // Both dates are MinValue only after a failed parse, so any real range passes
                    // this check.
                    if (startdate != DateTime.MinValue || enddate != DateTime.MinValue)
                    {
                        // The report's SQL text is read from the same objects table. If no row is
                        // found, ToString on the null result throws, and the catch reports it.
                        query = DB.ExecuteScalar("SELECT [Query] FROM tsysDBobjects WHERE DBobjName=@p1", DB.NewDBParameter("@p1", chartreport)).ToString();

                        if (User.Current().IsAgent())
                        {
                            // This first run matters only for its column count, which chooses the
                            // grouping SQL below. Agents get their agent ID, a team restriction
                            // flag (1 when they may see all tickets) and the date range as
                            // parameters.
                            dataset = DB.ExecuteDataset(query, true,
                                DB.NewDBParameter("@aid", User.Current().AgentID),
                                DB.NewDBParameter("@teamrestriction", User.Current().IsInRole(LS.Enums.Permission.AccessAllTickets) ? 1 : 0),
                                DB.NewDBParameter("@startdate", startdate),
                                DB.NewDBParameter("@enddate", enddate));
                        }
                        else
                        {
                            // Others run the stored text under the report rules, which throw
                            // when the user may not see a table it reads.
                            DB.CheckIfReportIsAllowed(query);
                            dataset = DB.ExecuteDataset(query, false);
                        }

                        // A span longer than 365 days that still ends within one year of its
                        // start, such as a leap year, is treated as just under 365 days.
                        var datetest = (enddate - startdate).Ticks > 315360000000000 && startdate.AddYears(1) > enddate ? new TimeSpan(315360000000000 - 1) : enddate - startdate;
                        //days devive the difference in ticks by 864000000000 to get amount of days.
                        sql = "";
                        // The column count sets the report's shape. The grouping SQL reads a Date
                        // column in every case, plus Name with two or more columns, and a numeric
                        // Value with three. One or two columns count rows per bucket; three
                        // average Value per bucket and name.
                        if (dataset.Columns.Count == 1)
                        {
                            // In seconds-based terms, 864000000000 ticks is one day,
                            // 26784000000000 is 31 days and 315360000000000 is 365 days. In this
                            // one-column branch each upper bound is inclusive, so a span of
                            // exactly one day still uses hourly buckets.
                            if (datetest.Ticks <= 864000000000)
                            {

                                // dateadd(unit, datediff(unit, 0, Date), 0) cuts each date down to
                                // the start of its hour, day, month or year. Rows are then counted
                                // per cut-down date, and only dates inside the range are kept.
                                sql = "SELECT dateadd(hour, datediff(hour,0, results.Date),0) AS resultDate , COUNT(dateadd(hour, datediff(hour,0, results.Date),0)) AS Amount FROM  (" + query + ") AS results WHERE results.Date BETWEEN @startdate AND @enddate GROUP BY dateadd(hour, datediff(hour,0, results.Date),0)";
                            }
                            else if (datetest.Ticks > 864000000000 && datetest.Ticks <= 26784000000000)
                            {
                                sql = "SELECT dateadd(DAY,0, datediff(day,0, results.Date)) AS resultDate , COUNT(dateadd(DAY,0, datediff(day,0, results.Date))) AS Amount FROM  (" + query + ") AS results WHERE results.Date BETWEEN @startdate AND @enddate GROUP BY dateadd(DAY,0, datediff(day,0, results.Date))";
                            }
                            else if (datetest.Ticks > 26784000000000 && datetest.Ticks <= 315360000000000)
                            {
                                sql = "SELECT dateadd(month, datediff(month,0, results.Date),0) AS resultDate , COUNT(dateadd(month, datediff(month,0, results.Date),0)) AS Amount FROM  (" + query + ") AS results WHERE results.Date BETWEEN @startdate AND @enddate GROUP BY dateadd(month, datediff(month,0, results.Date),0)";
                            }
                            else if (datetest.Ticks > 315360000000000)
                            {
                                sql = "SELECT dateadd(year, datediff(year,0, results.Date),0) AS resultDate , COUNT(dateadd(year, datediff(year,0, results.Date),0)) AS Amount FROM  (" + query + ") AS results WHERE results.Date BETWEEN @startdate AND @enddate GROUP BY dateadd(year, datediff(year,0, results.Date),0)";
                            }
                            // Totals turns the per-bucket counts into one SUM row. Averages then
                            // wraps whatever sql holds, so with both checked the average is taken
                            // over that single total row.
                            if (chkTotals.Checked)
                            {
                                sql = "SELECT SUM(Amount) AS Amount FROM (" + sql + ") AS Totals";
                            }
                            if (chkAverages.Checked)
                            {
                                sql = "SELECT AVG(Amount) AS Average FROM (" + sql + ") AS Averages";
                            }
                        }
                        else if (dataset.Columns.Count == 2)
                        {
                            // For two and three columns, each lower bound is inclusive instead.
                            // The bucket choice here, and in the result loops below, therefore
                            // matches the one-column branch except at exact boundaries.
                            if (datetest.Ticks < 864000000000)
                            {
                                sql = "SELECT dateadd(hour, datediff(hour,0, results.Date),0) AS resultDate, results.Name, COUNT(dateadd(hour, datediff(hour,0, results.Date),0)) AS Amount FROM  (" + query + ") AS results WHERE results.Date BETWEEN @startdate AND @enddate GROUP BY dateadd(hour, datediff(hour,0, results.Date),0), results.Name";
                            }
                            else if (datetest.Ticks >= 864000000000 && datetest.Ticks < 26784000000000)
                            {
                                sql = "SELECT dateadd(DAY,0, datediff(day,0, results.Date)) AS resultDate, results.Name, COUNT(dateadd(DAY,0, datediff(day,0, results.Date))) AS Amount FROM  (" + query + ") AS results WHERE results.Date BETWEEN @startdate AND @enddate GROUP BY dateadd(DAY,0, datediff(day,0, results.Date)), results.Name";
                            }
                            else if (datetest.Ticks >= 26784000000000 && datetest.Ticks < 315360000000000)
                            {
                                sql = "SELECT dateadd(month, datediff(month,0, results.Date),0) AS resultDate, results.Name , COUNT(dateadd(month, datediff(month,0, results.Date),0)) AS Amount FROM  (" + query + ") AS results WHERE results.Date BETWEEN @startdate AND @enddate GROUP BY dateadd(month, datediff(month,0, results.Date),0) , results.Name";
                            }
                            else
                            {
                                sql = "SELECT dateadd(year, datediff(year,0, results.Date),0) AS resultDate, results.Name, COUNT(dateadd(year, datediff(year,0, results.Date),0)) AS Amount FROM  (" + query + ") AS results WHERE results.Date BETWEEN @startdate AND @enddate GROUP BY dateadd(year, datediff(year,0, results.Date),0), results.Name";
                            }

                            if (chkTotals.Checked)
                            {
                                // With totals, the buckets fold into one sum per name, which
                                // returns the columns Name and Amount.
                                sql = "SELECT Name, SUM(Amount) AS Amount FROM (" + sql + ") AS Totals GROUP BY Name";
                            }
                            // With both checked, the per-name totals are averaged into one number.
                            // With averages alone, the names are averaged within each bucket,
                            // which returns the columns resultDate and Average.
                            if (chkAverages.Checked && chkTotals.Checked)
                            {
                                sql = "SELECT AVG(Amount) AS Average FROM (" + sql + ") AS Averages";
                            }
                            else if (chkAverages.Checked)
                            {
                                sql = "SELECT [resultDate], AVG(Amount) AS Average FROM (" + sql + ") AS Averages GROUP BY [resultDate]";
                            }

                        }
                        else if (dataset.Columns.Count == 3)
                        {
                            if (datetest.Ticks < 864000000000)
                            {
                                // With three columns, each bucket holds the average of Value per
                                // name rather than a row count.
                                sql = "SELECT dateadd(hour, datediff(hour,0, results.Date),0) AS resultDate, results.Name, AVG(results.Value) As Amount FROM  (" + query + ") AS results WHERE results.Date BETWEEN @startdate AND @enddate GROUP BY dateadd(hour, datediff(hour,0, results.Date),0), results.Name";
                            }
                            else if (datetest.Ticks >= 864000000000 && datetest.Ticks < 26784000000000)
                            {
                                sql = "SELECT dateadd(DAY,0, datediff(day,0, results.Date)) AS resultDate, results.Name, AVG(results.Value) As Amount FROM  (" + query + ") AS results WHERE results.Date BETWEEN @startdate AND @enddate GROUP BY dateadd(DAY,0, datediff(day,0, results.Date)), results.Name";
                            }
                            else if (datetest.Ticks >= 26784000000000 && datetest.Ticks < 315360000000000)
                            {
                                sql = "SELECT dateadd(month, datediff(month,0, results.Date),0) AS resultDate, results.Name , AVG(results.Value) As Amount FROM  (" + query + ") AS results WHERE results.Date BETWEEN @startdate AND @enddate GROUP BY dateadd(month, datediff(month,0, results.Date),0) , results.Name";
                            }
                            else
                            {
                                sql = "SELECT dateadd(year, datediff(year,0, results.Date),0) AS resultDate, results.Name, AVG(results.Value) As Amount FROM  (" + query + ") AS results WHERE results.Date BETWEEN @startdate AND @enddate GROUP BY dateadd(year, datediff(year,0, results.Date),0), results.Name";
                            }

                            // Totals and averages wrap the SQL in the same way as in the
                            // two-column branch, so they give the same result shapes.
                            if (chkTotals.Checked)
                            {
                                sql = "SELECT Name, SUM(Amount) AS Amount FROM (" + sql + ") AS Totals GROUP BY Name";
                            }
                            if (chkAverages.Checked && chkTotals.Checked)
                            {
                                sql = "SELECT AVG(Amount) AS Average FROM (" + sql + ") AS Averages";
                            }
                            else if (chkAverages.Checked)
                            {
                                sql = "SELECT [resultDate], AVG(Amount) AS Average FROM (" + sql + ") AS Averages GROUP BY [resultDate]";
                            }
                        }
                        // Parameters are passed the same way as for the first run of the report
                        // query. For non-agents, whose report text was checked above, only the
                        // range is passed.
                        if (User.Current().IsAgent())
                        {
                            // The final run uses the same parameters as the first. Every wrapped
                            // query filters on @startdate and @enddate, so those two are always
                            // bound.
                            subDataset = DB.ExecuteDataset(sql, true,
                                DB.NewDBParameter("@aid", User.Current().AgentID),
                                DB.NewDBParameter("@teamrestriction", User.Current().IsInRole(LS.Enums.Permission.AccessAllTickets) ? 1 : 0),
                                DB.NewDBParameter("@startdate", startdate),
                                DB.NewDBParameter("@enddate", enddate));
                        }
                        else
                        {
                            subDataset = DB.ExecuteDataset(sql, false,
                                DB.NewDBParameter("@startdate", startdate),
                                DB.NewDBParameter("@enddate", enddate));
                        }

                        // data is replaced here, so values from an earlier call never survive. If
                        // any step after this throws, the dictionary stays partly filled and error
                        // is set.
                        data = new Dictionary<string, Dictionary<string, double>>();

                        // A first column named resultDate means the result is still a time series,
                        // either with no wrapping or with averages alone. Totals, or both boxes,
                        // change the shape and go to the later branches instead.
                        if (subDataset.Columns[0].ColumnName == "resultDate")
                        {
                            // This list of names is used directly by the yearly loop. The other
                            // loops rebuild the same list on each step.
                            var legends = subDataset.AsEnumerable().Select(row => row[1].ToString()).Distinct().ToList();

                            if (datetest.Ticks < 864000000000)
                            {
                                // There is one entry per hour from start to end. For Today that is
                                // 24 entries, labelled 00:00 to 23:00. Rows are matched on the
                                // hour of day only, and the first match wins. A missing hour gets
                                // 0 for each name.
                                for (var tempDT = startdate; tempDT <= enddate; tempDT = tempDT.AddHours(1))
                                {
                                    var quantities = new Dictionary<string, double>();
                                    if (subDataset.Columns.Count == 3)
                                    {
                                        legends = subDataset.AsEnumerable().Select(row => row[1].ToString()).Distinct().ToList();
                                        foreach (var leg in legends)
                                        {
                                            var results = subDataset.AsEnumerable().Where(row => row[1].ToString() == leg && ((DateTime)row[0]).Hour == tempDT.Hour).Select(x => double.Parse(x[2].ToString()));
                                            var results2 = results.Count() != 0 ? results.First() : 0;
                                            quantities.Add(leg, results2);
                                        }
                                    }
                                    else if (subDataset.Columns.Count == 2)
                                    {
                                        // Two result columns come from a one-column report without
                                        // wrapping, or from averages alone. Either way the single
                                        // series is labelled "Count".
                                        var results = subDataset.AsEnumerable().Where(row => ((DateTime)row[0]).Hour == tempDT.Hour).Select(x => double.Parse(x[1].ToString()));
                                        var results2 = results.Count() != 0 ? results.First() : 0;
                                        quantities.Add("Count", results2);
                                    }
                                    // Dictionary.Add throws on a repeated key. Under one day, each
                                    // hour label appears once.
                                    data.Add(tempDT.ToString("HH:mm"), quantities);
                                }
                            }
                            else if (datetest.Ticks >= 864000000000 && datetest.Ticks < 26784000000000)
                            {
                                // There is one entry per day. Rows are matched on the day of the
                                // month only, so a row is found by day number rather than by full
                                // date.
                                for (var tempDT = startdate; tempDT <= enddate; tempDT = tempDT.AddDays(1))
                                {
                                    var quantities = new Dictionary<string, double>();
                                    if (subDataset.Columns.Count == 3)
                                    {
                                        legends = subDataset.AsEnumerable().Select(row => row[1].ToString()).Distinct().ToList();
                                        foreach (var leg in legends)
                                        {
                                            var results = subDataset.AsEnumerable().Where(row => row[1].ToString() == leg && ((DateTime)row[0]).Day == tempDT.Day).Select(x => double.Parse(x[2].ToString()));
                                            var results2 = results.Count() != 0 ? results.First() : 0;
                                            quantities.Add(leg, results2);
                                        }
                                    }
                                    else if (subDataset.Columns.Count == 2)
                                    {
                                        var results = subDataset.AsEnumerable().Where(row => ((DateTime)row[0]).Day == tempDT.Day).Select(x => double.Parse(x[1].ToString()));
                                        var results2 = results.Count() != 0 ? results.First() : 0;
                                        quantities.Add("Count", results2);
                                    }
                                    // A ThisWeek chart is labelled with day names, Monday to
                                    // Sunday. Other daily charts use the user's date format.
                                    if (timeRange == TimeRange.ThisWeek)
                                    {
                                        data.Add(tempDT.DayOfWeek.ToString(), quantities);
                                    }
                                    else
                                    {
                                        data.Add(tempDT.ToString(User.Current().DateFormat), quantities);
                                    }
                                }
                            }
                            else if (datetest.Ticks >= 26784000000000 && datetest.Ticks < 315360000000000)
                            {
                                // There is one entry per month, labelled with the short month
                                // name. Rows are matched on month number only. Ranges under 365
                                // days give at most 12 distinct labels.
                                for (var tempDT = startdate; tempDT <= enddate; tempDT = tempDT.AddMonths(1))
                                {
                                    var quantities = new Dictionary<string, double>();
                                    if (subDataset.Columns.Count == 3)
                                    {
                                        legends = subDataset.AsEnumerable().Select(row => row[1].ToString()).Distinct().ToList();
                                        foreach (var leg in legends)
                                        {
                                            var results = subDataset.AsEnumerable().Where(row => row[1].ToString() == leg && ((DateTime)row[0]).Month == tempDT.Month).Select(x => double.Parse(x[2].ToString()));
                                            var results2 = results.Count() != 0 ? results.First() : 0;
                                            quantities.Add(leg, results2);
                                        }
                                    }
                                    else if (subDataset.Columns.Count == 2)
                                    {
                                        var results = subDataset.AsEnumerable().Where(row => ((DateTime)row[0]).Month == tempDT.Month).Select(x => double.Parse(x[1].ToString()));
                                        var results2 = results.Count() != 0 ? results.First() : 0;
                                        quantities.Add("Count", results2);
                                    }
                                    data.Add(tempDT.ToString("MMM"), quantities);
                                }
                            }
                            else
                            {
                                // There is one entry per year, labelled yyyy. With two columns the
                                // series is named "Amount" here, not "Count".
                                for (var tempDT = startdate; tempDT <= enddate; tempDT = tempDT.AddYears(1))
                                {
                                    var quantities = new Dictionary<string, double>();
                                    if (subDataset.Columns.Count == 3)
                                    {
                                        foreach (var leg in legends)
                                        {
                                            var results = subDataset.AsEnumerable().Where(row => row[1].ToString() == leg && ((DateTime)row[0]).Year == tempDT.Year).Select(x => double.Parse(x[2].ToString()));
                                            var results2 = results.Count() != 0 ? results.First() : 0;
                                            quantities.Add(leg, results2);
                                        }
                                    }
                                    else if (subDataset.Columns.Count == 2)
                                    {
                                        var results = subDataset.AsEnumerable().Where(row => ((DateTime)row[0]).Year == tempDT.Year).Select(x => double.Parse(x[1].ToString()));
                                        var results2 = results.Count() != 0 ? results.First() : 0;
                                        quantities.Add("Amount", results2);
                                    }
                                    data.Add(tempDT.ToString("yyyy"), quantities);
                                }
                            }
                        }
                        else if (subDataset.Columns.Count == 2)
                        {
                            // A two-column result that is not a time series is a per-name total.
                            // It becomes a single category, labelled with the date range, holding
                            // one value per name.
                            var quantities = new Dictionary<string, double>();

                            foreach (var leg in subDataset.AsEnumerable().Select(row => row[0].ToString()).Distinct().ToList())
                            {
                                var results = subDataset.AsEnumerable().Where(row => row[0].ToString() == leg).Select(x => double.Parse(x[1].ToString()));
                                var results2 = results.Count() != 0 ? results.First() : 0;
                                quantities.Add(leg, results2);
                            }

                            // If start and end format the same, the label is one date; otherwise
                            // it is "start - end". For example, Today gives just today's date, and
                            // Last7Days gives two dates joined by " - ".
                            var singleDate = startdate.ToString(User.Current().DateFormat) == enddate.ToString(User.Current().DateFormat) ? startdate.ToString(User.Current().DateFormat) : startdate.ToString(User.Current().DateFormat) + " - " + enddate.ToString(User.Current().DateFormat);
                            data.Add(singleDate, quantities);
                            // LabelAngle is passed back to the caller for the axis labels whenever
                            // the chart shows a single category.
                            LabelAngle = -360;
                        }
                        else if (subDataset.Columns.Count == 1)
                        {
                            var quantities = new Dictionary<string, double>();
                            // SUM and AVG over no rows still return one row holding NULL. That
                            // NULL gives an empty string, so no entry is added and data stays
                            // empty.
                            if (subDataset.AsEnumerable().First()[0].ToString() != "")
                            {
                                var results = double.Parse(subDataset.AsEnumerable().First()[0].ToString());

                                // determining which value should be used.
                                if (chkAverages.Checked && chkTotals.Checked)
                                {
                                    quantities.Add("Average of Totals", results);
                                }
                                else if (chkAverages.Checked)
                                {
                                    quantities.Add("Average", results);

                                }
                                else if (chkTotals.Checked)
                                {

                                    quantities.Add("Total", results);
                                }

                                var singleDate = startdate.ToString(User.Current().DateFormat) == enddate.ToString(User.Current().DateFormat) ? startdate.ToString(User.Current().DateFormat) : startdate.ToString(User.Current().DateFormat) + " - " + enddate.ToString(User.Current().DateFormat);
                                data.Add(singleDate, quantities);
                                LabelAngle = -360;
                            }
                        }
                    }
                    else
                    {
                        error = Tr.Do("Start and/or enddate are invalid") + ".";
                        return;
                    }

                    // With no rows after grouping, the legend is hidden.
                    if (subDataset.Rows.Count == 0)
                    {
                        showlegend = false;
                    }
                    else
                    {
                        subDataset.AsEnumerable().CopyToDataTable();
                    }
                }
                else
                {
                    // This is reached when State exists but the user's roles listed no chart
                    // reports.
                    error = Tr.Do("No time chart reports available");
                }

            }
            catch (Exception ex)
            {
                // CustomException messages go to the user without being logged; every other
                // exception is written to the log file first. Both kinds end up in error, so the
                // exception never leaves the method.
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
                error = ex.Message;
            }
        }

        /// <summary>
        /// The integer values are stored in State and posted as standardTimeRange, so they must
        /// stay stable. The value 0, Custom, is also what Load uses when no range was posted.
        /// </summary>
        public enum TimeRange
        {
            Custom = 0,
            Last24Hours = 1,
            Today = 2,
            Yesterday = 3,
            ThisWeek = 4,
            Last7Days = 5,
            ThisMonth = 6,
            Last30Days = 7,
            ThisYear = 8,
            Last12Months = 9,
            PreviousYear = 10,
            Last5Years = 11
        }

    }



}
