using System.Runtime.InteropServices;

namespace PrineMex.Domain.Autorun
{
    [ComVisible(false)]
    public class AutorunLoc
    {
        public int Id { get; set; }
        public string Location { get; set; }
        public List<Autorun> Autoruns { get; set; } = new List<Autorun>();
    }
}
