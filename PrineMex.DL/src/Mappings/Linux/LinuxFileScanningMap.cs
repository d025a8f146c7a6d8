/*
 * Maps the LinuxFileScanning entity for Entity Framework Core to the dbo.LinuxFileScanning table,
 * with a key the database generates on insert, a required file path of at most 1000 characters and
 * a required Enabled flag.
 */
using PrineMex.Domain.Linux;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Linux
{
    public class LinuxFileScanningMap : IEntityTypeConfiguration<LinuxFileScanning>
    {
        public LinuxFileScanningMap()
        {
        }

        public void Configure(EntityTypeBuilder<LinuxFileScanning> builder)
        {
            builder.ToTable("LinuxFileScanning", "dbo");
            builder.HasKey(p => p.Id);
            // ValueGeneratedOnAdd leaves Id to the database, so new rows are added without setting
            // it.
            builder.Property(p => p.Id)
                .IsRequired(true)
                .ValueGeneratedOnAdd()
                ;
            builder.Property<string>(p => p.FilePath)
                .IsRequired(true)
                .HasMaxLength(1000)
                ;

            builder.Property(p => p.Enabled)
                .IsRequired(true)
                ;
        }
    }
}
