using System;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The asset dashboard's widget pages (on their LS.Widgets dispatchers): the bookmarks widget
    /// at its control's Path saves the posted rows as its state (a row without a link dropped) and lists them. The
    /// dashboard's script puts, moves and deletes a widget through WidgetHandler.aspx (rows of tsysWebTabControls).
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class DashboardWidgetsTests
    {
        private readonly ConsoleSite _site;

        public DashboardWidgetsTests(ConsoleSite site)
        {
            _site = site;
        }

        [Fact]
        public void TheBookmarksWidgetSavesAndListsThePostedLinks()
        {
            string mark = Guid.NewGuid().ToString("N").Substring(0, 8);
            string path = "/" + _site.Sql("SELECT Path FROM tsysWebControls WHERE ControlID = 22");
            int id = Convert.ToInt32(_site.Sql("INSERT INTO tsysWebTabControls (TabID, ControlID, RowID, ColumnID, state) VALUES (0, 22, 1, 1, ''); SELECT SCOPE_IDENTITY()"));
            try
            {
                _site.Fetch(path + "?TabControlID=" + id + "&SaveState=1", "nrBookmarks=2&title1=Site+" + mark + "&link1=http%3A%2F%2Fsite.example%2F" + mark + "&title2=Gone+" + mark);
                string page = _site.Fetch(path + "?TabControlID=" + id);
                Assert.Contains("<a href=\"http://site.example/" + mark + "\" target=\"_blank\">Site " + mark + "</a>", page);
                Assert.DoesNotContain("Gone " + mark, page);
                Assert.Contains("name=\"nrBookmarks\" value=\"1\"", page);
            }
            finally
            {
                _site.Sql("DELETE FROM tsysWebTabControls WHERE TabControlID = @p0", id);
            }
        }

        [Fact]
        public void TheDashboardPutsMovesAndDeletesAWidget()
        {
            string[] put = _site.Fetch("/WidgetHandler.aspx?action=GetWidgets&ID=22&tabID=0&column=2").Split('|');
            int id = int.Parse(put[0]);
            try
            {
                Assert.Equal("/Widgets/Bookmarks.aspx", put[4]);
                Assert.Equal("22 2 1", _site.Sql("SELECT CONCAT(ControlID, ' ', ColumnID, ' ', RowID) FROM tsysWebTabControls WHERE TabControlID = @p0 AND TabID = 0", id));
                _site.Fetch("/WidgetHandler.aspx?action=Sort&ID=" + id + "&row=3&column=1");
                Assert.Equal("1 3", _site.Sql("SELECT CONCAT(ColumnID, ' ', RowID) FROM tsysWebTabControls WHERE TabControlID = @p0", id));
                _site.Fetch("/WidgetHandler.aspx?action=DeleteWidgets&ID=" + id);
                Assert.Null(_site.Sql("SELECT TabControlID FROM tsysWebTabControls WHERE TabControlID = @p0", id));
            }
            finally
            {
                _site.Sql("DELETE FROM tsysWebTabControls WHERE TabControlID = @p0", id);
            }
        }

        [Fact]
        public void TheChartWidgetSavesItsSettingsWithAnEmptyShowTop()
        {
            string path = "/" + _site.Sql("SELECT Path FROM tsysWebControls WHERE ControlID = 21");
            int id = Convert.ToInt32(_site.Sql("INSERT INTO tsysWebTabControls (TabID, ControlID, RowID, ColumnID, state) VALUES (0, 21, 1, 1, ''); SELECT SCOPE_IDENTITY()"));
            try
            {
                _site.Fetch(path + "?TabControlID=" + id + "&SaveState=1", "report=web50repChartAssetSum&charttype=Column&txtheight=auto&txtshowtop=&drplegendposition=e");
                Assert.Contains("<chartreport>web50repChartAssetSum</chartreport>", Convert.ToString(_site.Sql("SELECT state FROM tsysWebTabControls WHERE TabControlID = @p0", id)));
            }
            finally
            {
                _site.Sql("DELETE FROM tsysWebTabControls WHERE TabControlID = @p0", id);
            }
        }

        [Fact]
        public void TheTimeChartWidgetDrawsAReportForAUserWhoIsNoAgent()
        {
            // The admin, who is no agent, saves a time chart of a report whose one date is now, over today.
            string mark = Guid.NewGuid().ToString("N").Substring(0, 8);
            string report = "web50timechart" + mark;
            string path = "/" + _site.Sql("SELECT Path FROM tsysWebControls WHERE ControlID = 47");
            _site.Sql("INSERT INTO tsysDBobjects (DBobjName, Displayname, Query) VALUES (@p0, @p1, 'SELECT GETDATE() AS Date')", report, "Timechart: Now " + mark);
            int id = Convert.ToInt32(_site.Sql("INSERT INTO tsysWebTabControls (TabID, ControlID, RowID, ColumnID, state) VALUES (0, 47, 1, 1, ''); SELECT SCOPE_IDENTITY()"));
            try
            {
                string page = _site.Fetch(path + "?TabControlID=" + id + "&SaveState=1", "report=" + report + "&charttype=Column&txtheight=auto&standardTimeRange=2&drplegendposition=ne");
                Assert.DoesNotContain("widgeterror", page);
                Assert.Contains("<div class=\"widgettitle\">Now " + mark + "</div>", page);
            }
            finally
            {
                _site.Sql("DELETE FROM tsysWebTabControls WHERE TabControlID = @p0; DELETE FROM tsysDBobjects WHERE DBobjName = @p1", id, report);
            }
        }
    }
}
