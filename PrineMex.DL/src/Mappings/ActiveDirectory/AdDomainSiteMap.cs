/*
 * Maps AdDomainSite onto the AdDomain_Sites table in the identity schema, storing each site name
 * against its parent AdDomain.
 */
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ActiveDirectory;

public class AdDomainSiteMap : IEntityTypeConfiguration<AdDomainSite>
{
    public void Configure(EntityTypeBuilder<AdDomainSite> builder)
    {
        builder.ToTable("AdDomain_Sites", DbDatabase.Identity.DatabaseSchema);
        builder.HasKey(site => site.Id);

        // The key property Id is stored in a column named SiteId, unlike the computer and Ou maps,
        // which keep the name Id.
        builder.Property(site => site.Id)
            .HasColumnName("SiteId")
            .ValueGeneratedOnAdd()
            .IsRequired();

        builder.Property(site => site.AdDomainId)
            .HasColumnName("AdDomainId")
            .IsRequired();

        builder.Property(site => site.SiteName)
            .HasColumnName("SiteName")
            .HasColumnType(AttributeDataTypesSql.Varchar)
            .HasMaxLength(300)
            .IsRequired();

        // Each site belongs to one AdDomain through the required AdDomainId foreign key, and the
        // domain reaches its sites through SitesAsObject.
        builder.HasOne(site => site.AdDomain)
            .WithMany(domain => domain.SitesAsObject)
            .HasForeignKey(site => site.AdDomainId);
    }

}
