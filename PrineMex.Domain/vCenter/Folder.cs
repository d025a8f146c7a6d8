/*
 * Represents a folder with its parent, child types and child entities, where ChildEntities maps a
 * string key to a list of entity strings.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace PrineMex.Domain.vCenter
{
    [ComVisible(false)]
    public class Folder : IEntity
    {
        /// <summary>
        /// Starts both collections empty so entries can be added without null checks.
        /// </summary>
        public Folder()
        {
            ChildType = new List<string>();
            ChildEntities = new Dictionary<string, List<string>>();
        }
        
        public int Id { get; set; }
        
        public string InternalKey { get; set; }
        
        public List<string> ChildType { get; set; }
        
        public Dictionary<string, List<string>> ChildEntities { get; set; }
        
        public string ParentId { get; set; }
        
        public string Name { get; set; }
    }
}
