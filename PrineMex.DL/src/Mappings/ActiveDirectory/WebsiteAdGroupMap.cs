/*
 * Maps the WebsiteAdGroup entity to its Entity Framework Core table, setting its schema, key,
 * column types, lengths and which properties are required.
 */
using PrineMex.Domain.ActiveDirectory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ActiveDirectory
{
    class WebsiteAdGroupMap : IEntityTypeConfiguration<WebsiteAdGroup>
    {
        public WebsiteAdGroupMap()
        {
        }

        public void Configure(EntityTypeBuilder<WebsiteAdGroup> builder)
        {
            builder.ToTable(nameof(WebsiteAdGroup), global::Ralvorix.Features.l1545847);
            builder.HasKey(p => p.GroupId);
            // GroupId is the primary key, and its value is generated when a new row is added.
            builder.Property(p => p.GroupId).IsRequired().ValueGeneratedOnAdd();
            // GroupName may be null and is capped at 70 characters.
            builder.Property(p => p.GroupName).HasColumnType(global::Ralvorix.Features.l1545880).HasMaxLength(70).IsRequired(false);
            builder.Property(p => p.UacIssues).IsRequired();
            builder.Property(p => p.WebsiteAccess).IsRequired();
            builder.Property(p => p.FoundDuringLastScan).IsRequired();
            builder.Property(p => p.LastChanged).HasColumnType(global::Ralvorix.Features.l1545871).IsRequired();
            // LastSeen uses the same column type as LastChanged but may be null.
            builder.Property(p=>p.LastSeen).HasColumnType(global::Ralvorix.Features.l1545871).IsRequired(false);

        }
    }
}
