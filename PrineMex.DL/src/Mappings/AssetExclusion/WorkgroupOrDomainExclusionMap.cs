/*
 * Configures how Entity Framework Core stores workgroup-or-domain exclusion records: the table in
 * the dbo schema, an Id key whose value is generated on insert, and the length and nullability
 * limits for each text column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.AssetExclusion;

namespace PrineMex.DL.Mappings.AssetExclusion;
public class WorkgroupOrDomainExclusionMap : IEntityTypeConfiguration<WorkgroupOrDomainExclusion>
{
    public WorkgroupOrDomainExclusionMap()
    {
    }

    /// <summary>
    /// DomainName and ServerName become NOT NULL columns, while Comment, AssetExclusionReasonId and
    /// CloudId are explicitly marked optional.
    /// </summary>
    public void Configure(EntityTypeBuilder<WorkgroupOrDomainExclusion> builder)
    {
        // Table mapping
        builder.ToTable("AssetExclusion_WorkgroupOrDomainExclusion", "dbo");
        // Key
        builder.HasKey(p => p.Id);
        // Id
        builder.Property(p => p.Id).HasColumnName(@"Id").IsRequired()
            .ValueGeneratedOnAdd();
        // DomainName
        builder.Property(p => p.DomainName).HasColumnType("nvarchar").IsRequired()
            .HasMaxLength(200);
        // ServerName
        builder.Property(p => p.ServerName).HasColumnType("nvarchar").IsRequired()
            .HasMaxLength(60);
        // Comment
        builder.Property(p => p.Comment).HasColumnType("nvarchar").IsRequired(false)
            .HasMaxLength(150);
        // AssetExclusionReasonId
        builder.Property(p => p.AssetExclusionReasonId).IsRequired(false);
        // CloudId
        builder.Property(p => p.CloudId).HasColumnType("nvarchar").IsRequired(false)
            .HasMaxLength(128);
    }
}
