using System;
using System.IO;
using System.Net;
using System.Text;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The helpdesk mail page's page methods (066's HelpdeskEmailActions.aspx.PageMethods.cs, posted as JSON to
    /// HelpdeskEmailActions.aspx/&lt;Method&gt; and served by Mono's script module) against the SQL Server stand-in.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class HelpdeskEmailMethodsTests
    {
        private readonly ConsoleSite _site;

        public HelpdeskEmailMethodsTests(ConsoleSite site)
        {
            _site = site;
        }

        /// <summary>The method's answer ("d" of its JSON).</summary>
        private static string Call(string method, string json)
        {
            var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + ConsoleSite.Port + "/configuration/HelpdeskEmail/HelpdeskEmailActions.aspx/" + method);
            request.Method = "POST";
            request.ContentType = "application/json; charset=utf-8";
            request.Timeout = 120000;
            request.AllowAutoRedirect = false;
            byte[] body = Encoding.UTF8.GetBytes(json);
            using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                Assert.Equal(HttpStatusCode.OK, response.StatusCode);
                return reader.ReadToEnd();
            }
        }

        private static string Template(string name) =>
            "{\"name\":\" " + name + " \",\"description\":\"New ticket\",\"art\":7,\"templatetext\":\"<p>Hello</p>\",\"defaulttemplate\":1," +
            "\"nostates\":\"" + name + "\",\"notypes\":\"2\",\"nopriorities\":\"3\",\"sendToCustomer\":true,\"sendToAssignedFromTeam\":false," +
            "\"createCcForCustomer\":\"a@console.test\",\"createCcForTeams\":\"\",\"createCcForCustomField\":\"\",\"updateCcForCustomer\":\"\"," +
            "\"updateCcForTeams\":\"\",\"updateCcForCustomField\":\"\",\"closeCcForCustomer\":\"\",\"closeCcForTeams\":\"\",\"closeCcForCustomField\":\"\"," +
            "\"assignCcForAgent\":\"\",\"assignCcForTeams\":\"4\",\"assignCcForCustomField\":\"\"}";

        [Fact]
        public void ANotificationTemplateIsStoredAndASecondDefaultForTheSameTicketsRefused()
        {
            string name = "Notify " + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                Assert.Equal("{\"d\":\"\"}", Call("AddNotificationTemplate", Template(name)));
                Assert.Equal(name + "/7/1/1/a@console.test/4", _site.Sql("SELECT CONCAT(name, '/', art, '/', defaulttemplate, '/', CAST(sendtocustomer AS int), '/', createccforcustomer, '/', assignccforteams) FROM template WHERE nostates = @p0", name));

                Assert.Contains("There is already a template", Call("AddNotificationTemplate", Template(name)));
                Assert.Equal(1, _site.Sql("SELECT COUNT(*) FROM template WHERE nostates = @p0", name));

                // Deleted, it no longer stands in the way.
                Call("DeleteTemplate", "{\"templateid\":" + _site.Sql("SELECT id FROM template WHERE nostates = @p0", name) + "}");
                Assert.Equal("{\"d\":\"\"}", Call("AddNotificationTemplate", Template(name)));
                Assert.Equal(2, _site.Sql("SELECT COUNT(*) FROM template WHERE nostates = @p0", name));
            }
            finally
            {
                _site.Sql("DELETE FROM template WHERE nostates = @p0", name);
            }
        }

        [Fact]
        public void AnAutomaticCloseRuleIsStoredEditedAndDeleted()
        {
            string tag = "close " + Guid.NewGuid().ToString("N").Substring(0, 8);
            string rule = "\"nrOfDays\":{0},\"actionOnUnfilled\":1,\"showTobeClosedTag\":\"{1}\",\"closeTicketTag\":\"#close\",\"message1\":\"Closing soon\"," +
                "\"message2\":\"Closed\",\"htmlMessage1\":false,\"htmlMessage2\":true,\"nostates\":\"1,2\",\"notypes\":\"3\"";
            try
            {
                Call("AddAutomaticCloseRule", "{" + string.Format(rule, 5, tag) + "}");
                object id = _site.Sql("SELECT id FROM emailautomaticclose WHERE showtobeclosedtag = @p0", tag);
                Assert.Equal("5/1/1,2/0/1", _site.Sql("SELECT CONCAT(nrofdays, '/', actiononunfilled, '/', nostates, '/', CAST(htmlmessage1 AS int), '/', CAST(htmlmessage2 AS int)) FROM emailautomaticclose WHERE id = @p0", id));

                Call("EditAutomaticCloseRule", "{\"id\":" + id + "," + string.Format(rule, 9, tag) + "}");
                Assert.Equal(9, _site.Sql("SELECT nrofdays FROM emailautomaticclose WHERE id = @p0", id));

                Call("DeleteAutomaticCloseRule", "{\"id\":" + id + "}");
                Assert.Equal(true, _site.Sql("SELECT deleted FROM emailautomaticclose WHERE id = @p0", id));
            }
            finally
            {
                _site.Sql("DELETE FROM emailautomaticclose WHERE showtobeclosedtag = @p0", tag);
            }
        }

        [Fact]
        public void AMovedAccountTakesThePlaceOfTheAccountThereWhichTakesItsPlace()
        {
            string mark = "move-" + Guid.NewGuid().ToString("N").Substring(0, 8) + "@console.test";
            int place = 700000000 + new Random().Next(1000000) * 2;
            string insert = "INSERT INTO emailaccount (email, order_) VALUES (@p0, @p1); SELECT SCOPE_IDENTITY()";
            int first = Convert.ToInt32(_site.Sql(insert, mark, place));
            int second = Convert.ToInt32(_site.Sql(insert, mark, place + 1));
            try
            {
                Call("MoveEmailProtocol", "{\"id\":" + first + ",\"position1\":" + place + ",\"position2\":" + (place + 1) + "}");
                Assert.Equal(place + 1, _site.Sql("SELECT order_ FROM emailaccount WHERE id = @p0", first));
                Assert.Equal(place, _site.Sql("SELECT order_ FROM emailaccount WHERE id = @p0", second));
            }
            finally
            {
                _site.Sql("DELETE FROM emailaccount WHERE email = @p0", mark);
            }
        }
    }
}
