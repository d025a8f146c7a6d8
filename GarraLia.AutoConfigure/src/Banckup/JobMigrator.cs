/*
 * Turns one job XML element into one or more save-set configurations and adds them to the given
 * Configuration. A first pass reads the job's child elements into locals. Repositories go to
 * RepositoryMigrator, the schedule to ScheduleMigrator and the content to BanckupContent.Parse. A
 * second pass then applies the job-wide settings to the save set built for each repository.
 * Because these settings are applied only after the whole element is read, the order of child
 * elements in the XML does not change the result.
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

namespace GarraLia.AutoConfigure.Banckup
{
    class JobMigrator
    {
        public static void DoJob(XElement job, Configuration config)
        {
            ScheduleTask st = null;
            String jobname = String.Empty;
            // Defaults that stand when the job element has no historics or vss child.
            int histo = 7;
            bool vss = true;

            List<SaveSetConfiguration> reposList = new List<SaveSetConfiguration>();
            BanckupContent bc = null;
            foreach (XElement el in job.Elements())
            {
                switch (el.Name.ToString())
                {
                    case "name":
                        Program.Log.Info("New job found : '" + el.Value + "'");
                        jobname = el.Value;
                        continue;
                    case "historics":
                        Program.Log.Info("Historics : " + el.Value);
                        // int.Parse throws on a non-numeric value; 0 is treated as unset and
                        // becomes 7, while a negative value passes through unchanged.
                        histo = int.Parse(el.Value);
                        if (histo == 0) histo = 7;

                        continue;
                    case "vss":
                        Program.Log.Info("Vss : " + el.Value);
                        // bool.Parse accepts only true or false, in any letter case, and throws on
                        // anything else.
                        vss = bool.Parse(el.Value);
                        continue;
                    case "schedule":
                        st = ScheduleMigrator.DoSchedule(el);
                        continue;
                    case "repoList":
                        foreach (XElement repo in el.Elements("repository"))
                        {
                            reposList.Add(RepositoryMigrator.DoRepository(repo));
                        }
                        continue;
                    case "content":
                        bc = BanckupContent.Parse(el);
                        continue;
                    default:
                        Program.Log.Info(String.Format("Unknown Element : {0}", el.Name));
                        break;
                }
            }

            // Counter used only to number the save-set names when a job has several repositories.
            var cpt = 0;
            foreach (SaveSetConfiguration ss in reposList)
            {
                // Id and backup order both come from the current list size, so an empty
                // configuration and two repositories give the save sets 1 and 2.
                int num_ss = config.SaveSetConfigurationList.Count + 1;
                ss.SaveOpenFiles = vss;
                // With several repositories the names are made distinct, e.g. job Daily with two
                // disk repositories gives "Daily Disk (1)" and "Daily Disk (2)"; a single
                // repository keeps the plain job name.
                ss.SaveSetName = reposList.Count > 1 ? String.Format("{0} {1} ({2})", jobname, ss.StorageType, cpt + 1) : (jobname ?? "");
                ss.SnapshotDeletionDelay = histo;
                ss.SaveSetId = num_ss;
                ss.BackupOrder = num_ss;
                ss.SaveHiddenFiles = true;
                ss.SaveAccessDeniedFiles = true;
                ss.SavePathTooLongFiles = true;
                if (bc != null)
                {
                    // Each save set gets all selection items and filters of the job's content
                    // appended to its own lists.
                    ss.SelectionItems.AddRange(bc.SelectionItems);
                    ss.SelectionFilters.AddRange(bc.Filters);
                    ss.RunScriptBefore = !String.IsNullOrEmpty(bc.ScriptBefore);
                    ss.RunScriptAfter = !string.IsNullOrEmpty(bc.ScriptAfter);
                    ss.ScriptBefore = bc.ScriptBefore;
                    ss.ScriptAfter = bc.ScriptAfter;
                }
                if (st != null)
                {
                    // The same ScheduleTask object is attached to every save set of the job, so
                    // its MaxSnapshot is set to the same history value each time.
                    st.MaxSnapshot = histo;
                    ss.ScheduleTasks.Add(st);
                }

                config.SaveSetConfigurationList.Add(num_ss, ss);
                Program.Log.Info(String.Format("{0}  saveset added to configuration : '{1}'", ss.StorageType, ss.SaveSetName));
                cpt++;
            }

        }
    }
}
