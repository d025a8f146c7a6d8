/*
 * Maps IndirectScan records to the Common.IndirectScan table, lets the database generate each key
 * on insert, and ties every scan to one Asset through the required AssetId foreign key.
 */
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class IndirectScanMap : IEntityTypeConfiguration<IndirectScan>
    {
        public IndirectScanMap()
        {
        }

        public void Configure(EntityTypeBuilder<IndirectScan> builder)
        {
            builder.ToTable("IndirectScan", "Common");
            builder.HasKey(p => p.IndirectScanId);
            builder.Property(p => p.IndirectScanId).IsRequired().ValueGeneratedOnAdd();
            builder.Property(p => p.ScannedById).IsRequired();
            // The SQL Server datetime type rounds values to about 3 ms, so any finer precision in
            // LastChanged is lost when it is saved.
            builder.Property(p => p.LastChanged).IsRequired().HasColumnType("datetime");
            builder.Property(p => p.AssetId).IsRequired();

            builder.HasOne(p => p.Asset).WithMany(a => a.IndirectScans).HasForeignKey(p => p.AssetId);
        }
    }
}
