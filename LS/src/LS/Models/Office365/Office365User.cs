/*
 * Holds one Office 365 user as read from a tenant: directory attributes, sync and license flags,
 * and links to the groups, licenses, plans, domain, mailboxes and organization it belongs to.
 * Nullable bools and dates keep a value that was not reported apart from false or a default date.
 * No collection has a default, so each list is null until set.
 */
using System;
using System.Collections.Generic;
namespace LS.Models.Office365
{
    public class Office365User
    {
        public int UserId { get; set; }
        /// <summary>
        /// Id of the owning organization, held next to the Organization object further down.
        /// </summary>
        public int OrganizationId { get; set; }
        /// <summary>
        /// Directory object id of the user, a separate value from the local UserId key above.
        /// </summary>
        public Guid ObjectId { get; set; }
        public string UserPrincipalName { get; set; }
        public string DisplayName { get; set; }
        public string Mail { get; set; }
        public bool? AccountEnabled { get; set; }
        public string AgeGroup { get; set; }
        public string City { get; set; }
        public string Company { get; set; }
        public string ConsentProvidedForMinor { get; set; }
        public string CreationType { get; set; }
        public string Department { get; set; }
        public bool? DirSyncEnabled { get; set; }
        public string FacsimileTelephoneNumber { get; set; }
        public string GivenName { get; set; }
        public bool? IsCompromised { get; set; }
        public string ImmutableId { get; set; }
        public bool? IsGlobalAdministrator { get; set; }
        public bool? IsLicensed { get; set; }
        public string JobTitle { get; set; }
        public DateTime? LastDirSyncTime { get; set; }
        public string LegalAgeGroupClassification { get; set; }
        public string MailNickName { get; set; }
        public string Mobile { get; set; }
        public string OnPremisesSecurityIdentifier { get; set; }
        /// <summary>
        /// Held as one string, not a list.
        /// </summary>
        public string OtherMails { get; set; }
        public string PasswordPolicies { get; set; }
        public string PasswordProfile { get; set; }
        public string PhysicalDeliveryOfficeName { get; set; }
        public int? PostalCode { get; set; }
        public string PreferredLanguage { get; set; }
        public DateTime? RefreshTokensValidFromDateTime { get; set; }
        public string State { get; set; }
        public string Street { get; set; }
        public string Surname { get; set; }
        public string TelephoneNumber { get; set; }
        public string UsageLocation { get; set; }
        public string UserType { get; set; }
        public string DistinguishedName { get; set; }
        public bool? ResetPasswordOnNextLogon { get; set; }
        public DateTime? LastMailboxLogon { get; set; }
        public List<Office365Group> Groups { get; set; }
        public List<Office365License> Licenses { get; set; }
        public List<Office365AssignedPlan> AssignedPlans { get; set; }
        public Office365Domain Domain { get; set; }
        public List<Office365Mailbox> Mailboxes { get; set; }
        public Office365Organization Organization { get; set; }
        /// <summary>
        /// Username and Userdomain are plain strings separate from UserPrincipalName; the three
        /// Manager fields carry the manager the same way, by name only rather than as an
        /// Office365User.
        /// </summary>
        public string Username { get; set; }
        public string Userdomain { get; set; }
        public string ManagerDisplayName { get; set; }
        public string ManagerUserdomain { get; set; }
        public string ManagerUsername { get; set; }
    }
}
