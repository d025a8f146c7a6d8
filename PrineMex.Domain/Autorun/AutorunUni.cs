using System.Runtime.InteropServices;

namespace PrineMex.Domain.Autorun
{
    [ComVisible(false)]
    public class AutorunUni
    {
        public int Id { get; set; }
        public string Caption { get; set; }
        public string Command { get; set; }
        public DateTime CreationDate { get; set; }
        public List<Autorun> Autoruns { get; set; } = new List<Autorun>();
    }
}
