/*
 * Maps AdDomainOu onto the AdDomain_Ou table in the identity schema, one row per Ou path, each
 * linked to its parent AdDomain.
 */
using PrineMex.Domain.ActiveDirectory;
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ActiveDirectory;

public class AdDomainOuMap : IEntityTypeConfiguration<AdDomainOu>
{
    public void Configure(EntityTypeBuilder<AdDomainOu> builder)
    {
        builder.ToTable("AdDomain_Ou", DbDatabase.Identity.DatabaseSchema);
        builder.HasKey(ou => ou.Id);

        builder.Property(ou => ou.Id)
            .HasColumnName("Id")
            .ValueGeneratedOnAdd()
            .IsRequired();

        builder.Property(ou => ou.AdDomainId)
            .HasColumnName("AdDomainId")
            .IsRequired();

        // The Ou property is stored in a column named OuPath, so queries against the table use
        // that name; it is required, varchar, at most 380 characters.
        builder.Property(ou => ou.Ou)
            .HasColumnName("OuPath")
            .HasColumnType(AttributeDataTypesSql.Varchar)
            .HasMaxLength(380)
            .IsRequired();

        // Each row belongs to one AdDomain through the required AdDomainId foreign key, and the
        // domain lists them through OusAsObject.
        builder.HasOne(ou => ou.AdDomain)
            .WithMany(domain => domain.OusAsObject)
            .HasForeignKey(ou => ou.AdDomainId);

    }

}
