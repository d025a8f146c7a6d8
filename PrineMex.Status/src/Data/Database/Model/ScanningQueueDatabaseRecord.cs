/*
 * Maps rows of dbo.tsysCurrentScans, the scan queue that StatusDbContext reads, and defines the
 * ScanProgressType codes held in its ScanType column. The attributes bind properties to the
 * table's column names and set the required fields and length limits.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace PrineMex.Status.Data.Database.Model
{
    [Table("tsysCurrentScans", Schema = "dbo")]
    public class ScanningQueueDatabaseRecord
    {
        [Key]
        [Column("ScanID")]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public long Id { get; set; }

        [Column("target")]
        [Required]
        [MaxLength(150)]
        public string Target { get; set; }

        [Column("Scanserver")]
        [Required]
        [MaxLength(60)]
        public string ScanServer { get; set; }

        [Column("Priority")]
        public bool Priority { get; set; }

        [Column("ScanType")]
        public ScanProgressType ScanType { get; set; }

        [Column("IPaddress")]
        public string IpAddress { get; set; }
    }

    /// <summary>
    /// The numbers are the values stored in ScanType, so renumbering a member changes how existing
    /// rows are read; StatusDbContext ranks them in its own order, not by value.
    /// </summary>
    public enum ScanProgressType
    {
        InQueue = 1,
        InProcess = 2,
        InIPQueue = 3,
        InIPProcess = 4,
        NoAction = 5,
        InInstallQueue = 6,
        InInstallProcess = 7
    }
}
