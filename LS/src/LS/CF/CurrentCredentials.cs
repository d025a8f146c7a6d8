/*
 * Builds the data for a paged credentials list from request parameters. Each filter value becomes
 * a parameterised condition. Global credentials (GlobalKey = 1) are read on the first page only,
 * one page of all credentials is read with global ones first, and the matching rows are totalled.
 * Both tables then get computed columns: a flag for rows whose KeyHash differs from the
 * application's current CredentialEncryption hash, an in-use mark from the cached credential
 * mappings, and a display name for each credential type. Results return through the ref
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using LS.Controllers;
using LS.Extensions;
using System.Web;
using LS.DAL;
using LS.Enums;
using System.Data.Common;
using LS.Models;

namespace LS.CF
{
    public class CurrentCredentials
    {
        public CurrentCredentials()
        {
        }

        /// <summary>
        /// hasherror is only ever set to true here, so the caller must pass false to learn whether
        /// any row has a mismatched key hash. amount is overwritten with the count of matching
        /// global rows plus matching non-global rows.
        /// </summary>
        public static void Load(object sender, EventArgs e, ref DataTable credentials, ref DataTable globalcredentials, ref bool hasherror, ref int amount)
        {
            HttpContext context = HttpContext.Current;
            // One parameter list serves every query below: each parameter name appears in both
            // clause lists, so the same array fits the global, paged and count queries.
            List<IDbDataParameter> parameters = new List<IDbDataParameter>();
            List<string> whereClauses = new List<string>();
            List<string> globalwhereClauses = new List<string>();

            // Obtain the query string parameters
            string typefilter = context.Request["credentialstypefilter"] ?? "0";
            string namefilter = context.Request["credentialsnamefilter"] ?? "";
            string loginfilter = context.Request["credentialsloginfilter"] ?? "";
            string apiurlfilter = context.Request["credentialsapiurlfilter"] ?? "";
            // page and credentialssort fall back to their defaults when absent, but int.Parse
            // throws on a non-numeric value.
            int page = int.Parse(context.Request["page"] ?? "0");
            int sortColumn = int.Parse(context.Request["credentialssort"] ?? "2");
            // Only "asc" or "desc" ever reach the ORDER BY text; any other value, including none,
            // sorts ascending.
            string order = string.Equals(context.Request["credentialsorder"], "desc", StringComparison.OrdinalIgnoreCase) ? "desc" : "asc";

            // SQL row to sort on
            string orderBy = "Credname";

            // Only the fixed expressions below are put into ORDER BY; a sortColumn outside 2 to 5
            // keeps Credname.
            switch (sortColumn)
            {
                case 2:
                    // Sorts by a fixed rank per Credtype code rather than by the raw code, e.g.
                    // Credtype 10 sorts first and Credtype 1 last; a code not listed yields NULL.
                    orderBy = "CASE Credtype WHEN 10 THEN 1 WHEN 11 THEN 2 WHEN 8 THEN 3 WHEN 13 THEN 4 WHEN 12 THEN 5 " +
                                    "WHEN 2 THEN 6 WHEN 5 THEN 7 WHEN 3 THEN 8 WHEN 6 THEN 9 WHEN 7 THEN 10 WHEN 4 THEN 11 WHEN 1 THEN 12 END";
                    break;
                case 3:
                    orderBy = "Credname";
                    break;
                case 4:
                    orderBy = "Username";
                    break;
				case 5:
					orderBy = "ApiURL";
					break;
            }

            // Build the WHERE clause

            if (typefilter != "0")
            {
                // A typefilter of "0", which is also the default when the parameter is absent,
                // adds no type condition.
                whereClauses.Add("Credtype = @credtype");
                globalwhereClauses.Add("Credtype = @credtype");
                parameters.Add(DB.NewDBParameter("@credtype", typefilter));
            }

            if (!string.IsNullOrEmpty(namefilter))
            {
                whereClauses.Add("Credname LIKE @credname");
                globalwhereClauses.Add("Credname LIKE @credname");
                // Wrapping in % makes this a substring match: "srv" becomes "%srv%" and matches
                // any Credname containing srv.
                parameters.Add(DB.NewDBParameter("@credname", "%" + namefilter + "%"));
            }

            if (!string.IsNullOrEmpty(loginfilter))
            {
                whereClauses.Add("Username LIKE @credlogin");
                // Global rows show Credtype 2 with the username 'Community', so the global filter
                // matches that shown value instead of the stored Username.
                globalwhereClauses.Add("CASE Credtype WHEN 2 THEN 'Community' ELSE Username END LIKE @credlogin");
                parameters.Add(DB.NewDBParameter("@credlogin", "%" + loginfilter + "%"));
            }

			if (!string.IsNullOrEmpty(apiurlfilter))
			{
				whereClauses.Add("ApiURL LIKE @credapiurl");
				globalwhereClauses.Add("ApiURL LIKE @credapiurl");
				parameters.Add(DB.NewDBParameter("@credapiurl", "%" + apiurlfilter + "%"));
			}

			// Later pages get an empty global table, so the column addition and loop below still
			// run on it without rows.
			if (page != 0)
			{
                globalcredentials = new DataTable();
			}
			else
			{
                // GET global table
                globalcredentials = DB.ExecuteDataset("SELECT CredID, Credname, CASE Credtype WHEN 2 THEN 'Community' ELSE Username END AS Username, Password, Credtype, Flags, Password2, SSHKey, KeyHash, CASE WHEN Password IS NULL OR Password = '' THEN 0 ELSE 1 END AS checkhash, ApiURL\n" +
                                                    "                                                      FROM TsysCredentials Where GlobalKey = 1 " +
                                                                                (globalwhereClauses.Count > 0 ? "AND " : "") +
                                                                                string.Join(" AND ", globalwhereClauses) +
                                                                            " ORDER BY " + orderBy + " " + order, parameters.ToArray());
			}

            // Execute the SQL query
            
            credentials = DB.ExecuteDataset("SELECT CredID, Credname, Username, Credtype, Blank, KeyHash, Flags, CASE WHEN Password IS NULL OR Password = '' THEN 0 ELSE 1 END AS checkhash, GlobalKey, ApiURL\n" +
                                                "                                            FROM tsysCredentials " +
                                                                            (whereClauses.Count > 0 ? "WHERE " : "") +
                                                                            string.Join(" AND ", whereClauses) +
                                                                        " ORDER BY GlobalKey DESC, " + orderBy + " " + order, page * 100, 100, parameters.ToArray());

            // Amount of items on the pages
            amount = int.Parse(DB.ExecuteScalar("SELECT COUNT(CredID) FROM tsysCredentials WHERE GlobalKey = 1 " +
                                                                    (globalwhereClauses.Count > 0 ? "AND " : "") +
                                                                    string.Join(" AND ", globalwhereClauses), parameters.ToArray()).ToString()) +
                     int.Parse(DB.ExecuteScalar("SELECT COUNT(CredID) FROM tsysCredentials WHERE GlobalKey = 0 " +
                                                                    (whereClauses.Count > 0 ? "AND " : "") +
                                                                    string.Join(" AND ", whereClauses), parameters.ToArray()).ToString());

            // These columns are computed here, not read from the database; globalcredentials gets
            // no inuse column.
            credentials.Columns.Add("inuse", typeof(bool));
            credentials.Columns.Add("typename", typeof(string));
            globalcredentials.Columns.Add("typename", typeof(string));

            // Read once so every row's in-use test scans the same cached mapping set.
            Dictionary<string, CredentialMapping> mapping = CredentialMappingsController.GetCachedCredentialMappings(); 

            foreach (DataRow dr in credentials.Rows)
            {
                // The query set checkhash to 1 when a password is stored; here it becomes 1 only
                // when that row's KeyHash differs from the current encryption hash, and 0
                // otherwise, including rows with no password.
                if (dr["checkhash"].ToString() != "0")
                {
                    if (dr["KeyHash"].ToString() != ((CredentialEncryption)HttpContext.Current.Application["CredentialEncryption"]).credentialEncryptionHash.ToString())
                    {
                        dr["checkhash"] = "1";
                        hasherror = true;
                    }
                    else
                    {
                        dr["checkhash"] = "0";
                    }
                }
                else
                {
                    dr["checkhash"] = "0";
                }

                // A credential is in use when any cached mapping's Credentials dictionary has its
                // CredID as a key.
                if (mapping.Any(x => x.Value.Credentials.ContainsKey((int)dr["CredID"])))
                {
                    dr["inuse"] = true;
                }
                else
                {
                    dr["inuse"] = false;
                }
                dr["typename"] = GetType(dr["Credtype"], dr["Flags"].ToString());
            }

            foreach (DataRow dr in globalcredentials.Rows)
            {
                // Same key-hash check as the paged rows; a mismatch in either table sets
                // hasherror.
                if (dr["checkhash"].ToString() != "0")
                {
                    if (dr["KeyHash"].ToString() != ((CredentialEncryption)HttpContext.Current.Application["CredentialEncryption"]).credentialEncryptionHash.ToString())
                    {
                        dr["checkhash"] = "1";
                        hasherror = true;
                    }
                    else
                    {
                        dr["checkhash"] = "0";
                    }
                }
                else
                {
                    dr["checkhash"] = "0";
                }

                dr["typename"] = GetType(dr["Credtype"], dr["Flags"].ToString());
            }
        }

        /// <summary>
        /// Credtype 2 is labelled from its Flags: "1" gives SNMP (v1), "2" gives SNMP (v2),
        /// anything else the combined label; every other type uses the description of its
        /// CredentialType value.
        /// </summary>
        private static string GetType(object type, string flags)
        {
            if (type.ToString() == "2")
            {
                if (flags == "1")
                    return "SNMP (v1)";
                else if (flags == "2")
                    return "SNMP (v2)";

                return "SNMP(v1/v2)";
            }

            return ((CredentialType)type).GetDescription();
        }
    }
}
