/*
 * Describes an organization group with mail and security flags, addresses and member users, and
 * derives a readable group type from the two flags.
 */
using System;
using System.Collections.Generic;

namespace LS.Models.Office365
{
    public class Office365Group
    {
        private string _groupType;

        public Office365Group()
        {
        }

        public int GroupId { get; set; }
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
        public string GroupType
        {
            get
            {
                // The group type is computed on first read and cached in _groupType, so set
                // MailEnabled and SecurityEnabled before reading it. For example, mail on and
                // security off gives "Distribution Group", and both off gives "Group".
                if (string.IsNullOrEmpty(_groupType))
                {
                    if (MailEnabled && !SecurityEnabled) { _groupType = "Distribution Group"; }
                    else if (!MailEnabled && SecurityEnabled) { _groupType = "Security Group"; }
                    else if (MailEnabled && SecurityEnabled) { _groupType = "Mail Enabled Security Group"; }
                    else { _groupType = "Group"; }
                }

                return _groupType;
            }
        }
    }
}
