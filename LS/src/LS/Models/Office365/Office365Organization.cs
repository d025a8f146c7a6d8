/*
 * Holds one scanned Office 365 tenant as plain data: its address and phone fields, directory sync
 * state, and lists of the domains, users, administrators, groups, mailboxes, licenses, assigned
 * plans and contacts found for it. None of the lists has a default, so each stays null until a
 * caller assigns it.
 */
using System;
using System.Collections.Generic;
namespace LS.Models.Office365
{
    public class Office365Organization
    {
        public int OrganizationId { get; set; }
        public Guid TenantId { get; set; }
        public string Displayname { get; set; }
        public string Country { get; set; }
        public string City { get; set; }
        public string CountryName { get; set; }
        public int? PostalCode { get; set; }
        public string State { get; set; }
        public string Street { get; set; }
        public string TelephoneNumber { get; set; }
        /// <summary>
        /// Nullable, so a tenant with no sync time leaves this null rather than DateTime.MinValue.
        /// </summary>
        public DateTime? CompanyLastDirSyncTime { get; set; }
        public bool? DirSyncEnabled { get; set; }
        public List<Office365Domain> Domains { get; set; }
        public List<Office365User> Users { get; set; }
        public List<Office365Administrator> Administrators { get; set; }
        public List<Office365Group> Groups { get; set; }
        public List<Office365Mailbox> Mailboxes { get; set; }
        public List<Office365License> Licenses { get; set; }
        public List<Office365AssignedPlan> AssignedPlans { get; set; }
        public List<Office365Contact> Contacts { get; set; }
        public DateTime LastScan { get; set; }
    }
}
