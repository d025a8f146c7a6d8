/*
 * Classifies SQL command text by its leading keyword and, for INSERT, UPDATE and DELETE, pulls out
 * a normalised table name. GetTableName first collapses whitespace with ReplaceSpecialCharacters,
 * then asks GetStatementType which table-name pattern to apply; any other statement type, or a
 * failed match, yields null.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;

namespace LS.AssetJournal
{
    public static class SQLCommandParser
    {
        static readonly Regex RegexParseStatementTypeInsert = new Regex(@"^(\s*)INSERT", RegexOptions.IgnoreCase);
        static readonly Regex RegexParseStatementTypeUpdate = new Regex(@"^(\s*)UPDATE", RegexOptions.IgnoreCase);
        static readonly Regex RegexParseStatementTypeDelete = new Regex(@"^(\s*)DELETE", RegexOptions.IgnoreCase);
        static readonly Regex RegexParseStatementTypeSelect = new Regex(@"^(\s*)SELECT", RegexOptions.IgnoreCase);
        static readonly Regex RegexParseStatementTypeBatch = new Regex(@"^(\s*)BATCH", RegexOptions.IgnoreCase);

        /// <summary>
        /// Captures the text after INSERT (and an optional INTO) up to the first opening
        /// parenthesis; the lookahead keeps a match from starting before INTO.
        /// </summary>
        static readonly Regex RegexParseTableNameInsert = new Regex(@"(?<=(INSERT)( *?)(INTO)?)(?!.*INTO)(.*?)(?=\()", RegexOptions.IgnoreCase);
        /// <summary>
        /// Captures what lies between "UPDATE " and the whitespace before SET, so "UPDATE dbo.Asset
        /// SET x = 1" gives "dbo.Asset".
        /// </summary>
        static readonly Regex RegexParseTableNameUpdate = new Regex(@"(?<=UPDATE ).*?(?=\sSET)", RegexOptions.IgnoreCase);
        /// <summary>
        /// Captures the text after DELETE (and an optional FROM) up to "where"; a DELETE with no
        /// WHERE does not match, so GetTableName returns null.
        /// </summary>
        static readonly Regex RegexParseTableNameDelete = new Regex(@"(?<=(DELETE)(\s*?)(FROM)?)(?!\s*FROM)(.*?)(?=where)", RegexOptions.IgnoreCase);



        public static string GetTableName(IDbCommand cmd, StatementType? statementType = null)
        {
            Regex regex;
            // The text is normalised first because '.' in the patterns does not cross line breaks
            // and the UPDATE pattern needs a literal space.
            var sql = new string(ReplaceSpecialCharacters(cmd.CommandText).ToArray());
            switch (GetStatementType(sql))
            {
                case StatementType.Insert:
                    regex = RegexParseTableNameInsert;
                    break;

                case StatementType.Update:
                    regex = RegexParseTableNameUpdate;
                    break;

                case StatementType.Delete:
                    regex = RegexParseTableNameDelete;
                    break;

                default:
                    return null;
            }


            var regexMatch = regex.Match(sql);
            if (regexMatch.Success)
            {
                // Drops the "dbo." schema prefix, bracketed or not and in any case, then the
                // brackets, and upper-cases the result, so "[dbo].[Asset]", "DBO.Asset" and
                // "dbo.asset" resolve to the same key.
                return LS.Strings.RemoveBrackets(Regex.Replace(regexMatch.ToString(), @"\[?dbo\]?\.", string.Empty, RegexOptions.IgnoreCase)).ToUpperInvariant();
            }

            return null;
        }

        /// <summary>
        /// Only the keyword at the very start, after optional whitespace, is checked, and the first
        /// pattern that matches wins.
        /// </summary>
        public static StatementType? GetStatementType(string sqlText)
        {
            if (RegexParseStatementTypeInsert.IsMatch(sqlText))
            {
                return StatementType.Insert;
            }

            if (RegexParseStatementTypeUpdate.IsMatch(sqlText))
            {
                return StatementType.Update;
            }

            if (RegexParseStatementTypeDelete.IsMatch(sqlText))
            {
                return StatementType.Delete;
            }

            if (RegexParseStatementTypeSelect.IsMatch(sqlText))
            {
                return StatementType.Select;
            }

            if (RegexParseStatementTypeBatch.IsMatch(sqlText))
            {
                return StatementType.Batch;
            }

            return null;
        }

        /// <summary>
        /// Collapses each run of tabs, line breaks and spaces into one character, lazily. For
        /// "A\r\n  B", 'A' passes, '\r' becomes ' ', and the rest is skipped until 'B', giving "A
        /// B".
        /// </summary>
        private static IEnumerable<char> ReplaceSpecialCharacters(string input)
        {
            bool removed = false;
            foreach (char c in input)
            {
                if (c == '\r' || c == '\n' || c == '\t')
                {
                    if (removed) continue;
                    removed = true;
                    yield return ' ';
                    continue;
                }

                if (c == ' ' && removed) continue;

                removed = c == ' ';
                yield return c;
            }
        }
    }
}
