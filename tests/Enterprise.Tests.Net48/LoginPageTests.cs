using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Enterprise.Tests
{
    /// <summary>
    /// The sign-in page (login.aspx: 099's precompiled page on its code-behind and LS.WS.Login) of a site whose
    /// requests stay anonymous (SITE_USER empty), started beside the console site of the collection.
    /// </summary>
    [Collection(ConsoleSite.Collection)]
    public class LoginPageTests : IDisposable
    {
        private readonly ConsoleSite _site = new ConsoleSite(ConsoleSite.Port + 2, "");

        public void Dispose()
        {
            _site.Sql("UPDATE tsysConfig SET adminlogin = 0");
            _site.Dispose();
        }

        [Fact]
        public void TheDefaultUserButtonSignsTheVirtualAdminIn()
        {
            _site.Sql("UPDATE tsysConfig SET adminlogin = 1");
            var session = new CookieContainer();
            string form = _site.Fetch("/login.aspx", null, session);
            Assert.Contains("<span id=\"virtualadmin\">Built-in admin</span>", form);

            // The browser posts the form's hidden fields back with the clicked button.
            string post = string.Concat(Regex.Matches(form, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\"").Cast<Match>()
                .Select(m => m.Groups[1].Value + "=" + Uri.EscapeDataString(m.Groups[2].Value) + "&")) + "NameTextBox=&PasswordTextBox=&defaultuser=";
            var request = (HttpWebRequest)WebRequest.Create("http://127.0.0.1:" + (ConsoleSite.Port + 2) + "/login.aspx");
            request.CookieContainer = session;
            request.AllowAutoRedirect = false;
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            byte[] body = Encoding.UTF8.GetBytes(post);
            using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
            using (var response = (HttpWebResponse)request.GetResponse())
                Assert.Equal("/Default.aspx", response.Headers["Location"]);

            Assert.Contains("Built-in admin", _site.Fetch("/", null, session));
        }
    }
}
