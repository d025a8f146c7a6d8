using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;


using Rebex;

namespace Rebex.TerminalEmulation
{
    /// <summary>
    /// Provides methods for creation of commonly used system prompts.
    /// </summary>
    /// <exclude/>
    internal static class SystemPrompts
    {
        static readonly Regex promptPattern;

        static SystemPrompts()
        {
            List<string> patterns = new List<string>();
            // The named group VAR appears in both alternatives, so whichever alternative matches
            // fills it.
            patterns.Add(@"[^@]+@[^:]+:(?<VAR>.*)[$#>] ?");
            patterns.Add(@"[^@]+@[^ ]+\ (?<VAR>.*)[$#>] ?");
            SystemPrompts.promptPattern = new Regex(SystemPrompts.BuildPattern(patterns));
        }

        private static string BuildPattern(List<string> patterns)
        {
            StringBuilder builder = new StringBuilder();

            for (int i = 0; i < patterns.Count; ++i)
            {
                if (i > 0)
                    builder.Append('|');

                builder.Append(string.Format(@"({0})", patterns[i]));
            }

            // Alternatives are grouped and anchored with $, so only a prompt at the end of the
            // text matches.
            return string.Format(@"({0})$", builder.ToString());
        }

        /// <summary>
        /// Builds a system prompt.
        /// </summary>
        /// <param name="prompt">Prompt of the system.</param>
        /// <returns>Prompt pattern for the specified system prompt.</returns>
        public static string CreatePromptPattern(string prompt)
        {
            Match match = SystemPrompts.promptPattern.Match(prompt);
            Group variable = match.Groups["VAR"];

            if (match.Success)
            {
                if (variable.Success)
                {
                    string prefix = prompt.Substring(0, variable.Index);
                    string suffix = prompt.Substring(variable.Index + variable.Length);

                    return string.Format(
                        "regex:{0}.*{1}",
                        Regex.Escape(prefix),
                        Regex.Escape(suffix));
                }
            }

            return string.Format("string:{0}", prompt);
        }
    }
}
