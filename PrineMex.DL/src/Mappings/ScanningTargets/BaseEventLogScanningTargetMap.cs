/*
 * Maps the BaseEventLogScanningTarget entity onto the "scantasks" table for Entity Framework Core.
 * EF Core calls Configure while building its model, and the method sets each property's column
 * name, whether it is required, and its length or database type. It then links each target to its
 * ScanningServer through the ServerName column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.ScanningTargets;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings.ScanningTargets
{
    public class BaseEventLogScanningTargetMap : IEntityTypeConfiguration<BaseEventLogScanningTarget>
    {
        public BaseEventLogScanningTargetMap()
        {
        }

        public void Configure(EntityTypeBuilder<BaseEventLogScanningTarget> builder)
        {
            // The table lives in the "tasks" schema rather than the default one, so queries and
            // migrations address tasks.scantasks.
            builder.ToTable("scantasks", "tasks");
            // Id is the primary key, and ValueGeneratedOnAdd lets the database supply it on
            // insert, so new entities can leave it unset.
            builder.HasKey(e => e.Id);

            builder.Property(e => e.Id)
                .HasColumnName("Id")
                .IsRequired()
                .ValueGeneratedOnAdd();

            // ServerName is also the foreign key to ScanningServer, so making it required means
            // every target must reference a server.
            builder.Property(e => e.ServerName)
                .HasColumnName("server")
                .IsRequired()
                .HasMaxLength(60);

            // The explicit "decimal" column type overrides the type EF Core would infer from the
            // property.
            builder.Property(e => e.Scantype)
                .HasColumnName("scantype")
                .IsRequired()
                .HasColumnType("decimal");

            builder.Property(e => e.Scantarget)
                .HasColumnName("scantarget")
                .IsRequired()
                .HasMaxLength(1024);

            builder.Property(e => e.Netbiosdomain)
                .HasColumnName("netbiosdomain")
                .IsRequired()
                .HasMaxLength(150);

            builder.Property(e => e.EveryXvalue)
                .HasColumnName("everyXvalue")
                .IsRequired()
                .HasColumnType("decimal");

            // This is a single non-Unicode character column, so any value must fit in one
            // character.
            builder.Property(e => e.EveryX)
                .HasColumnName("everyX")
                .IsRequired()
                .IsUnicode(false)
                .HasMaxLength(1);

            builder.Property(e => e.Enabled)
                .HasColumnName("enabled")
                .IsRequired();

            // LastScanned, Description, CloudId and ErrorText are the optional columns and accept
            // nulls.
            builder.Property(e => e.LastScanned)
                .HasColumnName("LastScanned")
                .IsRequired(false);

            builder.Property(e => e.Description)
                .HasColumnName("Description")
                .IsRequired(false)
                .HasMaxLength(1000);

            builder.Property(e => e.ScanNow)
                .HasColumnName("ScanNow")
                .IsRequired();

            builder.Property(e => e.CloudId)
                .HasColumnName("CloudId")
                .IsRequired(false)
                .HasMaxLength(128);

            builder.Property(e => e.ErrorText)
                .HasColumnName("ErrorText")
                .IsRequired(false)
                .HasMaxLength(250);

            
            //Parents
            builder.HasOne(m => m.ScanningServer).WithMany().HasForeignKey(x => x.ServerName);
        }
    }
}
