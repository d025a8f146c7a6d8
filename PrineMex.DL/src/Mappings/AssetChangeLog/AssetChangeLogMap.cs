using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AssetChangeLog
{
    /// <summary>
    /// One change of an asset field. Its table takes the entity's name in dbo.
    /// </summary>
    public class AssetChangeLogMap : IEntityTypeConfiguration<Domain.AssetChangeLog.AssetChangeLog>
    {
        public void Configure(EntityTypeBuilder<Domain.AssetChangeLog.AssetChangeLog> builder)
        {
            builder.ToTable("AssetChangeLog", "dbo");
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.AssetId).IsRequired();
            builder.Property(x => x.FieldId).IsRequired();
            builder.Property(x => x.ChangedBy).IsRequired();
            builder.Property(x => x.ChangedAt).IsRequired().HasColumnType("datetime");
        }
    }
}
