/*
 * Reads language settings from tsysLanguages and TsysConfig and builds the table used to edit a
 * language's translation file. GetTranslationsByLanguage merges lang_{code}.cfg under ~/lang/ with
 * the cached TranslationContainer, whose English texts fill the Value column. UpdateLanguage and
 * UpdateDefaultLanguage write to the database, refill the Languages cache and then call
 * LanguageUpdate, which increments a counter in TsysConfig and copies it into application state.
 * Several methods rely on HttpContext.Current, so they only work inside a request.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using LS.Enums;
using LS.Extensions;
using ag.O;
using LS.Models;

namespace LS.Controllers
{
    public static class TranslationController
    {
        public static Dictionary<int, LanguageModel> GetAllLanguages()
        {
            // ToDictionary throws ArgumentException if two rows share a LanguageId.
            return DB.ExecuteDataset("SELECT LanguageId, Name, EnglishName, LanguageCode,Supported, Enabled FROM tsysLanguages ORDER BY Enabled DESC, LanguageId ASC")
                .Rows.Cast<DataRow>().Select((DataRow row) => new LanguageModel
                {
                    Code = Utils.FixDbNull<string>(row["LanguageCode"]),
                    Id = Utils.FixDbNull<int>(row["LanguageId"]),
                    Name = Utils.FixDbNull<string>(row["Name"]),
                    EnglishName = Utils.FixDbNull<string>(row["EnglishName"]),
                    Enabled = Utils.FixDbNull<bool>(row["Enabled"]),
                    Supported = Utils.FixDbNull<bool>(row["Supported"])
                }).ToDictionary((LanguageModel language) => language.Id, (LanguageModel language) => language);
        }

        public static LanguageModel GetDefaultLanguage()
        {
            // TOP 1 has no ORDER BY. If no language matches DefaultLanguage, Rows[0] below throws
            // IndexOutOfRangeException.
            DataTable data = DB.ExecuteDataset(@"SELECT TOP 1 tsysLanguages.LanguageId, tsysLanguages.Name, tsysLanguages.EnglishName, tsysLanguages.LanguageCode,tsysLanguages.Supported, tsysLanguages.Enabled 
                                            FROM tsysLanguages
                                            INNER JOIN TsysConfig ON tsysLanguages.LanguageId = TsysConfig.DefaultLanguage");
            return new LanguageModel
            {
                Code = Utils.FixDbNull<string>(data.Rows[0]["LanguageCode"]),
                Id = Utils.FixDbNull<int>(data.Rows[0]["LanguageId"]),
                Name = Utils.FixDbNull<string>(data.Rows[0]["Name"]),
                EnglishName = Utils.FixDbNull<string>(data.Rows[0]["EnglishName"]),
                Enabled = Utils.FixDbNull<bool>(data.Rows[0]["Enabled"]),
                Supported = Utils.FixDbNull<bool>(data.Rows[0]["Supported"])
            };
        }

        /// <summary>
        /// Each row carries the URL-encoded key, the HTML-encoded English text (or the key itself)
        /// as Value, and the HTML-encoded translation from the file. The file is read as one
        /// "key&lt;TAB&gt;translation" entry per line.
        /// </summary>
        public static DataTable GetTranslationsByLanguage(string languageCode)
        {
            DataTable result = new DataTable();
            result.Columns.Add("Key");
            result.Columns.Add("Value");
            result.Columns.Add("Translation");
            TranslationContainer cache = (TranslationContainer)CacheController.GetFromCache(CacheItem.TranslationContainer);
            string file = $"/lang_{languageCode}.cfg";
            if (System.IO.File.Exists(HttpContext.Current.Server.MapPath("~/lang/") + file))
            {
                Hashtable translations = new Hashtable();
                using (System.IO.StreamReader reader = new System.IO.StreamReader(HttpContext.Current.Server.MapPath("~/lang/") + file))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        // A line without a tab yields a single element, so array[1] below throws.
                        // The catch logs it, and that line produces no row.
                        string[] array = line.Split('\t');
                        if (array.ArrayAny() && !string.IsNullOrEmpty(array[0]))
                        {
                            // For non-English codes this records which keys the file already has.
                            // Hashtable.Add throws on a repeated key, and the empty catch swallows
                            // it, so duplicates still each produce a row below.
                            if (languageCode != "ENG")
                            {
                                try
                                {
                                    translations.Add(array[0], "");
                                }
                                catch
                                {
                                }
                            }
                            try
                            {
                                // A key that is missing from the cache throws here and is only
                                // logged, so the file line is dropped from the result.
                                string englishTranslation = ((Tr.Translation)cache.Translations[array[0]]).Trans[Convert.ToInt32(LS.Enums.Language.Eng)];
                                englishTranslation = englishTranslation.Replace("<", "&lt;").Replace(">", "&gt;");
                                englishTranslation = HttpUtility.HtmlEncode(englishTranslation);
                                DataRow value = result.NewRow();
                                if (englishTranslation != null)
                                {
                                    // Wraps the text in green quote marks when it starts or ends
                                    // with a space, so " Save" is shown between visible quotes.
                                    if (englishTranslation.StartsWith(" ") || englishTranslation.EndsWith(" "))
                                    {
                                        englishTranslation = "<span style='color: green; font-weight: bold'>\"</span>" + englishTranslation + "<span style='color: green; font-weight: bold'>\"</span>";
                                    }
                                    value["Key"] = HttpUtility.UrlEncode(array[0]);
                                    value["Value"] = englishTranslation;
                                    value["Translation"] = HttpUtility.HtmlEncode(array[1]);
                                    result.Rows.Add(value);
                                }
                            }
                            catch (Exception e)
                            {
                                ErrorLogging.LogToFile(e, $"Read key '{array[0]}' from {file} .");
                            }
                        }
                    }
                    reader.Close();
                    // Cache keys absent from a non-English file become rows with an empty
                    // Translation. When cache.AddLanguage is set, each one is also appended to the
                    // file as "key<TAB>" in UTF-8, opening the file once per key.
                    if (languageCode != "ENG")
                    {
                        foreach (string key in cache.Translations.Keys)
                        {
                            if (!translations.ContainsKey(key))
                            {
                                if (cache.AddLanguage)
                                {
                                    using (System.IO.StreamWriter writer = new System.IO.StreamWriter(HttpContext.Current.Server.MapPath("~/lang/") + $"/lang_{languageCode}.cfg", true, System.Text.Encoding.UTF8))
                                    {
                                        writer.WriteLine(key + "\t" + "");
                                        writer.Close();
                                    }
                                }
                                // For keys missing from the file, Value shows the key rather than
                                // its English text.
                                string translation = key;
                                DataRow value2 = result.NewRow();
                                value2["Key"] = HttpUtility.UrlEncode(key);
                                value2["Value"] = HttpUtility.HtmlEncode(translation);
                                value2["Translation"] = "";
                                result.Rows.Add(value2);
                            }
                        }
                    }
                }
            }
            else
            {
                // Without a file, every cached key is listed with itself as Value, and no file is
                // created.
                foreach (string key2 in cache.Translations.Keys)
                {
                    DataRow value3 = result.NewRow();
                    value3["Key"] = HttpUtility.UrlEncode(key2);
                    value3["Value"] = HttpUtility.HtmlEncode(key2);
                    value3["Translation"] = "";
                    result.Rows.Add(value3);
                }
            }

            // Sorts by the displayed Value. CopyToDataTable throws InvalidOperationException when
            // the table has no rows.
            result = (from translation in result.AsEnumerable()
                orderby translation["Value"]
                select translation).CopyToDataTable();
            return result;
        }

        /// <summary>
        /// bool.Parse runs while the parameters are built, so an input other than "true" or "false"
        /// (case-insensitive) throws FormatException before any update. The flag is stored as 1 or
        /// 0, and LanguageUpdate runs only when a language is enabled.
        /// </summary>
        public static void UpdateLanguage(string languageCode, string languageEnabled)
        {
            DB.ExecuteNonQuery(@"UPDATE [tsysLanguages] SET Enabled=@parenabled WHERE LanguageCode=@parlanguagecode",
                DB.NewDBParameter("@parenabled", Convert.ToInt32(bool.Parse(languageEnabled))),
                DB.NewDBParameter("@parlanguagecode", languageCode));

            CacheController.FillCache(new List<CacheItem> { LS.Enums.CacheItem.Languages }, true);
            if (bool.Parse(languageEnabled))
            {
                LanguageUpdate();
            }
        }

        public static void UpdateDefaultLanguage(string languageCode)
        {
            // An unknown code makes Rows[0] throw before TsysConfig is changed.
            int languageId = Utils.FixDbNull<int>(DB.ExecuteDataset(@"SELECT TOP 1 LanguageId FROM tsysLanguages
                                            WHERE tsysLanguages.LanguageCode =@languageCode",
                                            DB.NewDBParameter("@languageCode", languageCode)).Rows[0]["LanguageId"]);

            // There is no WHERE clause, so every TsysConfig row gets the new default.
            DB.ExecuteNonQuery(@"UPDATE [TsysConfig] SET DefaultLanguage=@languageId", DB.NewDBParameter("@languageId", languageId));

            CacheController.FillCache(new List<CacheItem> { LS.Enums.CacheItem.Languages }, true);
            LanguageUpdate();
        }

        /// <summary>
        /// Increments the stored counter and then reads it back, so Application["LanguageUpdate"]
        /// equals the database value after the call. The read takes the first TsysConfig row.
        /// </summary>
        private static void LanguageUpdate()
        {
            DB.ExecuteNonQuery(@"UPDATE TsysConfig SET LanguageUpdate = LanguageUpdate + 1");
            HttpContext.Current.Application["LanguageUpdate"] = Utils.FixDbNull<int>(DB.ExecuteDataset("SELECT LanguageUpdate FROM TsysConfig").Rows[0][0]);
        }
    }
}
