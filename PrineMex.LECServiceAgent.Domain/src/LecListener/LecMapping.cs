/*
 * Describes how received entities and their fields translate to local names. A LecMapping holds a
 * list of Entity, each with a Name, a LocalName and a list of Field, and each Field pairs a Name
 * with a LocalName. No constructor creates these lists, so Entities and Fields stay null until
 * they are assigned.
 */
using System.Collections.Generic;
using System.Dynamic;

namespace PrineMex.LECServiceAgent.Domain.LecListener
{
    public class LecMapping
    {
        public LecMapping()
        {

        }
        private List<Entity> _Entities;
        public List<Entity> Entities
        {
            get { return this._Entities; }
            set { this._Entities = value; }
        }

        /// <summary>
        /// Nested type, referenced from outside as LecMapping.Entity.
        /// </summary>
        public class Entity
        {
            public Entity()
            {

            }
            private string _Name;
            public string Name
            {
                get { return this._Name; }
                set { this._Name = value; }
            }

            private string _LocalName;
            /// <summary>
            /// Translates the received entity into a locally handled entity
            /// </summary>
            public string LocalName
            {
                get { return this._LocalName; }
                set { this._LocalName = value; }
            }

            private List<Field> _Fields;
            public List<Field> Fields
            {
                get { return this._Fields; }
                set { this._Fields = value; }
            }

        }

        /// <summary>
        /// Field is nested in LecMapping, not in Entity, so it is named LecMapping.Field even
        /// though it appears in Entity.Fields.
        /// </summary>
        public class Field
        {
            public Field()
            {
                
            }
            private string _Name;
            public string Name
            {
                get { return this._Name; }
                set { this._Name = value; }
            }
            private string _LocalName;
            public string LocalName
            {
                get { return this._LocalName; }
                set { this._LocalName = value; }
            }
        }
    }
}
