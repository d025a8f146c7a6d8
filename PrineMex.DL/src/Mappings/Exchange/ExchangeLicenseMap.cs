/*
 * Maps ExchangeLicense to the Exchange schema, with fixed-length text limits on its descriptive
 * fields. It also sets up a many-to-many link from licenses to users through the AssignedLicense
 * join entity. That join entity gets its own table, key and int columns.
 */
using PrineMex.Domain.Exchange;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Exchange;

public class ExchangeLicenseMap : IEntityTypeConfiguration<ExchangeLicense>
{
    #region Constructors

    public ExchangeLicenseMap()
        : base()
    {
    }

    #endregion Constructors

    #region IEntityTypeConfiguration<ExchangeLicense> Members

    public void Configure(EntityTypeBuilder<ExchangeLicense> builder)
    {
        _ = builder.ToTable(nameof(ExchangeLicense), nameof(Exchange));
        _ = builder.HasKey(x => x.Id);
        _ = builder.Property(x => x.Id).HasColumnName(nameof(ExchangeLicense.Id)).IsRequired().ValueGeneratedOnAdd();
        _ = builder.Property(x => x.ServerId).IsRequired();
        // The varchar column type stores non-Unicode text, and the length caps are 256 for product
        // and license names and 50 for the unit label.
        _ = builder.Property(x => x.ProductName).HasColumnType("varchar").HasMaxLength(256).IsRequired();
        _ = builder.Property(x => x.UnitLabel).HasColumnType("varchar").HasMaxLength(50).IsRequired();
        _ = builder.Property(x => x.LicenseName).HasColumnType("varchar").HasMaxLength(256).IsRequired();
        // The first lambda sets up the join's link to the user side and the second its link to the
        // license side. WithMany() without arguments leaves User with no navigation back to its
        // licenses.
        _ = builder.HasMany(x => x.Users).WithMany().UsingEntity<AssignedLicense>(
            right => right.HasOne(x => x.User).WithMany().HasForeignKey(x => x.UserId),
            left => left.HasOne(x => x.License).WithMany().HasForeignKey(x => x.ExchangeLicenseId),
            join =>
            {
                _ = join.ToTable(nameof(AssignedLicense), nameof(Exchange));
                // The join row is keyed by its own generated Id rather than by the (UserId,
                // ExchangeLicenseId) pair, so the pair alone is not what makes a row unique.
                _ = join.HasKey(x => x.Id);
                _ = join.Property(x => x.Id).HasColumnType("int").HasColumnName(nameof(AssignedLicense.Id)).ValueGeneratedOnAdd();
                _ = join.Property(x => x.UserId).HasColumnType("int");
                _ = join.Property(x => x.ExchangeLicenseId).HasColumnType("int");
            }
        );
    }

    #endregion IEntityTypeConfiguration<ExchangeLicense> Members
}
