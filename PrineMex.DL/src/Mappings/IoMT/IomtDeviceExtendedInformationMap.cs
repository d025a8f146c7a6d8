/*
 * Configures how Entity Framework Core stores key/value rows tied to a device ID, placing them in
 * a table named after the entity type within the device schema.
 */
using PrineMex.Domain.IoMT;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.IoMT
{
    public class IomtDeviceExtendedInformationMap : IEntityTypeConfiguration<IomtDeviceExtendedInformation>
    {
        public IomtDeviceExtendedInformationMap()
        {
        }

        /// <summary>
        /// EF Core calls this while building its model. The table name comes from nameof, so
        /// renaming the entity class also renames the table.
        /// </summary>
        public void Configure(EntityTypeBuilder<IomtDeviceExtendedInformation> builder)
        {
            builder.ToTable(
                nameof(IomtDeviceExtendedInformation),
                DomainConstants.IomtDeviceSchema);

            builder.HasKey(x => x.Id);

            // The ID is generated when a row is added.
            builder.Property(x => x.Id)
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(x => x.IomtDeviceId)
                .HasColumnName(ColumnName.IomtDeviceId).HasColumnType(DataType.Int)
                .IsRequired();

            // Key is required and capped at 100 characters. Value below has the same cap but may
            // be null.
            builder.Property(x => x.Key)
                .HasColumnType(DataType.MediumString).HasMaxLength(100)
                .IsRequired();

            builder.Property(x => x.Value)
                .HasColumnType(DataType.MediumString).HasMaxLength(100)
                .IsRequired(false);
        }
    }
}
