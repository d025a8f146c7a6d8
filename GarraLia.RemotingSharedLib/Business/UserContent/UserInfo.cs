using System;

namespace GarraLia.RemotingSharedLib.Business.UserContent
{
    /// <summary>
    /// The account of this computer's user at the control station: access rights and report mail.
    /// </summary>
    [Serializable]
    public class UserInfo
    {
        public UserProfileAccess UserProfile { get; set; } = new UserProfileAccess();
        public ReportAlert ReportAlert { get; set; } = new ReportAlert();
    }

    /// <summary>
    /// Restricted access: the agent's console asks for the administrator's password, and backup or
    /// restore run only when authorized.
    /// </summary>
    [Serializable]
    public class UserProfileAccess
    {
        public bool IsRestrictedAccess { get; set; }
        public string AdministratorEmail { get; set; }
        public string Password { get; set; }
        public bool AuthorizeBackup { get; set; }
        public bool AuthorizeRestore { get; set; }
    }

    [Serializable]
    public class ReportAlert
    {
        public string MailAddress { get; set; }
        public SendReportType SendReportType { get; set; }
    }

    public enum SendReportType
    {
        Never,
        AfterEveryJob,
        OnlyWarningAndErrors
    }
}
