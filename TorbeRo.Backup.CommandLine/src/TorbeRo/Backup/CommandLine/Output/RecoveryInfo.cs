using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    /// <summary>
    /// Recovery info
    /// </summary>
    [Serializable]
    [DataContract]
    [System.Reflection.Obfuscation]
    public class RecoveryInfo : OutputObjectBase
    {
        /// <summary>
        /// Gets or sets the type of the recovery action.
        /// </summary>
        [DataMember]
        public string RecoveryType { get; set; }

        /// <summary>
        /// Gets or sets the destination path.
        /// </summary>
        [DataMember]
        public string DestinationPath { get; set; }

        /// <summary>
        /// Gets or sets the recovery steps.
        /// </summary>
        [DataMember]
        public List<String> Steps { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="RecoveryInfo" /> class.
        /// </summary>
        public RecoveryInfo()
        {
            // Empty strings rather than null, so the output has these fields even when no recovery
            // action is recorded.
            RecoveryType = "";
            DestinationPath = "";
            // Steps are kept in the order they are added.
            Steps = new List<string>();
        }
    }
}
