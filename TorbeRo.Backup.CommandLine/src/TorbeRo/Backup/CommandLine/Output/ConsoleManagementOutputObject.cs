/*
 * Output object that gathers notification messages, appended in call order by AddNotification,
 * into the serialized Messages list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    [DataContract]
    [System.Reflection.Obfuscation]
    public class ConsoleManagementOutputObject: OutputObjectBase
    {

        [DataMember]
        public List<string> Messages = new List<string>();

        public void AddNotification(string message)
        {
            Messages.Add(message);
        }

        /// <summary>
        /// Empties the messages first, then lets the base class reset its own state.
        /// </summary>
        public override void Clear()
        {
            Messages.Clear();
            base.Clear();
        }
    }
}
