// A stand-in for IIS Windows authentication (the browser's Windows sign-in), which nginx and
// fastcgi-mono-server4 do not offer: every request is signed in as the Windows account named by the
// appSetting "WindowsAuthentication.User" ("DOMAIN\name"). Without that setting requests stay anonymous.
using System.Configuration;
using System.Security.Principal;
using System.Web;

namespace WindowsAuthentication
{
    public class WindowsAuthenticationModule : IHttpModule
    {
        public void Init(HttpApplication application)
        {
            application.AuthenticateRequest += (sender, e) =>
            {
                string account = ConfigurationManager.AppSettings["WindowsAuthentication.User"];
                if (!string.IsNullOrEmpty(account))
                    application.Context.User = new GenericPrincipal(new GenericIdentity(account, "Negotiate"), new string[0]);
            };
        }

        public void Dispose()
        {
        }
    }
}
