/*
 * Holds one organization with its tenant id, address, directory sync details, and the lists of
 * domains, users, groups, mailboxes, licenses, assigned plans, contacts and ActiveSync devices
 * that belong to it. Office365ScanResult gathers these objects in its Organizations list. The
 * domain, group, license, mailbox, assigned plan, contact and ActiveSync device types each also
 * carry an OrganizationId, so they can be tied to an organization by id as well as by list
 * membership.
 */
namespace PrineMex.Domain.Office365
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class Office365Organization : IEntity
    {
        /// <summary>
        /// Every collection starts as an empty list, so code filling an organization can add to any
        /// of them at once without null checks.
        /// </summary>
        public Office365Organization()
        {
            this.Domains = new List<Office365Domain>();
            this.Users = new List<Office365User>();
            this.Groups = new List<Office365Group>();
            this.Mailboxes = new List<Office365Mailbox>();
            this.Licenses = new List<Office365License>();
            this.AssignedPlans = new List<Office365AssignedPlan>();
            this.Contacts = new List<Office365Contact>();
            this.ActiveSyncDevices = new List<Office365ActiveSyncDevice>();
            this.Contacts = new List<Office365Contact>();
        }

        public int Id { get; set; }

        public Guid TenantId { get; set; }

        public string Displayname { get; set; }

        public string Country { get; set; }

        public string City { get; set; }

        public string CountryName { get; set; }

        public string PostalCode { get; set; }

        public string State { get; set; }

        public string Street { get; set; }

        public string TelephoneNumber { get; set; }

        /// <summary>
        /// Both directory sync fields are nullable, so an unknown value stays null rather than
        /// reading as false or a default date.
        /// </summary>
        public DateTime? CompanyLastDirSyncTime { get; set; }

        public bool? DirSyncEnabled { get; set; }

        public List<Office365Domain> Domains { get; set; }

        public List<Office365User> Users { get; set; }

        public List<Office365Group> Groups { get; set; }

        public List<Office365Mailbox> Mailboxes { get; set; }

        public List<Office365License> Licenses { get; set; }

        public List<Office365AssignedPlan> AssignedPlans { get; set; }

        public List<Office365Contact> Contacts { get; set; }

        public List<Office365ActiveSyncDevice> ActiveSyncDevices { get; set; }
    }
}
