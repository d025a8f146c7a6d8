/*
 * Entity Framework Core model configuration that maps the SccmServer entity to the
 * dbo.Sccm_Servers table, renaming columns and fixing SQL types and lengths.
 */
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Sccm
{
    public class SccmServerMap : IEntityTypeConfiguration<Domain.Sccm.SccmServer>
    {
        public SccmServerMap() { }

        public void Configure(EntityTypeBuilder<Domain.Sccm.SccmServer> builder)
        {
            builder.ToTable("Sccm_Servers", "dbo");
            builder.HasKey(item => item.Id);
            // The key column is named Sccm_ServerID, and ValueGeneratedOnAdd lets the database
            // supply it on insert, so new servers leave Id unset.
            builder.Property(item => item.Id)
                .HasColumnName("Sccm_ServerID")
                .IsRequired()
                .ValueGeneratedOnAdd();
            // AssetID is optional, so a server row can exist with no linked asset.
            builder.Property(item => item.AssetId)
                .HasColumnName("AssetID")
                .IsRequired(false);
            builder.Property(item => item.LastScanDate)
                .HasColumnName("LastScanDate")
                .HasColumnType("datetime")
                .IsRequired(false);
            // ServerName and Domain are both non-null varchar columns capped at 60 characters.
            builder.Property(item => item.ServerName)
                .HasColumnName("ServerName")
                .HasColumnType("varchar")
                .IsRequired()
                .HasMaxLength(60);
            builder.Property(item => item.Domain)
                .HasColumnName("Domain")
                .HasColumnType("varchar")
                .IsRequired()
                .HasMaxLength(60);
            // With no WithMany or HasForeignKey call, EF Core works out this relationship by
            // convention.
            builder.HasOne(item => item.Asset);
        }
    }
}
