/*
 * Maps the access point entity onto the dbo.SNMPCiscoAP table for Entity Framework Core, setting
 * column types, lengths, nullability and which values the database generates.
 */
#region Using Directives
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
#endregion

namespace PrineMex.DL.Mappings
{
public class CiscoAccessPointMap : IEntityTypeConfiguration<CiscoAccessPoint>
{
    #region Constructors
    public CiscoAccessPointMap() {
    }
    
    #endregion
    
    #region Methods
    public void Configure(EntityTypeBuilder<CiscoAccessPoint> builder) {
        builder.ToTable("SNMPCiscoAP", "dbo");
        builder.HasKey(x => x.SNMPCiscoAPID);
        // The database assigns the bigint key on insert, so new rows are saved without a key and
        // receive it afterwards.
        builder.Property(x => x.SNMPCiscoAPID).HasColumnType("bigint").IsRequired().ValueGeneratedOnAdd();
        builder.Property(x => x.AssetID).IsRequired();
        builder.Property(x => x.ApMacAddress).HasColumnType("varchar").HasMaxLength(50).IsRequired();
        builder.Property(x => x.ApName).HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
        builder.Property(x => x.ApLocation).HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
        builder.Property(x => x.EthernetMac).HasColumnType("varchar").HasMaxLength(50).IsRequired(false);
        builder.Property(x => x.ClientCount).IsRequired(false);
        // Generated on insert and update, so EF Core leaves Lastchanged out of its writes and
        // reads the stored value back instead.
        builder.Property(x => x.Lastchanged).HasColumnType("datetime").IsRequired().ValueGeneratedOnAddOrUpdate();
    }
    #endregion
}
}
