/*
 * Configures how Entity Framework Core stores SnmpArp rows in table snmparp of schema assetdata,
 * keyed on a database-generated bigint SNMPArpID.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class SnmpArpMap : IEntityTypeConfiguration<SnmpArp>
    {
        public SnmpArpMap()
        {
        }

        public void Configure(EntityTypeBuilder<SnmpArp> builder)
        {
            builder.ToTable("snmparp", "assetdata");
            builder.HasKey(x => x.SNMPArpID);

            builder.Property(x => x.SNMPArpID).HasColumnType("bigint")
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(x => x.AssetID).IsRequired();

            builder.Property(x => x.IfIndex).IsRequired();

            builder.Property(x => x.IpAddress).HasColumnType("nvarchar").HasMaxLength(50).IsRequired();

            builder.Property(x => x.MacAddress).HasColumnType("nvarchar").HasMaxLength(50).IsRequired();

            // ArpType may be null, and every other field mapped here is required.
            builder.Property(x => x.ArpType).IsRequired(false);

            // Lastchanged is treated as set by the database on both insert and update, so EF Core
            // reads it back instead of writing it.
            builder.Property(x => x.Lastchanged).HasColumnType("datetime2").IsRequired()
                .ValueGeneratedOnAddOrUpdate();
        }
    }
}
