using System;
using System.Web;
using System.Data;
using System.Web.UI;
using LS.Exceptions;
using LS.WS.Exclude;
using LS.Models;

namespace LS.CF
{
    public class ServerOptionsActions
    {
        public ServerOptionsActions() { }

        /// <summary>
        /// Dispatches on the "action" request value. A request without it throws when ToLower is
        /// called.
        /// </summary>
        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;

            string action = context.Request["action"].ToLower();

            if (action == "testproxypasshash")
            {
                TestProxyPassHash();
            }
        }

        /// <summary>
        /// Writes "1" as Emsg when no action is needed: the proxy is off, the password is empty, or
        /// its stored key hash matches the current application encryption hash. Otherwise it writes
        /// "0". Failures return Error=true with the exception message.
        /// </summary>
        private static void TestProxyPassHash()
        {
            // Msg values
            // 0 Proxy password not hashed
            // 1 Proxy password hashed
            JsReturnObject rObj = new JsReturnObject();
            DataTable servers;
            HttpContext context;
            Page currentPage = (Page)HttpContext.Current.Handler;
            context = HttpContext.Current;

            try
            {
                string servername = context.Request["server"];
                servers = DB.ExecuteDataset("SELECT ProxyPasswordKeyHash, proxyPassword, enableProxy FROM tsysASServers WHERE Servername = @p1",
                    DB.NewDBParameter("@p1", servername));

                // The conditions short-circuit in order, so the hash is only compared when the
                // proxy is enabled and a password is stored. An unknown server makes Rows[0]
                // throw, which lands in the catch.
                if (!(bool)servers.Rows[0]["enableProxy"] || servers.Rows[0]["proxyPassword"].ToString() == "" ||
                    servers.Rows[0]["ProxyPasswordKeyHash"].ToString() == ((CredentialEncryption)context.Application["CredentialEncryption"]).credentialEncryptionHash.ToString())
                {
                    rObj.Emsg = "1";
                }
                else
                {
                    rObj.Emsg = "0";
                }
            }
            catch (Exception ex)
            {
                rObj.Error = true;
                rObj.Emsg = ex.Message;

                // CustomException messages are meant for the user and are not written to the log
                // file. All other exceptions are logged.
                if (ex.GetType() != typeof(CustomException))
                {
                    ErrorLogging.LogToFile(ex, "");
                }
            }

            // The JSON is written after the try block, so a reply goes out whether or not an
            // exception was caught.
            currentPage.Response.Write(rObj.GetJson());
        }
    }
}
