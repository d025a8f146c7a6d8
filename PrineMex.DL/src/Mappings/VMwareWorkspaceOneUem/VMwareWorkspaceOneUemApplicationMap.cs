/*
 * Maps the application entity to the dbo table VMWareWorkspaceOneUemApplications for Entity
 * Framework Core, which calls Configure while building the model once this configuration is
 * applied. Each property is bound to an explicitly named column with its type, length and whether
 * it is required.
 */
using PrineMex.Domain.VMwareWorkspaceOneUem;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.VMwareWorkspaceOneUem;

public class VMwareWorkspaceOneUemApplicationMap : IEntityTypeConfiguration<VMwareWorkspaceOneUemApplication>
{
    public VMwareWorkspaceOneUemApplicationMap()
    {
    }

    public void Configure(EntityTypeBuilder<VMwareWorkspaceOneUemApplication> builder)
    {
        builder.ToTable("VMWareWorkspaceOneUemApplications", "dbo");
        builder.HasKey(i => i.Id);

        // Id is the key, and the database supplies its value on insert when the entity's Id still
        // holds its default.
        builder.Property(i => i.Id)
            .HasColumnName("Id")
            .IsRequired()
            .ValueGeneratedOnAdd();

        // Column names are set explicitly, and this one spells VMWare unlike the property, so
        // renaming the property leaves the column name unchanged.
        builder.Property(i => i.VMwareWorkspaceOneUemDeviceId)
            .HasColumnName("VMWareWorkspaceOneUemDeviceId")
            .IsRequired();

        // The varchar(200) column type and HasMaxLength(200) state the same limit, so change them
        // together.
        builder.Property(i => i.Name)
            .HasColumnName("Name")
            .HasColumnType("varchar(200)")
            .IsRequired()
            .HasMaxLength(200);

        builder.Property(i => i.Version)
            .HasColumnName("Version")
            .HasColumnType("varchar(200)")
            .IsRequired(false)
            .HasMaxLength(200);
        builder.Property(i => i.BuildVersion)
            .HasColumnName("BuildVersion")
            .HasColumnType("varchar(200)")
            .IsRequired(false)
            .HasMaxLength(200);
        builder.Property(i => i.Status)
            .HasColumnName("Status")
            .HasColumnType("varchar(200)")
            .IsRequired(false)
            .HasMaxLength(200);

        builder.Property(i => i.Size)
            .HasColumnName("Size")
            .IsRequired(false);

        builder.Property(i => i.ApplicationIdentifier)
            .HasColumnName("ApplicationIdentifier")
            .HasColumnType("varchar(200)")
            .IsRequired(true)
            .HasMaxLength(200);

        builder.Property(i => i.Type)
            .HasColumnName("Type")
            .HasColumnType("varchar(200)")
            .IsRequired(false)
            .HasMaxLength(200);

        builder.Property(i => i.IsManaged)
            .HasColumnName("IsManaged")
            .IsRequired(false);

        // LastChanged is required and stored as datetime rather than datetime2, so it keeps less
        // time precision.
        builder.Property(i => i.LastChanged)
            .HasColumnName("LastChanged")
            .HasColumnType("datetime")
            .IsRequired(true);
    }
}
