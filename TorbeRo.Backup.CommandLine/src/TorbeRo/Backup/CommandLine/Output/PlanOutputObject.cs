using System;
using System.Runtime.Serialization;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    /// <summary>
    /// Plan output object
    /// </summary>
    [DataContract]
    [System.Reflection.Obfuscation]
    public class PlanOutputObject : OutputObjectBase
    {
        /// <summary>
        /// Gets or sets the plan ID.
        /// </summary>
        [DataMember]
        public Guid Id;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlanOutputObject" /> class.
        /// </summary>
        public PlanOutputObject()
        {
            // Guid.Empty means no plan was produced.
            Id = Guid.Empty;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public override void Clear()
        {
            // Resets the ID before the base reset, so a reused instance does not report the
            // previous plan.
            Id = Guid.Empty;
            base.Clear();
        }
    }
}
