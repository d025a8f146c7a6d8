/*
 * Holds one helpdesk report with a default title and per-language titles, resolves the title for a
 * given language or the current user's, and keeps the translation dictionary out of JSON output.
 */
using System.Collections.Generic;
using LS.Enums;

namespace LS.Models
{
    /// <summary>A helpdesk report: title (per language), its query and whether it ships with the product.</summary>
    public class HDReport
    {
        public HDReport(int reportId, string title, string query, bool builtIn, Dictionary<Language, string> titleTranslations)
        {
            ReportID = reportId;
            Title = title;
            Query = query;
            Builtin = builtIn;
            TitleTranslations = titleTranslations;
        }

        public int ReportID { get; set; }
        public string Title { get; set; }
        public string Query { get; set; }
        public bool Builtin { get; set; }
        public Dictionary<Language, string> TitleTranslations { get; set; }

        /// <summary>Shallow copy; the translations are shared.</summary>
        public HDReport Clone()
        {
            return new HDReport(ReportID, Title, Query, Builtin, TitleTranslations);
        }

        public string GetTitleTranslation(Language? lang = null)
        {
            // User.Current() is consulted only when lang is null. A language missing from
            // TitleTranslations returns Title, and a null dictionary makes the lookup throw.
            return TitleTranslations.TryGetValue(lang ?? User.Current().Lang, out string title) ? title : Title;
        }

        /// <summary>
        /// Json.NET's ShouldSerialize convention: returning false omits TitleTranslations when
        /// serializing.
        /// </summary>
        public bool ShouldSerializeTitleTranslations()
        {
            return false;
        }
    }
}
