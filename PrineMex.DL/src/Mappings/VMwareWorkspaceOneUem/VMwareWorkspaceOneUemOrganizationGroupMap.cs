/*
 * Maps the organization group entity onto its relational table for Entity Framework Core, setting
 * the key, column names, required flags, store types and length limits for each property.
 * Configure also sets up two one-to-many relationships from a group to its devices and its users.
 */
using PrineMex.Domain.VMwareWorkspaceOneUem;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.VMwareWorkspaceOneUem
{
    public class VMwareWorkspaceOneUemOrganizationGroupMap : IEntityTypeConfiguration<VMwareWorkspaceOneUemOrganizationGroup>
    {
        public VMwareWorkspaceOneUemOrganizationGroupMap()
        {
        }

        public void Configure(EntityTypeBuilder<VMwareWorkspaceOneUemOrganizationGroup> builder)
        {
            builder.ToTable("VMwareWorkspaceOneUemOrganizationGroups", DataConstants.Schema);

            // The anonymous type has one member, so this is a single-column key on Id, the same as
            // passing p => p.Id.
            builder.HasKey(p => new { p.Id });

            // The database generates Id on insert, so new entities leave it at its default value.
            builder.Property(p => p.Id)
                .HasColumnName("Id")
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(p => p.Name)
                .HasColumnName("Name")
                .IsRequired()
                .HasColumnType(ColumnTypes.Text)
                .HasMaxLength(500);

            // This required value is a separate column from the primary key Id.
            builder.Property(p => p.OrganizationGroupId)
                .HasColumnName("OrganizationGroupId")
                .IsRequired();

            builder.Property(p => p.LocationGroupType)
                .HasColumnName("LocationGroupType")
                .IsRequired(false)
                .HasColumnType(ColumnTypes.Text)
                .HasMaxLength(200);

            builder.Property(p => p.Country)
                .HasColumnName("Country")
                .IsRequired(false)
                .HasColumnType(ColumnTypes.Text)
                .HasMaxLength(200);

            builder.Property(p => p.Locale)
                .HasColumnName("Locale")
                .IsRequired(false)
                .HasColumnType(ColumnTypes.Text)
                .HasMaxLength(200);

            // CreatedOn is stored as text of at most 50 characters, unlike LastChanged, which gets
            // a date-time column type.
            builder.Property(p => p.CreatedOn)
                .HasColumnName("CreatedOn")
                .IsRequired()
                .HasColumnType(ColumnTypes.Text)
                .HasMaxLength(50);

            // No column type is set for the counts Users, Admins and Devices, so the provider
            // picks one from the property's CLR type.
            builder.Property(p => p.Users)
                .HasColumnName("Users")
                .IsRequired();

            builder.Property(p => p.Admins)
                .HasColumnName("Admins")
                .IsRequired();

            builder.Property(p => p.Devices)
                .HasColumnName("Devices")
                .IsRequired();

            builder.Property(p => p.LgLevel)
                .HasColumnName("LgLevel")
                .IsRequired();

            builder.Property(p => p.Uuid)
                .HasColumnName("Uuid")
                .IsRequired(false)
                .HasColumnType(ColumnTypes.Text)
                .HasMaxLength(200);

            builder.Property(p => p.LastChanged)
                .HasColumnName("LastChanged")
                .IsRequired()
                .HasColumnType(ColumnTypes.DateTime);

            // WithOne() without an argument means devices have no navigation back to the group,
            // and their VMwareWorkspaceOneUemOrganizationGroupId property points at this table's
            // Id.
            builder.HasMany(p => p.VMwareWorkspaceOneUemDevices)
                .WithOne()
                .HasForeignKey(p => p.VMwareWorkspaceOneUemOrganizationGroupId);

            // Users are linked the same way, through their own
            // VMwareWorkspaceOneUemOrganizationGroupId property.
            builder.HasMany(p => p.VMwareWorkspaceOneUemUsers)
                .WithOne()
                .HasForeignKey(p => p.VMwareWorkspaceOneUemOrganizationGroupId);
        }
    }
}
