using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using LS.Controllers;
using LS.DAL;
using LS.Enums;
using LS.Properties;

namespace LS
{
    public partial class License
    {
        /// <summary>
        /// The database side of the licence: the helpdesk agent licences (htblagentlicenses) and the
        /// agent trial (tsysconfig AgentsTrialMode / AgentsTrialDateTo).
        /// </summary>
        private static class LicenseFuctions
        {
            /// <summary>Days before an agent licence runs out in which it is reported as about to expire.</summary>
            private const int ExpiryWarningDays = 30;

            /// <summary>
            /// Counts the agents that the stored agent licences allow (valid keys only) and lists the
            /// keys; AgentLicenseError is 2 when a stored key has expired, 1 when one is about to.
            /// </summary>
            public static void FillLicenseWithDbData(License license)
            {
                var data = new DataTable("agentlicenses");
                data.Columns.Add("licenseid");
                data.Columns.Add("key");
                data.Columns.Add("agentlicensequantity", typeof(int));
                data.Columns.Add("validto", typeof(DateTime));
                data.Columns.Add("status");
                int licensed = 0, error = 0;
                foreach (KeyValuePair<string, string> agentLicense in new LicenseController(new ConfigRepository()).GetAllAgentLicenses())
                {
                    Validatelicensecodeagent(agentLicense.Value, out LicenseStatus status, out int quantity, out DateTime validto, out _, out _, out _);
                    if (status == LicenseStatus.ValidKey)
                    {
                        licensed += quantity;
                        if (validto < DateTime.Now.AddDays(ExpiryWarningDays))
                            error = Math.Max(error, 1);
                    }
                    else if (status == LicenseStatus.ExpiredKey)
                        error = 2;
                    data.Rows.Add(agentLicense.Key, agentLicense.Value, status == LicenseStatus.ValidKey ? quantity : 0, validto, status.ToString());
                }
                license._licensedagents = licensed;
                license._licensedagentsdata = data;
                license._agentlicenseerror = error;
            }

            /// <summary>Whether the helpdesk agent trial runs, and until when.</summary>
            public static bool CheckIfAgentTrialVersion(out DateTime enddate)
            {
                enddate = DateTime.MinValue;
                DataTable config = DB.ExecuteDataset("SELECT AgentsTrialMode, AgentsTrialDateTo FROM tsysconfig");
                if (config.Rows.Count == 0 || Utils.FixDbNull<int>(config.Rows[0]["AgentsTrialMode"]) != 1 || config.Rows[0]["AgentsTrialDateTo"] == DBNull.Value)
                    return false;
                enddate = Convert.ToDateTime(config.Rows[0]["AgentsTrialDateTo"], CultureInfo.InvariantCulture);
                return enddate >= DateTime.Now;
            }

            /// <summary>
            /// Reads an agent licence key the way the constructor reads the server key: the first 8
            /// bytes and the secret decrypt the rest; the text holds the encoded date, the checksum of
            /// its digits up to a dash, the type code and then orderedby, order reference and the
            /// number of agents, separated by tabs. Valid one year from the date, ten days' grace,
            /// order references on the blacklist are banned.
            /// </summary>
            public static void Validatelicensecodeagent(string licensecode, out LicenseStatus status, out int quantity, out DateTime validto, out string orderedby, out int validdays, out string orderreference)
            {
                status = LicenseStatus.InvalidKey;
                quantity = 0;
                validto = new DateTime(2000, 1, 1);
                orderedby = "";
                validdays = 0;
                orderreference = "";
                try
                {
                    byte[] data = Convert.FromBase64String((licensecode ?? "").Trim());
                    string prefix = "";
                    for (int x = 0; x <= 7; x++)
                        prefix += Strings.Chr(data[x]);
                    var cipher = new byte[data.Length - 8];
                    Array.Copy(data, 8, cipher, 0, cipher.Length);
                    string text = new XTea().Decrypt(cipher, prefix + Secret());

                    string dateCode = Strings.Left(text, 8);
                    string digits = "";
                    for (int x = 1; x <= 8; x++)
                        digits += Strings.Chr(Strings.Asc(dateCode.Substring(x - 1, 1)) - 18 - x);
                    text = Strings.Mid(text, 8);
                    int dash = text.IndexOf("-", StringComparison.Ordinal);
                    if (dash <= 0)
                        return;
                    string checksum = "";
                    for (int x = 1; x <= dash; x++)
                        checksum += Strings.Chr(Strings.Asc(text.Substring(x - 1, 1)) - 18);
                    int sum = 0;
                    foreach (char digit in digits)
                        sum += (int.Parse(digit.ToString()) + 1) * 10;
                    if (sum.ToString(CultureInfo.InvariantCulture) != checksum)
                        return;

                    text = text.Substring(dash + 1);
                    LicenseType edition = License.GetType(Strings.Left(text, 8));
                    string details = edition == LicenseType.Premium ? text : edition == LicenseType.NetworkSupport ? Strings.Mid(text, 8) : Strings.Mid(text, 4);
                    string[] fields = details.Split('\t');
                    orderedby = fields[0].Trim();
                    if (fields.Length > 1)
                        orderreference = fields[1].Trim();
                    if (fields.Length > 2)
                        int.TryParse(fields[2].Trim(), out quantity);

                    status = LicenseStatus.ValidKey;
                    validto = new DateTime(int.Parse(digits.Substring(4, 4)), int.Parse(digits.Substring(2, 2)), int.Parse(Strings.Left(digits, 2))).AddYears(1);
                    validdays = (int)((DateTime.Now - validto).Ticks / TimeSpan.TicksPerDay);
                    if (DateTime.Now > validto.AddDays(10))
                        status = LicenseStatus.ExpiredKey;
                    if (orderreference != "" && IsBlacklisted(orderreference))
                        status = LicenseStatus.Banned;
                }
                catch (Exception)
                {
                    status = LicenseStatus.InvalidKey;
                }
            }

            /// <summary>The secret the constructor builds for the server key.</summary>
            private static string Secret()
            {
                var secret = new System.Text.StringBuilder();
                for (int x = 0; x <= 60; x++)
                {
                    secret.Append(Strings.Chr(Convert.ToInt32(40 - x + ((x * 2 + x) - 1))));
                    secret.Append(Strings.Chr(x + 15 + x));
                }
                return secret.ToString();
            }

            private static bool IsBlacklisted(string orderreference)
            {
                var listed = new ArrayList(Resources.ResourceManager.GetObject("Blacklist").ToString().Replace("\r\n", ":").Split(':'));
                return listed.Contains(orderreference);
            }
        }
    }
}
