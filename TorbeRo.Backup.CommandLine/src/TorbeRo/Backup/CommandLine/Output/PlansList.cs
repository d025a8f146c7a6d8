/*
 * Collects plan rows for command-line output; each Plan carries a name, ID, result, tag and type,
 * and AddPlanToList builds one and appends it to the serialized Plans list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TorbeRo.Backup;

namespace TorbeRo.Backup.CommandLine.Output
{
    [DataContract]
    [System.Reflection.Obfuscation]
    public class PlansList
    {

        [DataContract]
        [System.Reflection.Obfuscation]
        public class Plan
        {
            [DataMember]
            public String Name { get; set; }

            [DataMember]
            public Guid ID { get; set; }

            [DataMember]
            public String Result { get; set; }

            [DataMember]
            public String Tag { get; set; }

            [DataMember]
            public String Type { get; set; }
            
            public Plan()
            {
            }

            /// <summary>
            /// Type is not a parameter here and stays null; AddPlanToList sets it after
            /// construction.
            /// </summary>
            public Plan(string name, Guid id, string tag, string result)
            {
                Name = name;
                ID = id;
                Result = result;
                Tag = tag;
            }
            
        }

        [DataMember]
        public List<Plan> Plans = new List<Plan>();

        /// <summary>
        /// Arguments go tag then result, matching the Plan constructor order rather than the order
        /// the properties are declared.
        /// </summary>
        public void AddPlanToList(String name, Guid id, String tag, String result, String type)
        {
            Plan a = new Plan(name, id, tag, result);
            a.Type = type;
            Plans.Add(a);
        }

        public void ClearList()
        {
            Plans.Clear();
        }
    }
}
