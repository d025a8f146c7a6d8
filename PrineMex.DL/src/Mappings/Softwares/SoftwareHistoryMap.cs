/*
 * Maps the SoftwareHistory entity onto the dbo.SoftwaresHistory table through EF Core's
 * IEntityTypeConfiguration, which the model builder applies when building the model. It sets the
 * key, column types, nullability and generated values, and links each history row to one Asset.
 */
using System;
using PrineMex.Domain;
using PrineMex.Domain.Softwares;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Softwares
{
    public class SoftwareHistoryMap : IEntityTypeConfiguration<SoftwareHistory>
    {
        public SoftwareHistoryMap()
        {
        }

        public void Configure(EntityTypeBuilder<SoftwareHistory> builder)
        {
            builder.ToTable("SoftwaresHistory", "dbo");
            builder.HasKey(x => x.TrackerCode);

            // The database produces TrackerCode on insert, and EF Core reads the new key back
            // after saving.
            builder.Property(x => x.TrackerCode)
                .ValueGeneratedOnAdd()
                .IsRequired(true);

            builder.Property(x => x.Action)
                .HasColumnType("float")
                .HasPrecision(18, 0)
                .IsRequired(false);

            builder.Property(x => x.SoftwareVersion)
                .HasColumnType("nvarchar(100)")
                .IsRequired(false)
                .HasMaxLength(100);

            builder.Property(x => x.AssetId)
                .IsRequired(true);

            builder.Property(x => x.CurrentUser)
                .IsRequired(false);

            builder.Property(x => x.InstallDate)
                .HasColumnType("datetime")
                .IsRequired(false);

            // EF Core treats LastChanged as set by the database on both insert and update, so it
            // doesn't send values assigned in code and reloads the stored one after saving.
            builder.Property(x => x.LastChanged)
                .HasColumnType("datetime")
                .ValueGeneratedOnAddOrUpdate();

            builder.Property(x => x.Is32Bit)
                .IsRequired(false);

            builder.Property(x => x.MSI)
                .IsRequired(false);

            builder.Property(x => x.MsStore)
                .IsRequired(true);

            // The SoftwareId property is stored in a column named Software, so SQL written by hand
            // must use that column name.
            builder.Property(x => x.SoftwareId)
                .HasColumnName("Software")
                .IsRequired(false);

            // No foreign key is named here, so EF Core picks it by convention.
            builder
                .HasOne(x => x.Asset)
                .WithMany(x => x.SoftwareHistories);
        }
    }
}
