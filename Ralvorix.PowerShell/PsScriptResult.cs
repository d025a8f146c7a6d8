/*
 * Outcome of one script: its 1-based position in the batch, the objects it emitted, a status and
 * error text. ExecuteScripts appends the final object to Items only when it counts as success.
 */
using System.Collections.Generic;
using System.Management.Automation;
using System.Runtime.InteropServices;

namespace Ralvorix.PowerShell
{
    [ComVisible(false)]
    public class PsScriptResult
    {
        public int Index { get; }

        public List<PSObject> Items { get; set; } = new List<PSObject>();

        public PsTaskStatus Status { get; set; }

        public string ErrorMessage { get; set; }

        public PsScriptResult(int index, PsTaskStatus status)
        {
            Index = index;
            Status = status;
        }
    }
}
