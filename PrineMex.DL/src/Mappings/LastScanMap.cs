/*
 * Maps LastScan to the dbo.LastScans table for Entity Framework Core, keyed by asset and
 * configuration code together.
 */
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class LastScanMap : IEntityTypeConfiguration<LastScan>
    {
        #region Public Constructors

        public LastScanMap()
        {
        }

        #endregion Public Constructors

        #region Public Methods

        public void Configure(EntityTypeBuilder<LastScan> builder)
        {
            builder.ToTable("LastScans", "dbo");
            // With this composite key there is one row per AssetID and CFGcode pair, so an asset
            // can appear once for each code.
            builder.HasKey(s => new { s.AssetID, s.CFGcode });
            builder.Property(s => s.AssetID).IsRequired();
            builder.Property(s => s.CFGcode).IsRequired();
            builder.Property(s => s.Lasttime).HasColumnType("datetime").IsRequired();
            // Scantime is stored as a decimal column, unlike Lasttime, which is a datetime.
            builder.Property(s => s.Scantime).HasColumnType("decimal").IsRequired();
        }

        #endregion Public Methods
    }
}
