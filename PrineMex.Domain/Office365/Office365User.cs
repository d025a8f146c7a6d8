/*
 * Record of one Office 365 directory user within an organization, holding profile, contact, sync
 * and licensing attributes plus the list of assigned plans.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.Office365
{
    [ComVisible(false)]
    public class Office365User : IEntity
    {
        #region Constructors

        /// <summary>
        /// AssignedPlans starts as an empty list, so plans can be added at once; it is null only if
        /// a caller assigns null.
        /// </summary>
        public Office365User()
        {
            AssignedPlans = new List<Office365AssignedPlan>(); 
        }

        #endregion

        #region Properties

        /// <summary>
        /// Integer key alongside ObjectId, which is a Guid; the two are set independently.
        /// </summary>
        public int Id { get; set; }

        public Guid ObjectId { get; set; }

        public int OrganizationId { get; set; }

        public string UserPrincipalName { get; set; }

        public string DisplayName { get; set; }

        public string Mail { get; set; }

        /// <summary>
        /// Nullable flags separate a value that was not reported from an explicit false.
        /// </summary>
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
        /// Held as one string, not a list, so how multiple addresses are joined is left to whoever
        /// sets it.
        /// </summary>
        public string OtherMails { get; set; }

        public string PasswordPolicies { get; set; }

        /// <summary>
        /// Kept as plain text, with no structure imposed here.
        /// </summary>
        public string PasswordProfile { get; set; }

        public string PhysicalDeliveryOfficeName { get; set; }

        public string PostalCode { get; set; }

        public string PreferredLanguage { get; set; }

        public DateTime? RefreshTokensValidFromDateTime { get; set; }

        public string State { get; set; }

        public string Street { get; set; }

        public string Surname { get; set; }

        public string TelephoneNumber { get; set; }

        public string UsageLocation { get; set; }

        public string UserType { get; set; }

        /// <summary>
        /// The manager appears only as a principal name string, not as a linked user object.
        /// </summary>
        public string ManagerUpn { get; set; }

        public string DistinguishedName { get; set; }

        public bool? ResetPasswordOnNextLogon { get; set; }

        public List<Office365AssignedPlan> AssignedPlans { get; set; }

        /// <summary>
        /// Set independently of DisplayName, GivenName and Surname; nothing here builds one from
        /// the others.
        /// </summary>
        public string Name { get; set; }

        #endregion
    }
}
