/*
 * Maps the LogonInfo entity onto the dbo.LogonInfo table for Entity Framework Core, with a
 * database-generated key, a required asset reference and optional logon details.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class LogonInfoMap : IEntityTypeConfiguration<LogonInfo>
    {
        public LogonInfoMap()
        {
        }

        public void Configure(EntityTypeBuilder<LogonInfo> builder)
        {
            builder.ToTable("LogonInfo", "dbo");
            builder.HasKey(p => p.Id);
            // ValueGeneratedOnAdd means inserts leave Id to the database rather than taking it
            // from the caller.
            builder.Property(p => p.Id).IsRequired().ValueGeneratedOnAdd();
            builder.Property(p => p.AssetId).IsRequired();
            builder.Property(p => p.Username).HasColumnType("varchar").IsRequired(false).HasMaxLength(int.MaxValue);
            builder.Property(p => p.Domain).HasColumnType("varchar").IsRequired(false).IsUnicode(false).HasMaxLength(300);
            // Fifteen characters fit a dotted IPv4 address at its longest, for example
            // 255.255.255.255.
            builder.Property(p => p.IpAddress).HasColumnType("nvarchar").IsRequired(false).HasMaxLength(15);
            builder.Property(p => p.LogonTime).HasColumnType("datetime").IsRequired(false);
        }
    }
}
