/*
 * Maps Windows computer exclusions for EF Core with the same pattern as the IP exclusion map: a
 * database-generated key plus sized text columns. Here the excluded item is a computer name of up
 * to 150 characters, and ServerName is optional rather than required.
 */
using PrineMex.DL.Mappings.AssetExclusion;
using PrineMex.Domain.AssetExclusion;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AssetExclusion
{
    using static Ralvorix.Std;
    public class WindowsComputerExclusionMap : IEntityTypeConfiguration<WindowsComputerExclusion>
    {
        public WindowsComputerExclusionMap()
        {

        }

        public void Configure(EntityTypeBuilder<WindowsComputerExclusion> builder)
        {
            builder.ToTable(s5, s1);
            builder.HasKey(p => p.Id);

            // Only the key column is renamed; the other properties keep their property names as
            // column names.
            builder.Property(p => p.Id)
                    .HasColumnName(s6)
                    .IsRequired()
                    .ValueGeneratedOnAdd();

            // AssetName is the only required text column in this map, so it becomes NOT NULL in
            // the table.
            builder.Property(p => p.AssetName)
                    .HasColumnType(s4)
                    .IsRequired()
                    .HasMaxLength(150);

            builder.Property(p => p.Comment)
                            .HasColumnType(s4)
                    .IsRequired(false)
                    .HasMaxLength(150);

            // ServerName may be null here, so computer exclusions can be saved without naming a
            // server.
            builder.Property(p => p.ServerName)
                    .HasColumnType(s4)
                    .IsRequired(false)
                    .HasMaxLength(60);

            builder.Property(p => p.AssetExclusionReasonId)
                    .IsRequired(false);

            // CloudId allows up to 128 characters and nulls, the same as in the other exclusion
            // maps.
            builder.Property(p => p.CloudId)
                    .HasColumnType(s4)
                    .IsRequired(false)
                    .HasMaxLength(128);


        }
    }
}
