/*
 * Tells Entity Framework Core how IP range credential links are stored: their table and schema,
 * column types and nullability, and two foreign keys. Each row ties one IP range scanning target
 * to one credential at a priority.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.ScanningTargetCredentials;

namespace PrineMex.DL.Mappings.ScanningTargetCredentials;

public class IpRangeScanningTargetCredentialMap : IEntityTypeConfiguration<IpRangeScanningTargetCredential>
{
    public void Configure(EntityTypeBuilder<IpRangeScanningTargetCredential> builder)
    {
        builder.ToTable("ScanningTarget_IpRangeCredential", "LsContent");
        builder.HasKey(t => t.Id);
        builder.Property(t => t.Id).HasColumnName("Id").IsRequired().HasColumnType("bigint").ValueGeneratedOnAdd();
        // Unlike the domain credential mapping, Priority is required here, so every row must carry
        // a value.
        builder.Property(t => t.Priority).HasColumnName("Priority").IsRequired().HasColumnType("int");
        builder.Property(t => t.ScanningTargetId).HasColumnName("ScanningTargetId").IsRequired().HasColumnType("int");
        builder.Property(t => t.CredId).HasColumnName("CredId").IsRequired().HasColumnType("int");
        builder.Property(t => t.CloudId).HasColumnName("CloudId").IsRequired(false).HasColumnType("nvarchar(128)").HasMaxLength(128);
        // Each row holds two separate foreign keys, ScanningTargetId for its target and CredId for
        // its credential, and neither related side declares a collection back.
        builder.HasOne(t => t.IpRangeScanningTarget).WithMany().HasForeignKey(t => t.ScanningTargetId);
        builder.HasOne(t => t.IpRangeScanningCredential).WithMany().HasForeignKey(t => t.CredId);
    }
}
