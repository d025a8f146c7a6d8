using System;
using System.Runtime.Serialization;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    /// <summary>
    /// License output info
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation]
    [DataContract]
    public class LicenseInfo : OutputObjectBase
    {
        /// <summary>
        /// Gets or sets the license holder user.
        /// </summary>
        [DataMember]
        public string User { get; set; }

        /// <summary>
        /// Gets or sets the license ID.
        /// </summary>
        [DataMember]
        public Guid Id { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseInfo" /> class.
        /// </summary>
        public LicenseInfo()
        {
            // Guid.Empty and an empty user mean that no license details were filled in.
            Id = Guid.Empty;
            User = "";
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="LicenseInfo" /> class.
        /// </summary>
        /// <param name="id">The license id.</param>
        /// <param name="userEmail">The license holder user email.</param>
        public LicenseInfo(Guid id, string userEmail)
        {
            // Both arguments are stored unchecked, so a null email serializes as a null User.
            Id = id;
            User = userEmail;
        }
    }
}
