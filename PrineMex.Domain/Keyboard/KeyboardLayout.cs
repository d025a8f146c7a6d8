using System.Runtime.InteropServices;

namespace PrineMex.Domain.Keyboard
{
    [ComVisible(false)]
    public class KeyboardLayout
    {
        public int KeyboardLayoutId { get; set; }
        public string DisplayName { get; set; }
        public string Identifier { get; set; }
        public string FileName { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
