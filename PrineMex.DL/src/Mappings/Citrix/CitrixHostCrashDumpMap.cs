/*
 * Maps the crash dump entity onto the CITRIX_HCRASHDUMP table in the Live schema with EF Core,
 * keyed by a DumpId that the database generates when a row is inserted.
 */
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixHostCrashDumpMap : IEntityTypeConfiguration<CitrixHostCrashDump>
    {
        public void Configure(EntityTypeBuilder<CitrixHostCrashDump> builder)
        {
            builder.ToTable("CITRIX_HCRASHDUMP", "Live");

            // set key
            builder.HasKey(e => e.DumpId);
            // set properties
            builder.Property(e => e.DumpId).IsRequired().ValueGeneratedOnAdd();
            builder.Property(e => e.HostId).IsRequired();
            // Size and Timestamp take explicit column types from DbTypeConstants, and every
            // property set up here is non-nullable.
            builder.Property(e => e.Size).HasColumnType(DbTypeConstants.BigInt).IsRequired();
            builder.Property(e => e.Timestamp).HasColumnType(DbTypeConstants.DateTime).IsRequired();
        }
    }
}
