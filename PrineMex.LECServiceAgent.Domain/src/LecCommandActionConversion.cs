/*
 * Extension method that maps an action string to an asset journal OnPremToLecMessageAction.
 */
using PrineMex.Domain.Lec.Enums;

namespace PrineMex.LECServiceAgent.Domain
{
    public static class LecCommandActionConversion
    {
        public static OnPremToLecMessageAction LecActionToAssetJournalCrudAction(this string action)
        {
            // Matching is exact and case-sensitive, so "create" or " CREATE" falls to Unknown. A
            // null string matches no case and also returns Unknown.
            switch (action)
            {
                case "CREATE":
                    return OnPremToLecMessageAction.CloudAssetJournalCreate;
                case "UPDATE":
                    return OnPremToLecMessageAction.CloudAssetJournalUpdate;
                case "DELETE":
                    return OnPremToLecMessageAction.CloudAssetJournalDelete;
                case "DELETEALLFORINTEGRATION":
                    return OnPremToLecMessageAction.CloudAssetJournalDeleteAllForIntegration;
                default:
                    return OnPremToLecMessageAction.Unknown;
            }
        }
    }
}
