/*
 * Lazily normalizes SQL command text: each run of carriage returns, line feeds, tabs and spaces
 * becomes a single space, and every other character passes through unchanged.
 */
using Irony.Ast;
using Irony.Parsing;
using PrineMex.IDL.Infrastructure;
using System.Collections.Generic;

namespace PrineMex.DL.Infrastructure
{
    public class SqlCommandParser : ISqlCommandParser
    {
        public IEnumerable<char> ParseSqlCommand(string sqlCommand)
        {
            // True right after a space has been emitted, so the rest of that whitespace run is
            // dropped; for example "a \r\n b" yields "a b".
            var ignoreWhiteSpace = false;

            var min = sqlCommand.Length;

            for (var i = 0; i < min; i++)
            {
                char c = sqlCommand[i];

                if (c == '\r' || c == '\n' || c == '\t')
                {
                    if (!ignoreWhiteSpace)
                    {
                        ignoreWhiteSpace = true;
                        yield return ' ';
                    }
                }
                else
                {
                    if (c == ' ' && ignoreWhiteSpace) continue;
                    // Any non-whitespace character clears the flag, while a literal space sets it
                    // so a following newline adds nothing.
                    ignoreWhiteSpace = (c == ' ');
                    yield return c;
                }
            }
        }
    }
}
