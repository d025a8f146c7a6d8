/*
 * Works out the host part of the helpdesk interface link and loads the settings data for the
 * helpdesk setup page into the caller's ref parameters. GetHostName starts from the current
 * request's host and replaces it with the machine's DNS name, qualified with the domain name when
 * one exists. Load runs a series of independent queries and reads two values from application
 * state ("CredentialEncryption" and "businesshours"), so it needs a live HttpContext. When no
 * interface link host name is stored yet, Load builds one from the current request and GetHostName
 * and writes it back to the database.
 */
using LS.Controllers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Data.SqlClient;
using System.Net;
using System.Net.Mail;
using System.Net.NetworkInformation;

namespace LS.WS
{
    public class HelpdeskSetup
    {
        /// <summary>
        /// The request host is returned only when Dns.GetHostName gives an empty name. Otherwise
        /// the machine name is used, and the domain suffix is appended unless the name already ends
        /// with it. For example, machine name A with domain D gives A.D, and A.D stays A.D.
        /// </summary>
        public static string GetHostName()
        {
            string hostname = HttpContext.Current.Request.Url.Host;
        
            if (!String.IsNullOrEmpty(Dns.GetHostName()))
            {
                string domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;

                hostname = Dns.GetHostName();
                
                if (!string.IsNullOrEmpty(domainName))
                {
                    // The leading dot lets EndsWith test a whole label, so a name that merely ends
                    // with the same letters as the domain still gets the suffix.
                    domainName = "." + domainName;
                    if (!hostname.EndsWith(domainName))
                    {   // if hostname does not already include domain name
                        hostname += domainName;   // add the domain name part
                    }
                }
            }

            return hostname;
        }

        /// <summary>
        /// Every ref parameter is overwritten. The only write to the database is the one-time fill
        /// of interfacelinkhostname.
        /// </summary>
        public static void Load(ref DataTable dsPriorities, ref DataRow dsSetup, ref DataTable dsAgentExclusions, ref DataTable dsOtherExclusions, ref Dictionary<int,Models.EventType> dicScheduleTypes, ref DataTable dsTicketTypes, ref DataTable dsShownClientRelations, ref DataTable dsSLAs, ref DataRow businesshours)
        {
            HttpContext context = HttpContext.Current;

            dsPriorities = DB.ExecuteDataset("SELECT priority, name, color from htblpriorities");
            
            // The cross join yields one row per pair of rows in the two tables, and only the first
            // row is used, so both tables need at least one row.
            dsSetup = DB.ExecuteDataset("SELECT * FROM htblsetup CROSS JOIN htblemailsetup").Rows[0];

            // The cast requires the "CredentialEncryption" application entry to hold a
            // CredentialEncryption object.
            int? credentialEncryptionHash = ((CredentialEncryption)context.Application["CredentialEncryption"]).credentialEncryptionHash;
            // The column is reused in the in-memory row as a 1/0 flag. It is 1 when no attachment
            // folder password is stored, or when the stored hash text equals the current hash. A
            // null int? turns into an empty string here, so it matches an empty stored hash.
            dsSetup["attfolderkeyhash"] = ((dsSetup["attfolderpass"].ToString() == "") || (dsSetup["attfolderkeyhash"].ToString() == credentialEncryptionHash.ToString())) ? 1 : 0;

            if (dsSetup["interfacelinkhostname"].ToString() == "")
            {
                string hostname;
                int port = HttpContext.Current.Request.Url.Port;
                hostname = "http" + (context.Request.IsSecureConnection ? "s" : "") + "://" + HelpdeskSetup.GetHostName() + ":" + port + General.PathPrefix();
                // The generated value is saved, so later loads take the stored link and skip this
                // branch.
                DB.ExecuteDataset("UPDATE htblemailsetup SET interfacelinkhostname = @p1", DB.NewDBParameter("@p1", hostname));
                dsSetup["interfacelinkhostname"] = hostname;
            }

            // Type 1 exclusions point at agents, so they are joined to users to get a display
            // name.
            dsAgentExclusions = DB.ExecuteDataset("SELECT htblassignexclusions.assignexclusionid, htblagents.agentid, htblusers.name, htblassignexclusions.type\n" +
                                                    "FROM htblassignexclusions INNER JOIN htblagents ON htblassignexclusions.typeid = htblagents.agentid INNER JOIN\n" +
                                                    "htblusers ON htblagents.userid = htblusers.userid \n" +
                                                    "WHERE (htblassignexclusions.type = 1) ORDER BY htblusers.name");

            // Every other exclusion type takes its name from the table its typeid refers to: 2
            // teams, 3 ticket types, 4 ticket states, and any other value priorities. The left
            // joins keep rows whose target is missing; such rows get a null name.
            dsOtherExclusions = DB.ExecuteDataset("SELECT htblassignexclusions.assignexclusionid, htblassignexclusions.type, \n" +
                                                    "CASE htblassignexclusions.type WHEN 2 THEN htblteams.teamname \n" +
                                                    "WHEN 3 THEN htbltickettypes.typename WHEN 4 THEN htblticketstates.statename\n" +
                                                    "ELSE htblpriorities.name END AS name\n" +
                                                    "FROM htblassignexclusions LEFT OUTER JOIN\n" +
                                                    "htblticketstates ON htblassignexclusions.typeid = htblticketstates.ticketstateid LEFT OUTER JOIN\n" +
                                                    "htbltickettypes ON htblassignexclusions.typeid = htbltickettypes.tickettypeid LEFT OUTER JOIN\n" +
                                                    "htblpriorities ON htblassignexclusions.typeid = htblpriorities.priority LEFT OUTER JOIN\n" +
                                                    "htblteams ON htblassignexclusions.typeid = htblteams.teamid\n" +
                                                    "WHERE (htblassignexclusions.type <> 1)");
            // Copies the cloned cached event types into a new dictionary filled in name order,
            // keeping the original keys.
            dicScheduleTypes = Controllers.EventTypeController.GetClonedCachedEventTypes().OrderBy(key => key.Value.Name).ToDictionary(key => key.Key, key => key.Value);

            dsTicketTypes = DB.ExecuteDataset("SELECT * FROM htbltickettypes");
            dsShownClientRelations = DB.ExecuteDataset("SELECT htblshownclientrelations.RelationTypeID, tsysAssetRelationTypes.RelationTypeIcon16 AS icon, \n" +
                                                        "tsysAssetRelationTypes.Name FROM htblshownclientrelations INNER JOIN tsysAssetRelationTypes \n" +
                                                        "ON htblshownclientrelations.RelationTypeID = tsysAssetRelationTypes.RelationTypeID");
            dsSLAs = DB.ExecuteDataset("SELECT * FROM htblsla ORDER BY sortorder ASC");

            // Business hours come from application state, not from a query.
            businesshours = (DataRow)System.Web.HttpContext.Current.Application["businesshours"];
        }
    }
}
