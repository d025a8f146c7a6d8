/*
 * Builds Template objects, each with a name, text, category and per-language name and text
 * translations, from htbltemplates and htbltemplatesLang, and keeps the dictionary cached under
 * CacheItem.Template in step. GetTemplates and UpdateTemplate load a template row plus its
 * translation rows and pass both to CreateTemplate. Category objects are fetched per template
 * through TemplateCategoryController.GetTemplateCategory.
 */
using System;
using System.Collections.Generic;
using LS.Models;
using LS.Enums;
using System.Data;

namespace LS.Controllers
{
    public class TemplateController
    {
        #region "DB loading methods"

        internal static DataTable LoadAllTemplates()
        {
            return DB.ExecuteDataset("SELECT templateid, name, text, categoryid FROM htbltemplates ORDER BY name", true);   
        }

        internal static DataTable LoadTemplateTranslation(int id)
        {
            return DB.ExecuteDataset(@"SELECT [language] , name, text
                                FROM htbltemplatesLang
                                WHERE  templateid = @id
                                ORDER BY [language]", true, DB.NewDBParameter("@id", id));
        }

        #endregion

        #region Data Interpretation

        /// <summary>
        /// Fills the name and text translations separately, so a language can have a translated
        /// name without text or the reverse. A language repeated in translationData makes Add
        /// throw. The category is queried from the database, not the cache, and is null unless
        /// exactly one category row matches.
        /// </summary>
        internal static Template CreateTemplate(DataRow data, DataTable translationData)
        {
            //Creating translation dicts
            Dictionary<Language, string> translationNameDictionary = new Dictionary<Language, string>();
            Dictionary<Language, string> translationTextDictionary = new Dictionary<Language, string>();
            foreach (DataRow translation in translationData.Rows)
            {
                if(translation["name"] != DBNull.Value &&
                    !String.IsNullOrWhiteSpace((string)translation["name"]))
                {
                    translationNameDictionary.Add((Language)translation["language"], (string)translation["name"]);
                }
                if(translation["text"] != DBNull.Value &&
                    !String.IsNullOrWhiteSpace((string)translation["text"]))
                {
                    translationTextDictionary.Add((Language)translation["language"], (string)translation["text"]);
                }
            }
            // Create template object
            return new Template(Utils.FixDbNull<int>(data["templateid"]), Utils.FixDbNull<string>(data["name"]), Utils.FixDbNull<string>(data["text"]),
                TemplateCategoryController.GetTemplateCategory(Utils.FixDbNull<int>(data["categoryid"])), 
                translationNameDictionary, translationTextDictionary);
        }

        /// <summary>
        /// Issues one translation query per template row; on a repeated templateid the first
        /// template is kept.
        /// </summary>
        internal static Dictionary<int, Template> GetTemplates()
        {
            DataTable templates = LoadAllTemplates();
            Dictionary<int, Template> lookupTemplates = new Dictionary<int, Template>();
            foreach (DataRow templateData in templates.Rows)
            {
                DataTable translations = LoadTemplateTranslation((int)templateData["templateid"]);
                Template template = CreateTemplate(templateData, translations);

                if (!lookupTemplates.ContainsKey(template.TemplateID))
                {
                    lookupTemplates.Add(template.TemplateID, template);
                }
            }
            return lookupTemplates;
        }

        #endregion

        #region Cached lookup table retrieval.

        /// <summary>
        /// Returns a new dictionary holding the same Template instances as the cache, so adding or
        /// removing keys leaves the cache alone, but changes to a template object do not. Empty
        /// when nothing is cached.
        /// </summary>
        public static Dictionary<int, Template> GetCachedTemplates()
        {
            return new Dictionary<int, Template>((Dictionary<int, Template>)CacheController.GetFromCache(CacheItem.Template) ?? new Dictionary<int, Template>());
        }

        /// <summary>
        /// Overwrites or adds the entry in the live cached dictionary; a template deleted in the
        /// database stays cached. A missing cache entry makes the indexer throw.
        /// </summary>
        public static Dictionary<int, Template> UpdateTemplate(int id)
        {
            Dictionary<int, Template> lookupTemplates = (Dictionary<int, Template>)CacheController.GetFromCache(CacheItem.Template);
            DataTable newData = DB.ExecuteDataset("SELECT templateid, name, text, categoryid FROM htbltemplates WHERE templateid = @templateid", true, DB.NewDBParameter("@templateid", id));
            if (newData.Rows.Count > 0)
            {
                DataTable newTranslations = LoadTemplateTranslation(id);
                lookupTemplates[id] = CreateTemplate(newData.Rows[0], newTranslations);
            }
            return lookupTemplates;
        }

        /// <summary>
        /// Removes the id from the live cache only and returns that dictionary; the database is
        /// untouched. A missing cache entry makes ContainsKey throw.
        /// </summary>
        public static Dictionary<int, Template> DeleteTemplate(int id)
        {
            Dictionary<int, Template> lookupTemplates = (Dictionary<int, Template>)CacheController.GetFromCache(CacheItem.Template);
            if (lookupTemplates.ContainsKey(id))
            {
                lookupTemplates.Remove(id);
            }
            return lookupTemplates;
        }

        #endregion
    }
}
