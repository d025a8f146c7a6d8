/*
 * Maps the AdUserPathScanningTarget entity to a table in the dbo schema for Entity Framework Core.
 * Each column name is the table name, an underscore and the property name, so a table named X gets
 * columns X_Id, X_ServerName and so on. The lengths and nullability set here become database
 * constraints, and the schedule columns come from a shared helper.
 */
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ScanningTargets
{
    public class AdUserPathScanningTargetMap : IEntityTypeConfiguration<AdUserPathScanningTarget>
    {
        public AdUserPathScanningTargetMap()
        {
        }


        public void Configure(EntityTypeBuilder<AdUserPathScanningTarget> builder)
        {
            builder.ToTable(TableNames.TABLE_AD_USER_PATH, TableNames.SCHEMA_DBO);
            builder.HasKey(s => s.Id);

            // The database generates the key on insert, so new entities leave Id at its default
            // value.
            builder.Property(s => s.Id)
                .HasColumnName(TableNames.TABLE_AD_USER_PATH + "_Id")
                .IsRequired()
                .ValueGeneratedOnAdd();

            // ServerName is also the foreign key set up at the end, so its type and length must
            // stay compatible with the ScanningServer key it references.
            builder.Property(s => s.ServerName)
                .HasColumnName(TableNames.TABLE_AD_USER_PATH + "_ServerName")
                .HasColumnType(PrimitiveColumnTypes.VARCHAR)
                .IsRequired()
                .HasMaxLength(60);

            builder.Property(s => s.Scantarget)
                .HasColumnName(TableNames.TABLE_AD_USER_PATH + "_Scantarget")
                .HasColumnType(PrimitiveColumnTypes.VARCHAR)
                .IsRequired()
                .HasMaxLength(1024);

            builder.Property(s => s.Netbiosdomain)
                .HasColumnName(TableNames.TABLE_AD_USER_PATH + "_Netbiosdomain")
                .HasColumnType(PrimitiveColumnTypes.VARCHAR)
                .IsRequired()
                .HasMaxLength(150);

            builder.Property(s => s.Enabled)
                .HasColumnName(TableNames.TABLE_AD_USER_PATH + "_Enabled")
                .IsRequired();

            builder.Property(s => s.ScanNow)
                .HasColumnName(TableNames.TABLE_AD_USER_PATH + "_ScanNow")
                .IsRequired();

            // As a complex property, ScanSchedule's fields are stored as columns of this same
            // table rather than in a table of their own.
            builder.ComplexProperty(s => s.ScanSchedule, ScanScheduleComplexPropertyHelper.ConfigureBaseScanSchedule);

            // Nullable, so a target that has never been scanned stores no value here.
            builder.Property(s => s.LastScanned)
                .HasColumnName(TableNames.TABLE_AD_USER_PATH + "_LastScanned")
                .HasColumnType(PrimitiveColumnTypes.DATETIME)
                .IsRequired(false);

            builder.Property(s => s.Description)
                .HasColumnName(TableNames.TABLE_AD_USER_PATH + "_Description")
                .HasColumnType(PrimitiveColumnTypes.VARCHAR)
                .IsRequired(false)
                .HasMaxLength(1000);

            builder.Property(s => s.ErrorText)
                .HasColumnName(TableNames.TABLE_AD_USER_PATH + "_ErrorText")
                .HasColumnType(PrimitiveColumnTypes.VARCHAR)
                .IsRequired(false)
                .HasMaxLength(250);

            builder.Property(s => s.CloudId)
                .HasColumnName(TableNames.TABLE_AD_USER_PATH + "_CloudId")
                .HasColumnType(PrimitiveColumnTypes.VARCHAR)
                .IsRequired(false)
                .HasMaxLength(128);

            // WithMany with no navigation lets one server have many targets without the server
            // exposing them. Since ServerName is required, every target must reference an existing
            // server.
            builder.HasOne(target => target.ScanningServer)
                .WithMany()
                .HasForeignKey(target => target.ServerName);
        }
    }
}
