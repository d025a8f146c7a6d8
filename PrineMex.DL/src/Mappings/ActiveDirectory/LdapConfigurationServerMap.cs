/*
 * Maps LdapConfigurationServer rows to dbo.tblADLDAPConfigurationServer. Each row belongs to an
 * LdapConfiguration through LdapId and stores the LDAP and LDAPS status and error results of its
 * last check.
 */
using PrineMex.Domain.ActiveDirectory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ActiveDirectory
{
    public class LdapConfigurationServerMap : IEntityTypeConfiguration<LdapConfigurationServer>
    {
        public LdapConfigurationServerMap()
        {
        }

        public void Configure(EntityTypeBuilder<LdapConfigurationServer> builder)
        {
            builder.ToTable("tblADLDAPConfigurationServer", "dbo");
            builder.HasKey(x => x.LdapServerId);
            builder.Property(x => x.LdapServerId).IsRequired().ValueGeneratedOnAdd();
            // Required because it is the foreign key declared in LdapConfigurationMap, so a server
            // row cannot exist without a parent configuration.
            builder.Property(x => x.LdapId).IsRequired();
            builder.Property(x => x.ServerName).HasColumnType("varchar").HasMaxLength(60).IsRequired();
            builder.Property(x => x.LdapStatus).IsRequired();
            builder.Property(x => x.LdapError).HasColumnType("varchar").HasMaxLength(4000).IsRequired(false);
            builder.Property(x => x.LdapsStatus).IsRequired();
            builder.Property(x => x.LdapsError).HasColumnType("varchar").HasMaxLength(4000).IsRequired(false);
            // Nullable, so a server row can be stored before any status check has run.
            builder.Property(x => x.LastStatusCheck).HasColumnType("datetime").IsRequired(false);
            // Both configuration status properties are left out of the model, so they get no
            // columns and are neither saved nor loaded.
            builder.Ignore(x => x.LdapConfigurationStatus);
            builder.Ignore(x => x.LdapsConfigurationStatus);
        }
    }
}
