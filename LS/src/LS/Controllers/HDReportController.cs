/*
 * Loads help-desk report definitions and their per-language titles from the database, and manages
 * the copy that CacheController holds under CacheItem.HDReport. GetReports builds the full
 * dictionary keyed by report id through CreateHDReport, which runs one translation query per
 * report. Readers take either the live cached dictionary (GetCachedReports) or cloned copies made
 * under the HDReport_lock object (GetClonedCachedReports). UpdateHDReport and DeleteHDReport
 * change the live cached dictionary in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using LS.Enums;
using System.Data;
using System.Web;
using LS.Models;

namespace LS.Controllers
{
    public class HDReportController
    {
        /// <summary>
        /// Rows come back sorted by title, so when two rows share a report id, GetReports keeps the
        /// one whose title sorts first.
        /// </summary>
        internal static DataTable LoadAllHDReports()
        {
            return DB.ExecuteDataset(@"SELECT htblreports.reportid, htblreports.query, htblreports.builtin, htblreports.title
                                                FROM htblreports 
                                                ORDER BY title", true);
        }

        /// <summary>
        /// Returns one row per language for the given report; both CreateHDReport and
        /// UpdateHDReport use it.
        /// </summary>
        internal static DataTable LoadReportTranslation(int id)
        {
            return DB.ExecuteDataset(@"SELECT [language] , title
                                FROM htblreportsLang
                                WHERE  reportid = @id
                                ORDER BY [language]", true, DB.NewDBParameter("@id", id));
        }

        internal static HDReport CreateHDReport(DataRow data)
        {
            // Runs a separate translation query for each report row, so loading N reports costs N
            // + 1 queries.
            DataTable dataTable = LoadReportTranslation(Utils.FixDbNull<int>(data["reportid"]));
            Dictionary<Language, string> languages = new Dictionary<Language, string>();

            foreach (DataRow item in dataTable.Rows)
            {
                 // Null or whitespace-only titles are skipped, so a language without a usable
                 // title is absent from the map. Dictionary.Add throws if the same language
                 // appears twice for one report.
                 if (item["title"] != DBNull.Value) { if (!string.IsNullOrWhiteSpace((string)item["title"])) { languages.Add((Language)item["language"], (string)item["title"]); } }        }

            return new HDReport(Utils.FixDbNull<int>(data["reportid"]),
                                Utils.FixDbNull<string>(data["title"]),
                                 Utils.FixDbNull<string>(data["query"]),
                                Utils.FixDbNull<bool>(data["builtin"]),
                                languages);
        }
        internal static Dictionary<int, HDReport> GetReports()
        {
            DataTable dataTable = LoadAllHDReports();
            Dictionary<int, HDReport> tmp = new Dictionary<int, HDReport>();

            foreach (DataRow data in dataTable.Rows)
            {
                HDReport rpt = HDReportController.CreateHDReport(data);

                // Keeps the first row for each id. A later duplicate is still built, including its
                // translation query, and is then dropped.
                if (!tmp.ContainsKey(rpt.ReportID))
                {
                    tmp.Add(rpt.ReportID, rpt);
                }
            }

            return tmp;
        }

        public static Dictionary<int, HDReport> GetClonedCachedReports()
        {
            Dictionary<int, HDReport> HDReportsCache = (Dictionary<int, HDReport>)CacheController.GetFromCache(CacheItem.HDReport);
            Dictionary<int, HDReport> clonedHDReports = new Dictionary<int, HDReport>();
            if (HDReportsCache != null)
            {
                // Cloning runs under the shared lock object so it does not interleave with writers
                // that take the same lock. The caller gets a new dictionary, so adding or removing
                // keys never touches the cache. If nothing is cached, the result is empty.
                lock (CacheController.GetFromCache(CacheItem.HDReport_lock))
                {
                    foreach (HDReport rpt in HDReportsCache.Values)
                    {
                        clonedHDReports.Add(rpt.ReportID, rpt.Clone());
                    }
                }
            }

            return clonedHDReports;
        }

        public static Dictionary<int, HDReport> GetCachedReports()
        {
            // Returns the cached dictionary itself, not a copy, so writes to it change the cache.
            // When nothing is cached, the fresh empty dictionary is not stored anywhere.
            return (Dictionary<int, HDReport>)CacheController.GetFromCache(CacheItem.HDReport) ?? new Dictionary<int, HDReport>();
        }

        public static HDReport GetCachedReport(int reportID)
        {
            // Looks the id up in the cloned dictionary, so the returned report is the result of
            // Clone rather than the cached instance. Returns null when the id is unknown.
            Dictionary<int, HDReport> cachedReports = GetClonedCachedReports();

            if (cachedReports.ContainsKey(reportID)) { return cachedReports[reportID]; } else { return null; }
        }

        /// <summary>
        /// Re-reads one report by id. If the database has no row, it returns null and leaves the
        /// cache alone. If the report is already cached, the existing instance is updated in place,
        /// so every holder of that reference sees the new values, and its translations are replaced
        /// by a freshly loaded map. Otherwise a new report is built and added.
        /// </summary>
        public static HDReport UpdateHDReport(int id)
        {
            HDReport rpt = null;
            DataTable dataTable;
            Dictionary<int, HDReport> cachedReports = GetCachedReports();

            dataTable = DB.ExecuteDataset(@"SELECT htblreports.reportid, htblreports.query, htblreports.builtin, htblreports.title
                                                FROM htblreports WHERE htblreports.reportid = @p1", DB.NewDBParameter("@p1", id));
            if (dataTable.Rows.Count > 0)
            {
                if (cachedReports.ContainsKey(id))
                {

                    #region load lang
                    DataTable dataTableLang = LoadReportTranslation(id);
                    Dictionary<Language, string> languagesTitle = new Dictionary<Language, string>();


                    foreach (DataRow item in dataTableLang.Rows)
                    {
                        if (item["title"] != DBNull.Value) { if (!string.IsNullOrWhiteSpace((string)item["title"])) { languagesTitle.Add((Language)item["language"], (string)item["title"]); } }
                    }

                    #endregion

                    rpt = cachedReports[id];
                    rpt.Builtin = Utils.FixDbNull<bool>(dataTable.Rows[0]["builtin"]);
                    rpt.Query = Utils.FixDbNull<string>(dataTable.Rows[0]["query"]);
                    rpt.Title = Utils.FixDbNull<string>(dataTable.Rows[0]["title"]);
                    rpt.TitleTranslations = languagesTitle;
                }
                else
                {
                    rpt = CreateHDReport(dataTable.Rows[0]);
                    // This write reaches the cache only when GetCachedReports returned the live
                    // dictionary; if nothing was cached, it goes into the dictionary created by
                    // that fallback.
                    cachedReports[id] = rpt;
                }
            }

            return rpt;
        }

        /// <summary>
        /// Removes the id from the live cached dictionary if present and returns that same
        /// dictionary; an unknown id leaves it unchanged.
        /// </summary>
        public static Dictionary<int, HDReport> DeleteHDReport(int id)
        {
            Dictionary<int, HDReport> cachedReports = (Dictionary<int, HDReport>)CacheController.GetFromCache(CacheItem.HDReport);

            if (cachedReports.ContainsKey(id))
            {
                cachedReports.Remove(id);
            }
            return cachedReports;
        }

        public static void PrintCachedHDReports()
        {
            StringBuilder sb = new StringBuilder();

            foreach (HDReport rpt in HDReportController.GetClonedCachedReports().Values)
            {
                sb.Append(rpt + "\n");
            }
        }
    }
}
