using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.Domain.ChromeOs
{
    public partial class ChromeOsRecentUser
    {
        /// <summary>
        /// When the user last logged in, where the scan tells it (the Chrome OS save takes the latest user's e-mail as
        /// the device's user); not stored.
        /// </summary>
        [NotMapped]
        public DateTime? LastLogin { get; set; }
    }
}
