/*
 * Caches email templates and their translations and picks the text for an outgoing mail. LoadData
 * appends the translation rows to the template table, so both kinds become cached rows of one
 * type. GetFilteredData then narrows those rows by ticket type, state, reply type and priority,
 * and chooses translated text or the base text.
 */
using System;
using System.Data;
using System.Linq;

using PrineMex.BL.Helpdesk;
using PrineMex.Domain.Helpdesk;
using PrineMex.Utilities;
using PrineMex.Utilities.Caching;
using PrineMex.DL.Infrastructure;

// ReSharper disable once CheckNamespace
namespace PrineMex.BL.DatabaseCache
{
    public class HtblEmailTemplateCache : SimpleDataCache<int, HtblEmailTemplateCacheRow>
    {
        public HtblEmailTemplateCache()
        {
        }

        /// <summary>
        /// The translation rows are imported into the template table, so CreateData sees a single
        /// table and reads both kinds through the same column names.
        /// </summary>
        protected override DataTable LoadData(IDbConnection conn)
        {
            //Load templates
            DataTable dt = DB.Instance.ExecuteDataset(conn, "spv_Server_Load_HtblEmailTemplate96", Array.Empty<IDbDataParameter>());

            //Load translations and add them to the dataset
            using DataTable translations = DB.Instance.ExecuteDataset(conn, "spv_Server_Load_HtblEmailTemplateTranslations", Array.Empty<IDbDataParameter>());
            foreach (DataRow row in translations.Rows)
            {
                // ImportRow copies the row, so the translations table can be disposed by its using
                // declaration once the loop ends.
                dt.ImportRow(row);
            }

            return dt;
        }


        protected override HtblEmailTemplateCacheRow CreateData(DataRow data)
        {
            // A null or DBNull Language becomes 0 and null texts become empty strings before Trim,
            // so Trim never runs on null.
            return new HtblEmailTemplateCacheRow(Utils.FixDbNullInt(data["TicketTypeId"]),
                Utils.FixDbNullInt(data["TicketStateId"]),
                Utils.FixDbNullInt(data["ReplyType"]),
                Utils.FixDbNullInt(data["Priority"]),
                Utils.FixDbNullInt(data["Language"] == null || data["Language"] == DBNull.Value ? 0 : data["Language"]),
                Utils.FixDbNull<string>(data["Text"] == null || data["Text"] == DBNull.Value ? string.Empty : data["Text"]).Trim(),
                Utils.FixDbNull<string>(data["TranslatedText"] == null || data["TranslatedText"] == DBNull.Value ? string.Empty : data["TranslatedText"]).Trim(),
                Utils.FixDbNull<bool>(data["AddNoteHistory"]));
        }

        protected override bool IsValid(HtblEmailTemplateCacheRow data)
        {
            // Accepts every row the base cache hands over.
            return true;
        }
        /// <summary>
        /// Each criterion filters only when it is above zero, so a value of 0 means any value
        /// matches. The LINQ query is deferred and runs again on each Any and First below. With an
        /// empty cache the result is a new FilteredTemplate left unchanged.
        /// </summary>
        public FilteredTemplate GetFilteredData(int replyType, EmailInfo emailInfo)
        {
            var dataRows = GetData();
            var filteredTemplate = new FilteredTemplate();

            if (dataRows.Any())
            {
                if (emailInfo.TicketTypeId > 0)
                    dataRows = dataRows.Where(t => t.TicketTypeId == emailInfo.TicketTypeId);

                if (emailInfo.TicketStateId > 0)
                    dataRows = dataRows.Where(t => t.TicketStateId == emailInfo.TicketStateId);

                if (replyType > 0)
                    dataRows = dataRows.Where(t => t.ReplyType == replyType);

                if (emailInfo.TicketPriority > 0)
                    dataRows = dataRows.Where(t => t.Priority == emailInfo.TicketPriority);

                // Taken from the first row that passed the filters; false when none passed.
                filteredTemplate.AddNoteHistory = dataRows.Any() && dataRows.First().AddNoteHistory;

                //translated template
                var translatedTemplates = dataRows.Where(t => t.Language == emailInfo.ClientLanguageId);

                // Language 0 or 1, or no row in the client's language, goes to the else branch,
                // which uses the base text.
                if (emailInfo.ClientLanguageId > 0 && emailInfo.ClientLanguageId != 1 && translatedTemplates.Any())
                {
                    // Example: ClientLanguageId 3 with a matching row whose TranslatedText is
                    // blank gives the Text of the first filtered row, and ForcedEnglish becomes
                    // true.
                    filteredTemplate.Text = string.IsNullOrWhiteSpace(translatedTemplates.First().TranslatedText) ? dataRows.First().Text : translatedTemplates.First().TranslatedText;
                    filteredTemplate.ForcedEnglish = string.IsNullOrWhiteSpace(translatedTemplates.First().TranslatedText);
                }
                else //en or empty
                {
                    filteredTemplate.ForcedEnglish = true;
                    filteredTemplate.Text = dataRows.Any() ? dataRows.First().Text : string.Empty;
                }

            }

            return filteredTemplate;
        }
    }
}
