/*
 * Maps the FileVersion entity onto the lspro.Fileversion table for EF Core, which calls Configure
 * while building the model. It sets the key, the column names that differ from property names,
 * varchar lengths, numeric and datetime2 types, and which columns may hold null. Only Id, AssetId
 * and LastChanged are required.
 */
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings;

public class FileVersionMap : IEntityTypeConfiguration<FileVersion>
{
    public FileVersionMap()
    {
    }
    public void Configure(EntityTypeBuilder<FileVersion> builder)
    {
        builder!.ToTable("Fileversion", "lspro");

        builder
            .HasKey(x => x.Id);

        // The key column is named fileversionid, not Id, and ValueGeneratedOnAdd leaves its value
        // to the store on insert.
        builder
            .Property(x => x.Id)
            .HasColumnName("fileversionid")
            .IsRequired()
            .ValueGeneratedOnAdd();

        builder
            .Property(x => x.AssetId)
            .IsRequired();

        // Only the navigation is declared here; the inverse side and the foreign key are left to
        // EF Core conventions.
        builder
            .HasOne(x => x.Asset);

        builder
            .Property(x => x.Found)
            .IsRequired(false);

        builder
          .Property(x => x.FilePathfull)
          .HasColumnType("varchar")
          .IsRequired(false)
          .HasMaxLength(1000);

        // The property name differs from its column, which is fileversion.
        builder
          .Property(x => x.FileVersionString)
          .HasColumnName("fileversion")
          .HasColumnType("varchar")
          .IsRequired(false)
          .HasMaxLength(100);

        builder
          .Property(x => x.CompanyName)
          .HasColumnType("varchar")
          .IsRequired(false)
          .HasMaxLength(300);

        // numeric(17,4) keeps four decimal places, so a size of 1234.5 is stored as 1234.5000.
        builder
          .Property(x => x.Filesize)
          .HasColumnType("numeric(17,4)")
          .IsRequired(false);

        // LastChanged is the one datetime2 column that must hold a value; the three below accept
        // null.
        builder
          .Property(x => x.LastChanged)
          .HasColumnType("DateTime2")
          .IsRequired();

        builder
          .Property(x => x.CreationDate)
          .HasColumnType("DateTime2")
          .IsRequired(false);

        builder
          .Property(x => x.LastAccessed)
          .HasColumnType("DateTime2")
          .IsRequired(false);

        builder
          .Property(x => x.LastModified)
          .HasColumnType("DateTime2")
          .IsRequired(false);
    }
}
