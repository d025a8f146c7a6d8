using System;
using System.Data;
using LS.WS;

namespace LS.Models
{
    /// <summary>The audit fields of a user's tblADusers row that the user page's AD audit tab shows.</summary>
    public class AdUserAudit
    {
        public AdUserAudit(DataRow user)
        {
            IsEnabled = UserTabs.GetBool(user, "IsEnabled") ?? true;
            ExpirationDate = UserTabs.GetDate(user, "ExpirationDate");
            LockoutDate = UserTabs.GetDate(user, "LockoutDate");
            LastLogon = UserTabs.GetDate(user, "LastLogon");
            PasswordLastSet = UserTabs.GetDate(user, "PasswordLastSet");
            PasswordChangeableDate = UserTabs.GetDate(user, "PasswordChangeableDate");
            PasswordExpirationDate = UserTabs.GetDate(user, "PasswordExpirationDate");
            PasswordRequired = UserTabs.GetBool(user, "PasswordRequired");
            PasswordNeverExpires = UserTabs.GetBool(user, "PasswordNeverExpires");
            UserCannotChangePassword = UserTabs.GetBool(user, "UserCannotChangePassword");
        }

        public bool IsEnabled { get; }
        public DateTime? ExpirationDate { get; }
        public DateTime? LockoutDate { get; }
        public DateTime? LastLogon { get; }
        public DateTime? PasswordLastSet { get; }
        public DateTime? PasswordChangeableDate { get; }
        public DateTime? PasswordExpirationDate { get; }
        public bool? PasswordRequired { get; }
        public bool? PasswordNeverExpires { get; }
        public bool? UserCannotChangePassword { get; }
    }

    /// <summary>The user's AD row as the user page's AD tabs head it: when it last changed.</summary>
    public class AdUserInfo
    {
        public AdUserInfo(DataRow user)
        {
            Row = user;
            LastChanged = UserTabs.GetDate(user, "Lastchanged");
        }

        public DataRow Row { get; }
        public DateTime? LastChanged { get; }
    }
}
