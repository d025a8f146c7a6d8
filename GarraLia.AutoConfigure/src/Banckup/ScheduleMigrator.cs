/*
 * Converts a schedule XML element into a ScheduleTask for JobMigrator, or null when nothing is to
 * be scheduled. The type attribute chooses the kind of task. Auto becomes a weekly task repeating
 * every few hours, week a daily task on chosen weekdays at a set time, and month a monthly task on
 * given days at a set time. The time and days elements fill ScheduleTime and ScheduleSpan, each
 * span in its own text form. Type once, an unknown type or a missing type attribute all yield
 * null, so the job gets no schedule.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using NLog;
using GarraLia.RemotingSharedLib;
using GarraLia.RemotingSharedLib.Business;
using GarraLia.RemotingSharedLib.Business.SaveSetContent;
using GarraLia.ServiceCommon.Business;
using GarraLia.ServiceCommon.Business.Preferences;
using GarraLia.Utils.Logging;
using System.Xml.Linq;
using System.Linq;


namespace GarraLia.AutoConfigure.Banckup
{
    class ScheduleMigrator
    {

        public static ScheduleTask DoSchedule(XElement element)
        {
            // Kept in descending order so that the first entry not above the hour is the largest
            // interval that fits.
            var hTimes = new[] { 12, 8, 6, 4, 3, 2, 1 };
            // Weekday codes run from Monday as 1 to Sunday as 7; the keys are lowercase
            // three-letter names and lookups are case-sensitive.
            var days = new Dictionary<String, String>() { { "sun", "7" }, { "mon", "1" }, { "tue", "2" }, { "wed", "3" }, { "thu", "4" }, { "fri", "5" }, { "sat", "6" } };

            ScheduleTask st = null;

            var stype = element.Attribute("type");
            if (stype != null)
                switch (stype.Value)
                {
                    case "auto":
                        // For auto, only the hour part of the time element is used, turned into an
                        // "H,n" interval; the days element is skipped.
                        st = new ScheduleTask()
                        {
                            Frequency = TaskFrequency.Weekly,                            
                            Order = 1
                        };
                        Program.Log.Info("\tSchedule Type : " + stype.Value);
                        foreach (XElement el in element.Elements())
                        {
                            
                            switch (el.Name.ToString())
                            {
                                case "days":
                                case "months":
                                case "lastExecution":
                                case "manualLaunch":
                                    continue;
                                case "time":

                                    // Takes the text before the first colon, e.g. "14:30:00" gives
                                    // 14; an empty value has no parts so First throws, and a
                                    // non-number makes int.Parse throw.
                                    var hour = int.Parse(el.Value.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).First());
                                    // Example: 5 gives "H,4", 13 gives "H,12"; an hour of 0 or
                                    // below matches no entry and uses the smallest interval.
                                    st.ScheduleSpan = String.Format("H,{0}",hTimes.Where(p => p <= hour).DefaultIfEmpty(hTimes.Last()).First()); 
                                    Program.Log.Info("\t\ttime : " + el.Value);
                                  continue;
                                default:
                                    // break leaves only the switch, so the loop goes on with the
                                    // next element just as continue does.
                                    Program.Log.Info("\t\tUnknown Element " + el.Name.ToString());
                                    break;
                            }

                        }
                        break;
                    case "week":
                       st = new ScheduleTask()
                        {
                            Frequency = TaskFrequency.Daily,                            
                            Order = 1
                        };
                        Program.Log.Info("\tSchedule Type : " + stype.Value);
                        foreach (XElement el in element.Elements())
                        {
                            switch (el.Name.ToString())
                            {
                                case "months":
                                case "lastExecution":
                                case "manualLaunch":
                                    continue;
                                case "time":

                                    var timing = el.Value.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
                                    // Only an H:M:S value with exactly three parts is used, e.g.
                                    // "08:30:00" gives 8 hours 30 minutes, while "08:30" falls
                                    // back to midnight; any non-numeric part throws in int.Parse.
                                    st.ScheduleTime = timing.Count == 3 ? new TimeSpan(0, timing[0],timing[1],timing[2]) : new TimeSpan(0, 0, 0, 0);
                                    Program.Log.Info("\t\ttime : " + el.Value);
                                    continue;
                                case "days":
                                    // Maps each day name to its number and rejoins them, e.g.
                                    // "mon,wed,sun" gives "1,3,7"; an unknown or capitalised name
                                    // throws KeyNotFoundException.
                                    var nDays = string.Join(",",el.Value.Split(",".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(p=>days[p]));
                                    st.ScheduleSpan = nDays;
                                    Program.Log.Info("\t\tdays : " + el.Value);
                                    continue;
                                    
                                default:
                                    Program.Log.Info("\t\tUnknown Element " + el.Name.ToString());
                                    break;
                            }

                        }
                        break;
                    case "month":
                        st = new ScheduleTask()
                        {
                            Frequency = TaskFrequency.Monthly,                            
                            Order = 1
                        };
                        Program.Log.Info("\tSchedule Type : " + stype.Value);
                        foreach (XElement el in element.Elements())
                        {
                            switch (el.Name.ToString())
                            {
                                case "months":
                                case "lastExecution":
                                case "manualLaunch":
                                    continue;
                                case "time":

                                    var timing = el.Value.Split(":".ToCharArray(), StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList();
                                    // Same three-part rule as the week branch: anything other than
                                    // exactly three numbers gives midnight.
                                    st.ScheduleTime = timing.Count == 3 ? new TimeSpan(0, timing[0], timing[1], timing[2]) : new TimeSpan(0, 0, 0, 0);
                                    Program.Log.Info("\t\ttime : " + el.Value);
                                    continue;
                                case "days":

                                    // The day list is kept as written with a "D," prefix, e.g.
                                    // "1,15" gives "D,1,15"; the values are not checked.
                                    var nDays =  "D," +el.Value;
                                    st.ScheduleSpan = nDays;
                                    Program.Log.Info("\t\tdays : " + el.Value);
                                    continue;

                                default:
                                    Program.Log.Info("\t\tUnknown Element " + el.Name.ToString());
                                    break;
                            }

                        }
                        break;
                    case "once":
                        Program.Log.Info("\tSchedule Type : " + stype.Value);               
                        // A null result makes JobMigrator attach no schedule task to the save
                        // sets.
                        st = null;
                        break;
                    default:
                            Program.Log.Info("\tSchedule Type Unknown : " + stype.Value);
                        break;
                }
            return st;

        }
    }
}
