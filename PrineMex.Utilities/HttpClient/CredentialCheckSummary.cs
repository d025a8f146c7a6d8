using System.Collections.Generic;
using System.Linq;

namespace PrineMex.Utilities.HttpClient
{
    /// <summary>
    /// Collects why each credential tried on a cloud scanning target failed (a refused check or a scan without
    /// data), for the target's stored error text and the log.
    /// </summary>
    public class CredentialCheckSummary
    {
        /// <summary>
        /// The scanning targets' ErrorText columns hold 500 characters (AWS region, Azure, Intune, SCCM).
        /// </summary>
        public const int MaxErrorTextLength = 500;

        private readonly List<(string Credential, bool CheckFailed, string Reason)> entries = new List<(string, bool, string)>();

        public void AddFailure(string credentialName, CredentialCheckResult result)
        {
            entries.Add((credentialName, true, result.ToString()));
        }

        public void AddFailure(string credentialName, CredentialCheckOutcome outcome)
        {
            entries.Add((credentialName, true, outcome.Describe()));
        }

        public void AddEmptyResult(string credentialName, string reason)
        {
            entries.Add((credentialName, false, reason));
        }

        /// <summary>
        /// One "credential: reason" part per credential tried, in the order tried.
        /// </summary>
        public string ToErrorText()
        {
            return string.Join("; ", entries.Select(e => $"{e.Credential}: {e.Reason}"));
        }

        public string ToLogText()
        {
            return $"{entries.Count} credential(s) tried: " + string.Join(" | ", entries.Select(e => $"[{e.Credential}] {(e.CheckFailed ? "check failed" : "no result")}: {e.Reason}"));
        }

        /// <summary>
        /// Cuts the text to what the ErrorText column holds; null and shorter texts come back as they are.
        /// </summary>
        public static string Truncate(string text)
        {
            return text == null || text.Length <= MaxErrorTextLength ? text : text.Substring(0, MaxErrorTextLength);
        }
    }
}
