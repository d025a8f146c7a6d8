/*
 * Maps the LinuxProcessor entity onto the C_LinuxProcessor table in the InstalledSoftware schema
 * for Entity Framework Core. Configure sets the key, column types and nullability, and ties each
 * processor row to one asset.
 */
namespace PrineMex.DL.Mappings.Linux
{

    using PrineMex.Domain.Linux;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    public class LinuxProcessorMap : IEntityTypeConfiguration<LinuxProcessor>
    {
        public LinuxProcessorMap() { }

        public void Configure(EntityTypeBuilder<LinuxProcessor> builder)
        {
            builder.ToTable("C_LinuxProcessor", "InstalledSoftware");

            builder.HasKey(p => p.Id);
            // The key is stored in column C_LinuxProcessorID and is generated by the database on
            // insert, so new entities need no preset value.
            builder.Property(p => p.Id).HasColumnName("C_LinuxProcessorID").IsRequired().ValueGeneratedOnAdd();
            builder.Property(p => p.AssetId).IsRequired();
            // This and the following descriptive fields through SerialNumber are optional nvarchar
            // columns capped at 200 characters, so speeds and voltages are kept as text, not
            // numbers.
            builder.Property(p => p.Socket).HasColumnType("nvarchar").HasMaxLength(200).IsRequired(false);
            builder.Property(p => p.Type).HasColumnType("nvarchar").HasMaxLength(200).IsRequired(false);
            builder.Property(p => p.Family).HasColumnType("nvarchar").HasMaxLength(200).IsRequired(false);
            builder.Property(p => p.Manufacturer).HasColumnType("nvarchar").HasMaxLength(200).IsRequired(false);
            // ID is a separate string property, distinct from the key Id mapped above.
            builder.Property(p => p.ID).HasColumnType("nvarchar").HasMaxLength(200).IsRequired(false);
            builder.Property(p => p.Version).HasColumnType("nvarchar").HasMaxLength(200).IsRequired(false);
            builder.Property(p => p.Voltage).HasColumnType("nvarchar").HasMaxLength(200).IsRequired(false);
            builder.Property(p => p.ExternalClock).HasColumnType("nvarchar").HasMaxLength(200).IsRequired(false);
            builder.Property(p => p.MaxSpeed).HasColumnType("nvarchar").HasMaxLength(200).IsRequired(false);
            builder.Property(p => p.CurrentSpeed).HasColumnType("nvarchar").HasMaxLength(200).IsRequired(false);
            builder.Property(p => p.Status).HasColumnType("nvarchar").HasMaxLength(200).IsRequired(false);
            builder.Property(p => p.SerialNumber).HasColumnType("nvarchar").HasMaxLength(200).IsRequired(false);
            builder.Property(p => p.LastChanged).HasColumnType("datetime").IsRequired();

            // The asset side has no navigation back to processors; AssetId, required above, is the
            // foreign key, so every processor row must reference an asset.
            builder.HasOne(p => p.Asset)
                   .WithMany()
                   .HasForeignKey(p => p.AssetId);
        }
    }
}
