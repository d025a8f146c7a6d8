using System.Runtime.InteropServices;

namespace PrineMex.Domain.Groups
{
    [ComVisible(false)]
    public class GroupUni
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string SID { get; set; }
        public DateTime CreationDate { get; set; }
        public List<Group> Groups { get; set; } = new List<Group>();
    }
}
