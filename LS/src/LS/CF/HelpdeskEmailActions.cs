using System.Data;
using System.Web;
using LS.WS.Exclude;

namespace LS.CF
{
    /// <summary>
    /// The helpdesk mail accounts' actions. The accounts are polled and sent through by the scanning service's mail
    /// code, which writes each account's last incoming and outgoing error (its EmailError numbers) to
    /// zp.helpdeskEmailAccounts; the console tests an account by what the service last met.
    /// </summary>
    public static partial class HelpdeskEmailActions
    {
        /// <summary>The service's EmailError numbers that mean the account's credentials were refused.</summary>
        private static readonly int[] CredentialErrors = { 6, 15, 22 };

        /// <summary>
        /// One row per account (all for accountId "-1", else that account; only the failing ones when onlyErrors):
        /// name | incoming server (encoded) | outgoing server (encoded) | account id | error count | errors (encoded) |
        /// "1" when a password was refused. Each error shows as a placeholder with its number.
        /// </summary>
        public static JsReturnObject TestEmailAccounts(bool onlyErrors, string accountId)
        {
            JsReturnObject result = new JsReturnObject();
            DataTable accounts = DB.ExecuteDataset(@"SELECT AccountId, DisplayName, Server, PortIncoming, SMTPServer, Port, NoIncoming, NoOutgoing, LastIncomingError, LastOutgoingError
                FROM zp.helpdeskEmailAccounts WHERE @id = -1 OR AccountId = @id ORDER BY DisplayName", DB.NewDBParameter("@id", int.Parse(accountId)));
            foreach (DataRow r in accounts.Rows)
            {
                int errors = 0;
                bool passwordError = false;
                string text = "";
                foreach (string column in new[] { "LastIncomingError", "LastOutgoingError" })
                {
                    // 0 (NoError) and 1 (None) are the service's answers of an account that works.
                    int code = r[column] == System.DBNull.Value ? 0 : System.Convert.ToInt32(r[column]);
                    if (code > 1)
                    {
                        errors++;
                        passwordError |= System.Array.IndexOf(CredentialErrors, code) >= 0;
                        text += (text == "" ? "" : " ") + "[lost: mail error " + code + "]";
                    }
                }
                if (onlyErrors && errors == 0)
                {
                    continue;
                }
                result.AddedRows.Add(new[] {
                    r["DisplayName"].ToString(),
                    (bool)r["NoIncoming"] ? "" : HttpUtility.HtmlEncode(r["Server"] + ":" + r["PortIncoming"]),
                    (bool)r["NoOutgoing"] ? "" : HttpUtility.HtmlEncode(r["SMTPServer"] + ":" + r["Port"]),
                    r["AccountId"].ToString(),
                    errors.ToString(),
                    HttpUtility.HtmlEncode(text),
                    passwordError ? "1" : "0" });
            }
            return result;
        }
    }
}
