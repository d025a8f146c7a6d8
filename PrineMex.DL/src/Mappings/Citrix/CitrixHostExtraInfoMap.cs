/*
 * Maps the extra-info entity onto the CITRIX_HEXTRAINFO table in the Live schema with EF Core:
 * each row has a generated InfoId key, required HostId and InfoTypeId, and an optional Key and
 * Value.
 */
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixHostExtraInfoMap : IEntityTypeConfiguration<CitrixHostExtraInfo>
    {
        public void Configure(EntityTypeBuilder<CitrixHostExtraInfo> builder)
        {
            builder.ToTable("CITRIX_HEXTRAINFO", "Live");

            // set key
            builder.HasKey(e => e.InfoId);
            // set properties
            builder.Property(e => e.InfoId).IsRequired().ValueGeneratedOnAdd();
            builder.Property(e => e.HostId).IsRequired();
            builder.Property(e => e.InfoTypeId).IsRequired();
            // Unlike the ids, Key and Value may be null, and their string columns are limited to
            // 150 and 300 characters.
            builder.Property(e => e.Key).HasColumnType(DbTypeConstants.String).IsRequired(false).HasMaxLength(150);
            builder.Property(e => e.Value).HasColumnType(DbTypeConstants.String).IsRequired(false).HasMaxLength(300);

        }
    }
}
