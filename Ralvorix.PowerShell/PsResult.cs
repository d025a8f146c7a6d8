/*
 * Outcome of running a batch of scripts on one target: an overall status and error text, plus one
 * PsScriptResult per script in run order.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Ralvorix.PowerShell
{
    [ComVisible(false)]
    public class PsResult
    {
        public string Target { get; }

        public PsTaskStatus Status { get; set; }

        public string ErrorMessage { get; set; }

        public IList<PsScriptResult> ScriptResults { get; } = new List<PsScriptResult>();

        public PsResult(string target, PsTaskStatus status)
        {
            Target = target;
            Status = status;
        }
    }
}
