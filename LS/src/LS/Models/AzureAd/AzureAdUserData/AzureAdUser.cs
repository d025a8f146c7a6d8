using System;

namespace LS.Models.AzureAd.AzureAdUserData
{
    /// <summary>An Azure AD user as the scanning service stores it (table AzureAdUser), with the user's manager.</summary>
    public class AzureAdUser
    {
        /// <summary>The user's Id, which is also its AzureAdObject's id.</summary>
        public int AzureAdUserId { get; set; }
        public bool AccountEnabled { get; set; }
        public string CompanyName { get; set; }
        public DateTime? DeletedDateTime { get; set; }
        public string Department { get; set; }
        public string DisplayName { get; set; }
        public string EmployeeId { get; set; }
        public string EmployeeType { get; set; }
        public string JobTitle { get; set; }
        public DateTime? LastChanged { get; set; }
        public DateTime? LastLogon { get; set; }
        public DateTime? LastPasswordChangeDateTime { get; set; }
        public string ManagerUpn { get; set; }
        public string PasswordPolicies { get; set; }
        public string PasswordProfile { get; set; }
        public string UserPrincipalName { get; set; }
        /// <summary>The user whose UserPrincipalName is ManagerUpn; null when there is none.</summary>
        public AzureAdUser Manager { get; set; }
    }
}
