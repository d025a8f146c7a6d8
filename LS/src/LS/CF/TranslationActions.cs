/*
 * Serves the translation configuration page's requests. Load runs the EditConfiguration permission
 * check, then routes on the request's "action" value to one handler; an unknown action writes
 * nothing. Each handler reads its inputs from the current request, delegates to
 * TranslationController or edits the language file itself, and writes JSON to the page response.
 * Errors other than CustomException are logged to file, and the message is returned to the client.
 * EditTranslation rewrites the lang_<code>.cfg file and updates the cached TranslationContainer in
 * place to match.
 */
using LS.Controllers;
using LS.Exceptions;
using LS.Models;
using Lucene.Net.Support;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Web;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Web.UI;
using LS.WS.Exclude;
using static LS.Translator;
using LS.Enums;
using System.Web.UI.WebControls;


namespace LS.CF
{
    public static class TranslationActions
    {

        public static void Load(object sender, EventArgs e)
        {
            HttpContext context = HttpContext.Current;
            // The permission check runs before the action is read, so it covers every handler
            // below.
            User.Current().CheckRoleRedirect(Permission.EditConfiguration);

            var action = context.Request["action"];
            // Action names are matched case-sensitively; any other value falls through without
            // writing a response.
            switch (action)
            {
                case "getTranslation":
                    GetTranslation();
                    break;
                case "tblTranslations":
                    EditTranslation();
                    break;
                case "enableLanguage":
                    EnableLanguage();
                    break;
                case "getDefaultLanguage":
                    GetDefaultLanguage();
                    break;
                case "updateDefaultLanguage":
                    UpdateDefaultLanguage();
                    break;
            }
        }
    
