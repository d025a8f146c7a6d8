/*
 * Collects warnings about configuration that still points at a team or a source, for display
 * before that team or source is removed. Each precheck reads its id from the current HTTP request,
 * queries the linked records, and appends one entry per non-empty result to the returnList passed
 * in by reference. Dispatching-rule and SLA entries are built by MakeDispatchingWarning and
 * MakeSLAWarning. The ticket-type entry is built inline as an ExpandoObject holding an image, a
 * title, an id-to-name map and a link.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using System.Dynamic;
using System.Data.SqlServerCe;
using LS.Controllers;
using LS.Exceptions;
using System.Web.Script.Serialization;
using LS.Models;
using LS.Enums;


namespace LS.CF
{
    public static partial class TicketContentActions
    {
        private static void TeamRemovalPrecheck(ref List<object> returnList)
        {
            dynamic message;
            int teamid;
            HttpContext context = HttpContext.Current;
            DataTable dt, dt2;

            try
            {
                // The team id comes from the request's "id" value; a missing or non-numeric value
                // throws here, and the catch leaves returnList unchanged.
                teamid = int.Parse(context.Request["id"]);

                // Finds rules that have an action of type 4 whose typeid is this team; DISTINCT
                // keeps one row per rule even when several of its actions point at the team.
                dt = DB.ExecuteDataset(@"SELECT DISTINCT htblspecialrules.ruleid, htblspecialrules.name FROM htblspecialrules 
                                                                INNER JOIN htblspecialrulesactions ON htblspecialrulesactions.ruleid = htblspecialrules.ruleid 
                                                                WHERE htblspecialrulesactions.type = 4 AND htblspecialrulesactions.typeid = @teamid",
                    DB.NewDBParameter("@teamid", teamid));
                if (dt.Rows.Count>0)
                    returnList.Add(MakeDispatchingWarning(dt.AsEnumerable().ToDictionary(x => (int)x["ruleid"], x => (string)x["name"])));


                // Ticket types are linked to the team through htbltickettypeteams; the subquery
                // picks every type that lists this team.
                dt2 = DB.ExecuteDataset(@"SELECT tickettypeid, typename AS name FROM htbltickettypes WHERE tickettypeid IN 
                                                            (SELECT tickettypeid FROM htbltickettypeteams WHERE teamid = @teamid)",
                    DB.NewDBParameter("@teamid", teamid));

                if (dt2.Rows.Count > 0)
                {
                    message = new ExpandoObject();
                    message.Image = "Performanceinfo.png";
                    message.Title = "Ticket types";
                    message.Data = dt2.AsEnumerable().ToDictionary(x => (int)x["tickettypeid"], x => (string)x["name"]);
                    message.Link = "configuration/TicketContent/Default.aspx#tbltickettypes";

                    returnList.Add(message);
                }
                    
            }
            catch (Exception ex)
            {
                // Only exceptions other than CustomException are logged. In every case the
                // exception is swallowed, so entries added before the failure stay in returnList.
                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex); }
            }
        }

        private static void SourceRemovalPrecheck(ref List<object> returnList)
        {
            HttpContext context = HttpContext.Current;
            try 
            { 
                // The source id is read from "sid", not from "id" as in the team precheck.
                int sourceid = int.Parse(context.Request["sid"]);

                DataTable dt = DB.ExecuteDataset(@"SELECT slaid AS id, name FROM htblsla WHERE slaid IN (SELECT slaid FROM htblslasource WHERE sourceid = @sourceid)",
                    DB.NewDBParameter("@sourceid", sourceid));

                if (dt.Rows.Count > 0)
                    returnList.Add(MakeSLAWarning(dt.AsEnumerable().ToDictionary(x => (int)x["id"], x => (string)x["name"])));
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex); }           
            }
        }
    }
}
