/*
 * Collects Id, Name and Type records in a list that is serialized as Bunches. AddBunchToList
 * appends one record per call, and ClearList empties the same list in place. Account has no
 * DataMember, so data-contract serialization leaves it out.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using TorbeRo.Base.CommandLine;

namespace TorbeRo.Backup.CommandLine.Output
{
    [Obfuscation]
    [DataContract]
    [Serializable]
    public class BunchesList : OutputObjectBase
    {
        [Obfuscation]
        [DataContract]
        public class Bunch
        {
            [DataMember]
            public string Id { get; set; }
            [DataMember]
            public string Name { get; set; }
            [DataMember]
            public string Type { get; set; }
        }

        private List<Bunch> m_bunches = new List<Bunch>();

        public AccountInfo Account { get; set; }

        [DataMember]
        public List<Bunch> Bunches
        {
            get { return m_bunches; }
            // Replaces the list that both helper methods work on. Assigning null makes those
            // methods throw.
            set { m_bunches = value; }
        }

        /// <summary>
        /// Duplicate ids are not checked.
        /// </summary>
        public void AddBunchToList(string id, string name, string type)
        {
            var b = new Bunch { Id = id, Name = name, Type = type };
            Bunches.Add(b);
        }

        public void ClearList()
        {
            Bunches.Clear();
        }
    }
}
