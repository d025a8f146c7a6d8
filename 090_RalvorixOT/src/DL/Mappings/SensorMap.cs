namespace Ralvorix.OT.DL.Mappings
{
    using Ralvorix.OT.Models;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Data.Entity.ModelConfiguration;

    internal class SensorMap : EntityTypeConfiguration<Sensor>
    {
        public SensorMap()
            : this("ot")
        {
        }

        public SensorMap(string schema)
        {
            ToTable("tblSensor", schema);
            HasKey(x => x.Id);

            // Properties

            Property(x => x.Id)
                .HasColumnName("SensorID")
                .IsRequired()
                .HasColumnType("int")
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(x => x.Name)
                .HasColumnName("Name")
                .IsRequired()
                .HasColumnType("nvarchar")
                .HasMaxLength(500);

            Property(x => x.IP)
                .HasColumnName("IP")
                .IsRequired()
                .HasColumnType("nvarchar")
                .HasMaxLength(39);

            Property(x => x.Mac)
                .HasColumnName("Mac")
                .IsRequired()
                .HasColumnType("nvarchar")
                .HasMaxLength(17);

            Property(x => x.OS)
                .HasColumnName("OS")
                .IsOptional()
                .HasColumnType("nvarchar")
                .HasMaxLength(100);

            Property(x => x.Version)
                .HasColumnName("Version")
                .IsRequired()
                .HasColumnType("nvarchar")
                .HasMaxLength(30);

            Property(x => x.LastChanged)
                .HasColumnName("LastChanged")
                .IsRequired()
                .HasColumnType("datetime2");
        }
    }
}
