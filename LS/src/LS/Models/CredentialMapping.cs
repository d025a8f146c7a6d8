using LS.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace LS.Models
{
    /// <summary>
    /// Represents a Credential Mapping
    /// </summary>
    public class CredentialMapping
    {
        /// <summary>
        /// Leaves Credentials null, so ToString on an instance built this way throws when it
        /// enumerates them.
        /// </summary>
        public CredentialMapping()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="type">The Credential Type</param>
        /// <param name="mapping">The mapping</param>
        /// <param name="credentials">Dictionary of The Credentials, a key is a Credential Type description and a value is the 
        /// Credential</param>
        /// <param name="itemID">ScanID or GroupID or '1' for Global</param>
        /// <param name="scanserver">LAN IP of scan server, optional</param>
        /// <param name="keyvalue">The UI generated path value for the location.</param>
        public CredentialMapping(CredentialMappingType type, string mapping,
            Dictionary<int, Credential> credentials, string itemID, string scanserver, string keyvalue)
            : this() {
            Type = type;
            Mapping = mapping;
            // The dictionary is stored by reference, not copied.
            Credentials = credentials;
            ItemID = itemID;
            Scanserver = scanserver;
            Keyvalue = keyvalue;
        }

        /// <summary>
        /// Type
        /// </summary>
        public CredentialMappingType Type { get; set; }
        /// <summary>
        /// Mapping
        /// </summary>
        public string Mapping { get; set; }
        /// <summary>
        /// Credentials
        /// </summary>
        public Dictionary<int, Credential> Credentials { get; set; }
        /// <summary>
        /// ItemID
        /// </summary>
        public string ItemID { get; set; }
        /// <summary>
        /// Scanserver
        /// </summary>
        public string Scanserver { get; set; }
        /// <summary>
        /// Keyvalue
        /// </summary>
        public string Keyvalue { get; set; }

        /// <summary>
        /// Deep copy
        /// </summary>
        /// <returns></returns>
        public CredentialMapping Clone() {
            // The Credentials dictionary is shared with the copy, so adding or removing an entry
            // on one is seen by the other.
            return new CredentialMapping(Type, Mapping, Credentials, ItemID, Scanserver, Keyvalue);
        }

        /// <summary>
        /// To string
        /// </summary>
        /// <returns></returns>
        #region override ToString()
        public override string ToString() {
            StringBuilder result = new StringBuilder("*** CredentialMapping ***   \n");
            result.Append("ItemID : " + ItemID + "\n");
            result.Append("Type : " + Type + "\n");
            result.Append("Mapping : " + Mapping + "\n");
            result.Append("Scanserver : " + Scanserver + "\n");
            result.Append("Keyvalue : " + Keyvalue + "\n");
            result.Append("Credentials : " + "\n");
            // Each Credential is printed through its own ToString, so its multi-line block is
            // nested inside this one.
            foreach (Credential c in Credentials.Values) {
                result.Append(c + "\n");
            }
            result.Append("******   \n");
            return result.ToString();
        }
        #endregion
    }
}
