/*
 * Holds one group of an organization with its mail and security flags, address fields and member
 * users. ProxyAddresses is kept as one string rather than a list.
 */
namespace PrineMex.Domain.Office365
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class Office365Group : IEntity
    {
        /// <summary>
        /// Users starts as an empty list so members can be added without a null check; the public
        /// setter can still replace it.
        /// </summary>
        public Office365Group()
        {
            this.Users = new List<Office365User>();
        }

        public int Id { get; set; }

        public Guid ObjectId { get; set; }

        public int OrganizationId { get; set; }

        public string DisplayName { get; set; }

        public string Description { get; set; }

        public bool MailEnabled { get; set; }

        public bool SecurityEnabled { get; set; }

        public string Mail { get; set; }

        public string MailNickname { get; set; }

        public string ProxyAddresses { get; set; }

        public List<Office365User> Users { get; set; }
    }
}
