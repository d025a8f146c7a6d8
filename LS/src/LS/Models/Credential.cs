using LS.Enums;
using log4net;
using System;
using System.Linq;
using System.Text;

namespace LS.Models{
    /// <summary>
    /// Represents a Credential
    /// </summary>
    public struct Credential{
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="credID">The id of the Credential</param>
        /// <param name="name">The name of the Credential</param>
        /// <param name="type">The type of the Credential</param>
        public Credential(int credID, string name, CredentialType type) : this() {
            // The : this() call on the struct constructor is needed before properties can be
            // assigned.
            CredID = credID;
            Name = name;
            Type = type;
            // Icon is taken from the type at construction; changing Type later does not update it.
            Icon = type.GetIcon();
        }

        /// <summary>
        /// CredID
        /// </summary>
        public int CredID { get; set; }
        /// <summary>
        /// Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Type
        /// </summary>
        public CredentialType Type { get; set; }
        /// <summary>
        /// Icon
        /// </summary>
        public string Icon;

        /// <summary>
        /// Deep copy
        /// </summary>
        /// <returns></returns>
        public Credential Clone() {
            // Icon is copied over explicitly so a copy keeps its value even if it was changed
            // after construction.
            return new Credential(CredID, Name, Type) { Icon = Icon };
        }

        /// <summary>
        /// To string
        /// </summary>
        /// <returns></returns>
        #region override ToString()
        public override string ToString() {
            StringBuilder result = new StringBuilder("*** Credential ***   \n");
            result.Append("CredID : " + CredID + "\n");
            result.Append("Name : " + Name + "\n");
            result.Append("Type : " + Type + "\n");
            result.Append("Icon : " + Icon + "\n");
            result.Append("******   \n");
            return result.ToString();
        }
        #endregion
    }
}
