using System.Runtime.InteropServices;

namespace PrineMex.Domain
{
    [ComVisible(false)]
    public class FileVersion
    {
        public int Id { get; set; }
        public int AssetId { get; set; }
        public bool? Found { get; set; }
        public string FilePathfull { get; set; }
        public string FileVersionString { get; set; }
        public string CompanyName { get; set; }
        public decimal? Filesize { get; set; }
        public DateTime LastChanged { get; set; }
        public DateTime? CreationDate { get; set; }
        public DateTime? LastAccessed { get; set; }
        public DateTime? LastModified { get; set; }
        public Asset Asset { get; set; }
    }
}
