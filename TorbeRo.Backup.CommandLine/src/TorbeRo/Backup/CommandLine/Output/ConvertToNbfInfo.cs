using System;
using System.Runtime.Serialization;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    /// <summary>
    /// Plan output object
    /// </summary>
    [Serializable]
    [DataContract]
    [System.Reflection.Obfuscation]
    public class ConvertToNbfInfo : OutputObjectBase
    {
        /// <summary>
        /// Gets or sets the plan name.
        /// </summary>
        [DataMember]
        public string PlanName { get; set; }
        
        /// <summary>
        /// Gets or sets the converted plan ID.
        /// </summary>
        [DataMember]
        public Guid PlanID { get; set; }

        /// <summary>
        /// Determines if in "Force" mode
        /// </summary>
        [DataMember]
        public bool Force { get; set; }
    }
}
