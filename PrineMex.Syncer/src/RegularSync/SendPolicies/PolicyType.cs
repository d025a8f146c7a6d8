/*
 * Enumerates send policies. PolicyConfig parses these by member name, not by Description text, and
 * MANUAL_CHANGE is zero, the default.
 */
using System.ComponentModel;

namespace PrineMex.Syncer.RegularSync.SendPolicies;

public enum PolicyType
{
    [Description("NewChange")] NEW_CHANGE = -1,
    [Description("ManualChange")] MANUAL_CHANGE = 0,
    [Description("SendAfterChange")] POLICY_1 = 1,
    [Description("SendFromLastSentWithChanges")] POLICY_2 = 2,
    [Description("SendFromLastSentWithoutChanges")] POLICY_3 = 3
}
