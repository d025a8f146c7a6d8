/*
 * Turns a partly or fully typed date into a condition that matches the text of a column converted
 * to a string, written in the Convert(column, System.String) and LIKE syntax of ADO.NET DataColumn
 * expressions. The current user's DateFormat picks the splitter ('-' for yyyy-MM-dd, '/'
 * otherwise) and how the parts are reordered into the month/day/year text the patterns look for.
 * Leading zeros are dropped from day and month so '05' matches '5'. User.Current can throw
 * LoggedOutException here.
 */
using System;
using LS.Utility;

namespace LS.Utility
{
    public static class SqlUtils
    {
        public static string GetSqlDateCondition(string dateString, string columnName)
        {
            var parts = dateString.Split('/');

            if (User.Current().DateFormat.Replace("'", "") == "yyyy-MM-dd")
            {
                parts = dateString.Split('-');
            }

            // Only one zero is removed, so "05" becomes "5" and "00" becomes "0".
            if (parts[0].StartsWith("0"))
            {
                parts[0] = parts[0].Remove(0, 1);
            }
            
            var isValidSearchStringForMonth = false;
            // Single-part input goes to the else branch, which also escapes '[', '*' and '%';
            // multi-part input only has its single quotes doubled.
            if (parts.Length > 1)
            {
                for (var i = 0; i < parts.Length; i++)
                {
                    parts[i] = parts[i].Replace("'", "''");
                }

                if (parts[1].StartsWith("0"))
                {
                    parts[1] = parts[1].Remove(0, 1);
                }

                switch (User.Current().DateFormat.Replace("'", "").ToString())
                {
                    // dd/mm/yyyy
                    case "dd/MM/yyyy":
                        // Example: "05/03/2020" becomes parts 5, 3, 2020 and the pattern
                        // '3/5/2020%'. "05/03" yields '3/5%' OR (starts with '5/' and contains
                        // '/3'), which covers both a day-month and a month-year reading. "5/"
                        // falls through to the final contains-'5' test.
                        if (parts.Length == 3)
                        {
                            dateString = parts[1] + "/" + parts[0] + "/" + parts[2];
                        }
                        else { 
                            if(parts[1].Length > 0)
                            {
                                dateString = parts[1] + "/" + parts[0];
                                isValidSearchStringForMonth = true;
                            }
                            else
                            {
                                dateString = parts[0];
                                break;
                            }
                        }
                        return "(Convert([" + columnName + "], System.String) LIKE '" + dateString + "%'" + (isValidSearchStringForMonth ? " OR (Convert([" + columnName + "], System.String) LIKE '" + parts[0] + "/%' AND Convert([" + columnName + "], System.String) LIKE '%/" + parts[1] + "%')" : "") + ")";

                    // yyyy-mm-dd
                    case "yyyy-MM-dd": 

                        // Examples: "2020-03-17" gives '3/17/2020%', "2020-03-7" gives '3/7/2020%'
                        // through the else branch, and "2020-03-" matches any text that contains
                        // both '3/' and '/2020'.
                        if (parts.Length == 3)
                        {
                            if (parts[2].StartsWith("0"))
                            {
                                parts[2] = parts[2].Remove(0, 1);
                            }
                            if (parts[1].StartsWith("0"))
                            {
                                parts[1] = parts[1].Remove(0, 1);
                            }

                            if (parts[2].Length == 0)
                            {
                                return "Convert([" + columnName + "], System.String) LIKE '%" + parts[1] + "/%' AND Convert([" + columnName + "], System.String) LIKE '%/" + parts[0] + "%'";
                            }
                            else if (parts[2].Length == 2){
                                dateString = parts[1] + "/" + parts[2] + "/" + parts[0];
                            }
                            else { 
                                      return "Convert([" + columnName + "], System.String) LIKE '" + parts[1] + "/" + parts[2] + "/" + parts[0] + "%'";
                            }
                        }
                        else if (parts.Length == 2)
                        {
                            // Example: "2020-03" matches text that starts with '3' and contains
                            // '/2020', or text that starts with '2020/3'. "2020-" falls through to
                            // the final contains-'2020' test.
                            if (parts[1].StartsWith("0"))
                            {
                                parts[1] = parts[1].Remove(0, 1);
                            }

                            if (parts[1].Length == 0)
                            {
                                dateString = parts[0];
                                break;
                            }
                            else
                            {
                                return "((Convert([" + columnName + "], System.String) LIKE '" + parts[1] + "%' AND Convert([" + columnName + "], System.String) LIKE '%/" + parts[0] + "%') OR (Convert([" + columnName + "], System.String) LIKE '" + parts[0] + "/" + parts[1] + "%'))";
                            }
                        }
                        else
                        {
                            // Four or more parts keep only the first part, as a starts-with
                            // pattern.
                            dateString = parts[0];
                        }

                        return "Convert([" + columnName + "], System.String) LIKE '" + dateString + "%'";
                    default:
                        // Other formats keep the typed order: "12/05" gives contains '12/5', and
                        // three or more parts keep only the first three.
                        if (parts.Length == 2)
                        {
                            if (parts[1].StartsWith("0"))
                            {
                                parts[1] = parts[1].Remove(0, 1);
                            }

                            dateString = parts[0] + "/" + parts[1];
                        } else
                        {
                            dateString = parts[0] + "/" + parts[1] + "/" + parts[2];
                        }
                    break;
                }
            }
            else
            {
                dateString = parts[0].Replace("[", "[[]").Replace("'", "''").Replace("*", "[*]").Replace("%", "[%]");
            }
            // Every path that breaks out of the switch ends here with a contains match.
            return "Convert([" + columnName + "], System.String) LIKE '%" + dateString + "%'";
        }
    }
}
