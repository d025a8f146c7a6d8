/*
 * Configures how Entity Framework Core stores LinuxGroup entities in dbo.LinuxGroup, each tied to
 * one asset through a required AssetId foreign key. GroupId, Name, Type and the change time are
 * all required, and the two text columns have fixed maximum lengths.
 */
using PrineMex.Domain;
using PrineMex.Domain.Linux;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Linux
{
    public class LinuxGroupMap : IEntityTypeConfiguration<LinuxGroup>
    {
        public LinuxGroupMap()
        {
        }

        public void Configure(EntityTypeBuilder<LinuxGroup> builder)
        {
            builder.ToTable("LinuxGroup", "dbo");
            builder.HasKey(p => p.Id);
            builder.Property(p => p.Id)
                .IsRequired(true)
                .ValueGeneratedOnAdd()
                ;
            builder.Property(p => p.AssetId)
                .IsRequired(true)
                ;
            builder.HasOne(p => p.Asset).WithMany()
                .HasForeignKey(p => p.AssetId)
                ;
            // GroupId is a separate value from the generated Id key, so saving a group requires
            // setting it.
            builder.Property(p => p.GroupId)
                .IsRequired(true)
                ;
            // Name and Type map to non-null columns, so a group with either one null fails when
            // saved; Name holds at most 50 characters and Type at most 20.
            builder.Property<string>(p => p.Name)
                .IsRequired(true)
                .HasMaxLength(50)
                ;
            builder.Property<string>(p => p.Type)
                .IsRequired(true)
                .HasMaxLength(20)
                ;

            builder.Property(p => p.LastChanged)
                .IsRequired(true)
                .HasColumnType("datetime")
                ;
        }
    }
}
