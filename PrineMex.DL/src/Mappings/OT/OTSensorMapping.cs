/*
 * Tells Entity Framework Core how to store Sensor: its table and schema, Id as the key, and three
 * optional text columns.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.OT;

namespace PrineMex.DL.Mappings.OT
{
    public class OTSensorMapping : IEntityTypeConfiguration<Sensor>
    {
        public OTSensorMapping()
        { }

        public void Configure(EntityTypeBuilder<Sensor> builder)
        {
            builder.ToTable(OTConstants.TABLE_OT_SENSOR, OTConstants.SCHEMA_DBO);
            // Id is the primary key, so each row needs a distinct value.
            builder.HasKey(field => field.Id);

            builder.Property(field => field.Id).HasColumnType(OTConstants.GUID_TYPE_NAME).IsRequired();
            // Each length limit matches its column type, and IsRequired(false) lets the column
            // hold null.
            builder.Property(field => field.Name).HasColumnType(OTConstants.VARCHAR_255_TYPE_NAME).HasMaxLength(255).IsRequired(false);
            builder.Property(field => field.Domain).HasColumnType(OTConstants.VARCHAR_255_TYPE_NAME).HasMaxLength(255).IsRequired(false);
            builder.Property(field => field.Status).HasColumnType(OTConstants.VARCHAR_50_TYPE_NAME).HasMaxLength(50).IsRequired(false);
        }
    }
}
