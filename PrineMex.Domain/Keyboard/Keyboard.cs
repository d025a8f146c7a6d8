using System.Runtime.InteropServices;

namespace PrineMex.Domain.Keyboard
{
    [ComVisible(false)]
    public class Keyboard
    {
        public int Win32KeyboardId { get; set; }
        public int AssetId { get; set; }
        public decimal? ConfigManagerErrorCode { get; set; }
        public string ConfigManagerUserConfig { get; set; }
        public string Description { get; set; }
        public string Layout { get; set; }
        public decimal? NumberOfFunctionKeys { get; set; }
        public DateTime LastChanged { get; set; }
    }
}
