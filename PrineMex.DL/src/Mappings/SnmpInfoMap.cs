/*
 * Maps the SnmpInfo entity onto the dbo.Snmpinfo table for Entity Framework Core, setting its key,
 * column types, lengths, precision and which columns accept null. EF Core runs Configure while it
 * builds the model, not on each query.
 */
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class SnmpInfoMap : IEntityTypeConfiguration<SnmpInfo>
    {
        public void Configure(EntityTypeBuilder<SnmpInfo> builder)
        {
            builder.ToTable(("Snmpinfo"), ("dbo"));
            builder.HasKey(p => p.SnmpInfoID);
            // The bigint key is marked as generated on add, so new rows can leave SnmpInfoID unset
            // and receive the database's value after saving.
            builder.Property(p => p.SnmpInfoID).HasColumnType(("BigInt")).IsRequired().ValueGeneratedOnAdd();
            builder.Property(p => p.AssetID).IsRequired();
            builder.Property(p => p.IfIndex).IsRequired(false);
            // VarChar columns are non-Unicode, and HasMaxLength fixes their size, giving
            // varchar(255) here.
            builder.Property(p => p.IfDescription).HasColumnType(("VarChar")).HasMaxLength(255).IsRequired(false);
            // Precision 18 with scale 0 stores whole numbers of up to 18 digits with no fractional
            // part.
            builder.Property(p => p.IfType).HasColumnType(("decimal"))
                .HasPrecision(18, 0)
                .IsRequired(false);
            builder.Property(p => p.IfMtu).HasColumnType(("decimal"))
                .HasPrecision(18, 0)
                .IsRequired(false);
            builder.Property(p => p.IfSpeed).HasColumnType(("decimal"))
                .HasPrecision(18, 0)
                .IsRequired(false);
            builder.Property(p => p.IfIpAddress).HasColumnType(("VarChar")).HasMaxLength(100).IsRequired(false);
            builder.Property(p => p.IfMask).HasColumnType(("VarChar")).HasMaxLength(100).IsRequired(false);
            builder.Property(p => p.IfMacaddress).HasColumnType(("VarChar")).HasMaxLength(50).IsRequired(false);
            builder.Property(p => p.IfAdminstatus).IsRequired(false);
            builder.Property(p => p.IfOperstatus).IsRequired(false);
            // EF treats Lastchanged as set by the database on every insert and update, and reads
            // the stored value back after saving.
            builder.Property(p => p.Lastchanged).HasColumnType(("DateTime")).IsRequired().ValueGeneratedOnAddOrUpdate();
            builder.Property(p => p.Uplink).IsRequired();
            builder.Property(p => p.Portname).HasColumnType(("VarChar")).HasMaxLength(50).IsRequired(false);
            builder.Property(p => p.Vlan).HasColumnType(("VarChar")).HasMaxLength(2048).IsRequired(false);
            builder.Property(p => p.IfName).HasColumnType(("VarChar")).HasMaxLength(255).IsRequired(false);
            builder.Property(p => p.IfAlias).HasColumnType(("VarChar")).HasMaxLength(255).IsRequired(false);
            builder.Property(p => p.DefaultGateway).HasColumnType(("VarChar")).HasMaxLength(50).IsRequired(false);
        }
    }
}
