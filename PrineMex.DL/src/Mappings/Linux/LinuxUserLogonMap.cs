/*
 * Maps the logon entity to the dbo.LinuxUserLogons table with a single Id key and required varchar
 * and DateTime columns.
 */
using PrineMex.Domain.Linux;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Linux;

public class LinuxUserLogonMap : IEntityTypeConfiguration<LinuxUserLogon>
{
    public void Configure(EntityTypeBuilder<LinuxUserLogon> builder)
    {
        builder.ToTable("LinuxUserLogons", "dbo");
        builder.HasKey(t => t.Id);
        builder.Property(t => t.Id).IsRequired();
        builder.Property(t => t.Port).IsRequired().HasColumnType("varchar").HasMaxLength(40);
        builder.Property(t => t.IpAddress).IsRequired().HasColumnType("varchar").HasMaxLength(45); // IPv6 support
        // The "DateTime" column type stores no time zone offset, so callers must agree on one time
        // basis for both timestamps.
        builder.Property(t => t.LogonTime).IsRequired().HasColumnType("DateTime");
        builder.Property(t => t.LastChanged).IsRequired().HasColumnType("DateTime");
    }
}
