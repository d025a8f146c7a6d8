/*
 * Configures how EF Core stores Windows event exclusions. Each row has a database-generated key, a
 * required event name of up to 100 characters and an optional event code. Unlike the other two
 * maps, this one maps no ServerName or reason id. It also renames the event name column as well as
 * the key.
 */
using PrineMex.DL.Mappings.AssetExclusion;
using PrineMex.Domain.AssetExclusion;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AssetExclusion
{
    using static Ralvorix.Std;

    public class WindowsEventExclusionMap : IEntityTypeConfiguration<WindowsEventExclusion>
    {
        public WindowsEventExclusionMap()
        {

        }

        public void Configure(EntityTypeBuilder<WindowsEventExclusion> builder)
        {
            builder.ToTable(s7, s1);
            builder.HasKey(p => p.Id);

            builder.Property(p => p.Id)
                    .HasColumnName(s8)
                    .IsRequired()
                    .ValueGeneratedOnAdd();

            // EventName gets both a column type and a new column name, so the table column differs
            // from the property name.
            builder.Property(p => p.EventName)
                    .HasColumnType(s4)
                    .HasColumnName(s9)
                    .IsRequired()
                    .HasMaxLength(100);

            // EventCode is optional, and without a column type EF Core derives one from the
            // property's CLR type.
            builder.Property(p => p.EventCode)
                    .IsRequired(false);

            builder.Property(p => p.Comment)
                            .HasColumnType(s4)
                    .IsRequired(false)
                    .HasMaxLength(150);

            builder.Property(p => p.CloudId)
                    .HasColumnType(s4)
                    .IsRequired(false)
                    .HasMaxLength(128);


        }
    }
}
