/*
 * Maps LdapConfiguration to dbo.tblADLDAPConfiguration and links it to its servers, which
 * LdapConfigurationServerMap maps separately; the foreign key declared here must match the LdapId
 * property configured there.
 */
using PrineMex.Domain.ActiveDirectory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ActiveDirectory
{
    public class LdapConfigurationMap : IEntityTypeConfiguration<LdapConfiguration>
    {
        public LdapConfigurationMap()
        {
        }

        public void Configure(EntityTypeBuilder<LdapConfiguration> builder)
        {
            builder.ToTable("tblADLDAPConfiguration", "dbo");
            builder.HasKey(x => x.LdapId);
            builder.Property(x => x.LdapId).IsRequired().ValueGeneratedOnAdd();
            // The text columns are non-Unicode varchar and nullable, so a configuration can be
            // saved with only some of them filled.
            builder.Property(x => x.Description).HasColumnType("varchar").HasMaxLength(4000).IsRequired(false);
            builder.Property(x => x.Dns).HasColumnType("varchar").HasMaxLength(150).IsRequired(false);
            builder.Property(x => x.Netbios).HasColumnType("varchar").HasMaxLength(15).IsRequired(false);
            builder.Property(x => x.LdapPort).IsRequired(false);
            builder.Property(x => x.LdapsPort).IsRequired(false);
            // The timestamp uses the SQL Server datetime type, which has less precision than
            // datetime2.
            builder.Property(x => x.LastChanged).HasColumnType("datetime").IsRequired();
            // One-to-many with no navigation back from the server, so servers load only through
            // this collection and join on their own LdapId.
            builder.HasMany(x => x.LdapConfigurationServers).WithOne().HasForeignKey(x => x.LdapId);
        }
    }
}
