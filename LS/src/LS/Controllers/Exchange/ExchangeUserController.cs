/*
 * Reads data about a user, keyed by user principal name, from the tblExchange tables into model
 * objects through Utils.DataTableToList. GetAllUserData loads the user row first and, only when
 * one exists, fills in its groups, mailboxes, licenses and server with separate queries keyed by
 * the user's ID, UPN and server ID; otherwise it returns null.
 */
using System.Collections.Generic;
using System.Linq;
using LS.Models.Exchange;
using System.Data;

namespace LS.Controllers.Exchange
{
    public class ExchangeUserController
    {
        /// <summary>
        /// True when at least one user row has this UPN, without loading the user.
        /// </summary>
        public static bool GetHasData(string upn)
        {
            DataTable table = DB.ExecuteDataset(@"SELECT UserId FROM tblExchangeUser WHERE UserPrincipalName = @upn",
                DB.NewDBParameter("@upn", upn));
            return table.Rows.Count > 0;
        }

        public static ExchangeUser GetAllUserData(string upn)
        {
            ExchangeUser user = GetUserData(upn);
            if (user != null)
            {
                user.Groups = GetGroupsByUserId(user.UserId);
                user.Mailboxes = GetMailboxesByUpn(user.UserPrincipalName);
                user.Licenses = GetLicensesByUserId(user.UserId);
                user.Server = ExchangeServerController.GetServerByServerId(user.ServerId);
            }
            return user;
        }

        /// <summary>
        /// Returns null when no row matches; with several matching rows only the first is used.
        /// </summary>
        private static ExchangeUser GetUserData(string upn)
        {
            DataTable table = DB.ExecuteDataset(
                @"SELECT tblExchangeUser.* FROM tblExchangeUser WHERE tblExchangeUser.UserPrincipalName = @upn", DB.NewDBParameter("@upn", upn));
            if (table.Rows.Count == 0)
            {
                return null;
            }
            return Utils.DataTableToList<ExchangeUser>(table).First();
        }

        /// <summary>
        /// Groups are found through tblExchangeGroupMember and ordered by group name.
        /// </summary>
        private static List<ExchangeGroup> GetGroupsByUserId(int userid)
        {
            return Utils.DataTableToList<ExchangeGroup>(DB.ExecuteDataset(
                @"SELECT tblExchangeGroup.* FROM tblExchangeGroup 
                                       INNER JOIN tblExchangeGroupMember ON tblExchangeGroupMember.GroupId = tblExchangeGroup.GroupId
                                       WHERE tblExchangeGroupMember.UserId = @userId ORDER BY tblExchangeGroup.Name",
                                       DB.NewDBParameter("@userId", userid)));
        }

        /// <summary>
        /// The inner join with tblExchangeMailboxStatistics leaves out mailboxes without a
        /// statistics row and maps TotalItemSize to Size; each remaining mailbox then gets its
        /// addresses by one extra query per mailbox.
        /// </summary>
        private static List<ExchangeMailbox> GetMailboxesByUpn(string upn)
        {
            List<ExchangeMailbox> mailboxes = Utils.DataTableToList<ExchangeMailbox>(DB.ExecuteDataset(
                @"SELECT tblExchangeMailbox.*, tblExchangeMailboxStatistics.TotalItemSize AS Size FROM tblExchangeMailbox
                                            INNER JOIN tblExchangeMailboxStatistics ON tblExchangeMailboxStatistics.MailboxId = tblExchangeMailbox.MailboxId 
                                            WHERE tblExchangeMailbox.UserPrincipalName = @upn ORDER BY tblExchangeMailbox.DisplayName",
                                            DB.NewDBParameter("@upn", upn)));

            foreach (ExchangeMailbox mbox in mailboxes)
            {
                mbox.Addresses = DB.ExecuteDataset(@"SELECT Address FROM tblExchangeMailboxAddress WHERE MailboxId = @mailboxId",
                DB.NewDBParameter("@mailboxId", mbox.MailboxId)).AsEnumerable().Select(x => x.Field<string>("Address")).ToList();
            }

            return mailboxes;
        }
    
        /// <summary>
        /// TOP 1 limits the list to at most one license, the first by product name, even when the
        /// user has several.
        /// </summary>
        private static List<ExchangeLicense> GetLicensesByUserId(int userId)
        {
            return Utils.DataTableToList<ExchangeLicense>(DB.ExecuteDataset(
                @"SELECT TOP 1 tblExchangeLicense.* FROM tblExchangeLicense 
                                       INNER JOIN tblExchangeUserLicense ON tblExchangeUserLicense.LicenseId = tblExchangeLicense.LicenseId 
                                       WHERE tblExchangeUserLicense.UserId = @userId ORDER BY tblExchangeLicense.ProductName",
                                       DB.NewDBParameter("@userId", userId)));
        }
    }
}
