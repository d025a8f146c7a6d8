/*
 * Loads template categories, each an id and a name, from htbltemplatecategories and keeps the
 * dictionary cached under CacheItem.TemplateCategory in step with the database.
 * GetTemplateCategories and GetTemplateCategory build objects straight from queries, while the
 * update, clone and delete methods work on the live cached dictionary while holding the
 * TemplateCategories_lock object.
 */
using System.Collections.Generic;
using LS.Models;
using LS.Enums;
using System.Data;

namespace LS.Controllers
{
    public class TemplateCategoryController
    {
        #region "DB loading methods"

        internal static DataTable LoadAllTemplateCategories()
        {
            return DB.ExecuteDataset("SELECT categoryid, name FROM htbltemplatecategories", true);  
        }

        /// <summary>
        /// Returns the first row for the id, or null; UpdateTemplateCaegory skips the update on
        /// null.
        /// </summary>
        internal static DataRow LoadTemplateCategory(int id)
        {
            DataTable dt = DB.ExecuteDataset("SELECT categoryid, name FROM htbltemplatecategories WHERE categoryid = @id", true, DB.NewDBParameter("@id", id));
            if (dt.Rows.Count > 0)
            {
                return dt.Rows[0];
            }
            return null;
        }

        #endregion

        #region Data Interpretation

        internal static TemplateCategory CreateTemplateCategory(DataRow data)
        {
            return new TemplateCategory(Utils.FixDbNull<int>(data["categoryid"]), Utils.FixDbNull<string>(data["name"]));
        }

        /// <summary>
        /// Reads all categories from the database without the cache; if a categoryid repeats, the
        /// first row wins.
        /// </summary>
        internal static Dictionary<int, TemplateCategory> GetTemplateCategories()
        {
            DataTable dt = LoadAllTemplateCategories();
            Dictionary<int, TemplateCategory> categories = new Dictionary<int, TemplateCategory>();
            foreach (DataRow data in dt.Rows)
            {
                TemplateCategory category = CreateTemplateCategory(data);
                if (!categories.ContainsKey(category.TemplateCatergoryID))
                {
                    categories.Add(category.TemplateCatergoryID, category);
                }
            }
            return categories;
        }

        /// <summary>
        /// Queries directly rather than through LoadTemplateCategory and accepts only exactly one
        /// row; zero rows give null. TemplateController calls this for every template it builds, so
        /// each template gets its own freshly loaded category object.
        /// </summary>
        internal static TemplateCategory GetTemplateCategory(int id)
        {
            DataTable dt = DB.ExecuteDataset("SELECT categoryid, name FROM htbltemplatecategories WHERE categoryid = @id", true, DB.NewDBParameter("@id", id));
            TemplateCategory category = null;
            if (dt.Rows.Count == 1)
            {
                category = CreateTemplateCategory(dt.Rows[0]);
            }
            return category;
        }

        #endregion

        #region Cached lookup table retrieval.

        /// <summary>
        /// Replaces or adds the entry in the live cached dictionary, not a copy, under TemplateCategories_lock.
        /// A category deleted in the database stays cached. A missing cache entry makes the indexer
        /// throw.
        /// </summary>
        public static Dictionary<int, TemplateCategory> UpdateTemplateCaegory(int id)
        {
            Dictionary<int, TemplateCategory> categories = (Dictionary<int, TemplateCategory>)CacheController.GetFromCache(CacheItem.TemplateCategory);
            DataRow newData = LoadTemplateCategory(id);
            if (newData != null)
            {
                lock (CacheController.GetFromCache(CacheItem.TemplateCategories_lock))
                {
                    categories[id] = CreateTemplateCategory(newData);
                }
            }
            return categories;
        }

        /// <summary>
        /// Clones each category under the lock so the caller's copy is independent of the cache;
        /// with nothing cached it returns an empty dictionary.
        /// </summary>
        public static Dictionary<int, TemplateCategory> GetClonedCachedTemplateCategories()
        {
            Dictionary<int, TemplateCategory> categories = (Dictionary<int, TemplateCategory>)CacheController.GetFromCache(CacheItem.TemplateCategory);
            Dictionary<int, TemplateCategory> categoriesClone = new Dictionary<int, TemplateCategory>();
            if (categories != null)
            {
                lock (CacheController.GetFromCache(CacheItem.TemplateCategories_lock))
                {
                    foreach (TemplateCategory category in categories.Values)
                    {
                        categoriesClone.Add(category.TemplateCatergoryID, category.Clone());
                    }
                }
            }
            return categoriesClone;
        }

        /// <summary>
        /// Removes the id from the live cache under the lock and returns that dictionary; the
        /// database is untouched. A missing cache entry makes ContainsKey throw.
        /// </summary>
        public static Dictionary<int, TemplateCategory> DeleteTemplateCategory(int id)
        {
            Dictionary<int, TemplateCategory> categories = (Dictionary<int, TemplateCategory>)CacheController.GetFromCache(CacheItem.TemplateCategory);
            lock (CacheController.GetFromCache(CacheItem.TemplateCategories_lock))
            {
                if (categories.ContainsKey(id))
                {
                    categories.Remove(id);
                }
            }
            return categories;
        }

        #endregion
    }
}