        /// <summary>
        /// Updates the default language of the console
        /// </summary>
        private static void UpdateDefaultLanguage()
        {
            // The handler is cast to Page to reach its Response, which assumes the request is
            // served by a Page.
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            try
            {
                TranslationController.UpdateDefaultLanguage(context.Request["selectedLanguageCode"]);
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex); }
                // On failure Json.NET serializes the pair as an object with Key "Error" and Value
                // holding the message; on success nothing is written.
                var x = new KeyValuePair<string, string>("Error", ex.Message);
                page.Response.Write(JsonConvert.SerializeObject(x));
            }
        }

        /// <summary>
        /// Gets the default language of the site for the translator page
        /// </summary>
        private static void GetDefaultLanguage()
        {
            Page page = (Page)HttpContext.Current.Handler;
            try
            {
                var language = TranslationController.GetDefaultLanguage();
                page.Response.Write(JsonConvert.SerializeObject(language));
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex); }
                var x = new KeyValuePair<string, string>("Error", ex.Message);
                page.Response.Write(JsonConvert.SerializeObject(x));
            }
        }

        /// <summary>
        /// Makes the language enabled/disabled on the site
        /// </summary>
        private static void EnableLanguage()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            try
            {
                var code = context.Request["selectedLanguageCode"];
                var enabled = context.Request["languageEnabled"];
                // The enabled flag is passed on as the raw request string without parsing.
                TranslationController.UpdateLanguage(code, enabled);
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex); }
                var x = new KeyValuePair<string, string>("Error", ex.Message);
                page.Response.Write(JsonConvert.SerializeObject(x));
            }
        }

        /// <summary>
        /// Gets the translation by the language code 
        /// </summary>
        private static void GetTranslation()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            try
            {
                DataTable dt = TranslationController.GetTranslationsByLanguage(context.Request["selectedLanguageCode"]);
                // Json.NET writes the DataTable as an array of row objects keyed by column name.
                page.Response.Write(JsonConvert.SerializeObject(dt));
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex); }
                var x = new KeyValuePair<string, string>("Error", ex.Message);
                page.Response.Write(JsonConvert.SerializeObject(x));
            }
        }

        /// <summary>
        /// Edits a translation
        /// </summary>
        private static void EditTranslation()
        {
            Page page = (Page)HttpContext.Current.Handler;
            HttpContext context = HttpContext.Current;
            // Both the success path and the failure path fill js, and it is written once at the
            // end of the method.
            var js = new JsReturnObject();
            try
            {
                var languageCode = context.Request["selectedLanguageCode"];
                // The key is URL-decoded once more here. In the value, < and > are replaced by
                // entities, so the file and the cache both hold the escaped text.
                string key = HttpUtility.UrlDecode(context.Request["key"]);
                var value = context.Request["value"].Replace("<", "&lt;").Replace(">", "&gt;");

                // The lang folder is made absolute and given a trailing separator, so the
                // StartsWith check compares whole directory names. For example, a code of
                // "/../../x" gives lang_/../../x.cfg, which resolves beside the lang folder and is
                // rejected.
                string sLangFolder = Path.GetFullPath(context.Server.MapPath("~/lang/"));
                if (!sLangFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
                    sLangFolder += Path.DirectorySeparatorChar;
                string sFilePath = Path.GetFullPath(sLangFolder + string.Format(@"lang_{0}.cfg", languageCode));
                if (!sFilePath.StartsWith(sLangFolder, StringComparison.OrdinalIgnoreCase))
                    throw new ArgumentException("Invalid language code");
                string sTexts = @"";

                // The container is fetched before the file is rewritten and is updated in place
                // only after the write succeeds.
                TranslationContainer translationContainer = (TranslationContainer)CacheController.GetFromCache(CacheItem.TranslationContainer);

                if (File.Exists(sFilePath))
                {
                    sTexts = File.ReadAllText(sFilePath, Encoding.UTF8);
                    // The text is split on \n alone. Lines ending in \r are shortened via
                    // Strings.Mid before matching, and the whole file is rewritten with \r\n
                    // endings.
                    string[] lines = sTexts.Split(new string[] { "\n" }, StringSplitOptions.None);
                    bool bReplaced = false;
                    sTexts = "";
                    foreach (string line in lines)
                    {
                        string sLine = line;
                        // Empty strings from the split, such as the one after a final \n, are left
                        // out of the rewritten file.
                        if (!string.IsNullOrEmpty(line))
                        {
                            if (Strings.Right(line, 1) == "\r")
                            {
                                sLine = Strings.Mid(line, 0, line.Length - 1);
                            }
                            // Matching is on the key followed by a tab, so key "a" does not match
                            // a line for "ab". Every matching line is replaced, and the pair is
                            // appended at the end only if no line matched.
                            if (sLine.StartsWith(key + "\t"))
                            {
                                sTexts += key + "\t" + value + "\r\n";
                                bReplaced = true;
                            }
                            else
                            {
                                sTexts += sLine + "\r\n";
                            }
                        }
                    }
                    if (!bReplaced)
                        sTexts += key + "\t" + value + "\r\n";
                }
                else
                {
                    // A missing file is created holding only this one entry.
                    sTexts = key + "\t" + value + "\r\n";
                }
                File.WriteAllText(sFilePath, sTexts, Encoding.UTF8);

                // The language's numeric id is found by matching its code in the cached Languages
                // dictionary; that id indexes the translation's per-language Trans map.
                var id = ((Dictionary<int, LanguageModel>)CacheController.GetFromCache(CacheItem.Languages)).FirstOrDefault(x => x.Value.Code == languageCode).Value.Id;
                // A key new to the container first gets an empty Translation, so that the
                // assignment below has a target.
                if (!translationContainer.Translations.ContainsKey(key))
                {
                    translationContainer.Translations[key] = new Translation() { Key = key };
                }
                ((Translation)translationContainer.Translations[key]).Trans[id] = value;

                // The stored, escaped value is echoed back as the single added row.
                js.AddedRows.Add(new string[] { value });
            }
            catch (Exception ex)
            {
                if (ex.GetType() != typeof(CustomException)) { ErrorLogging.LogToFile(ex); }
                js.Error = true;
                js.Emsg = ex.Message;
                // On failure the request's originalvalue is returned in place of the new value,
                // together with the error flag and message.
                js.AddedRows.Add(new string[] { context.Request["originalvalue"] });
            }
            page.Response.Write(js.GetJson());
        }
    }
}
