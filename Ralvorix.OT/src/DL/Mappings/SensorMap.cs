/*
 * Maps the Sensor entity to the tblSensor table with EF Core, renaming Id to SensorID and fixing
 * each column's type and length. The parameterless constructor puts the table in the ot schema;
 * the other constructor takes any schema name.
 */
namespace Ralvorix.OT.DL.Mappings
{
    using Ralvorix.OT.Models;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    internal class SensorMap : IEntityTypeConfiguration<Sensor>
    {
        private readonly string schema;


        public SensorMap()
            : this("ot")
        {
        }

        public SensorMap(string schema)
        {
            this.schema = schema;
        }

        public void Configure(EntityTypeBuilder<Sensor> builder)
        {
            builder.ToTable("tblSensor", schema);
            // Id is the key and the database generates it on insert, so a new sensor keeps Id 0
            // until it is saved; SaveSensor sets the Id beforehand only for MACs that are already
            // stored.
            builder.HasKey(x => x.Id);

            // Properties

            builder.Property(x => x.Id)
                .HasColumnName("SensorID")
                .IsRequired()
                .HasColumnType("int")
                .ValueGeneratedOnAdd();

            builder.Property(x => x.Name)
                .HasColumnName("Name")
                .IsRequired()
                .HasColumnType("nvarchar")
                .HasMaxLength(500);

            // 39 characters fits a full IPv6 text address: eight groups of four hex digits plus
            // seven colons.
            builder.Property(x => x.IP)
                .HasColumnName("IP")
                .IsRequired()
                .HasColumnType("nvarchar")
                .HasMaxLength(39);

            // 17 characters fits a MAC written as six two-digit hex pairs with five separators,
            // for example 00:1A:2B:3C:4D:5E.
            builder.Property(x => x.Mac)
                .HasColumnName("Mac")
                .IsRequired()
                .HasColumnType("nvarchar")
                .HasMaxLength(17);

            // OS is the only optional column in this mapping.
            builder.Property(x => x.OS)
                .HasColumnName("OS")
                .IsRequired(false)
                .HasColumnType("nvarchar")
                .HasMaxLength(100);

            builder.Property(x => x.Version)
                .HasColumnName("Version")
                .IsRequired()
                .HasColumnType("nvarchar")
                .HasMaxLength(30);

            // LastChanged receives DateTime.UtcNow from SaveSensor; datetime2 stores no time zone,
            // so readers must treat the value as UTC.
            builder.Property(x => x.LastChanged)
                .HasColumnName("LastChanged")
                .IsRequired()
                .HasColumnType("datetime2");
        }
    }
}
