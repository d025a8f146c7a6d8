using System.Runtime.InteropServices;

namespace PrineMex.Domain.Enums
{
    /// <summary>
    /// Result of one prerequisite check; Unknown until the check has run.
    /// </summary>
    [ComVisible(false)]
    public enum PrerequisiteResultStatus
    {
        Unknown,
        Ok,
        NotOk,
        Failure,
        Failed,
        Done,
        Skipped
    }
}
