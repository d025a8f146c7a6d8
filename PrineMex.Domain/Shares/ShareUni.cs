using System.Runtime.InteropServices;

namespace PrineMex.Domain.Shares
{
    [ComVisible(false)]
    public class ShareUni
    {
        public int Id { get; set; }
        public string Caption { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public long? Type { get; set; }
        public string Hash { get; set; }
        public DateTime CreationDate { get; set; }
        public List<Share> Shares { get; set; } = new List<Share>();
    }
}
