/*
 * Maps ExchangeMailboxAddress rows into the Exchange schema, each tied to a required mailbox. Each
 * row holds one optional address string.
 */
using PrineMex.Domain.Exchange;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Exchange;

public class ExchangeMailboxAddressMap : IEntityTypeConfiguration<ExchangeMailboxAddress>
{
    #region Constructors

    public ExchangeMailboxAddressMap()
        : base()
    {
    }

    #endregion Constructors

    #region IEntityTypeConfiguration<ExchangeMailboxAddress> Members

    public void Configure(EntityTypeBuilder<ExchangeMailboxAddress> builder)
    {
        _ = builder.ToTable(nameof(ExchangeMailboxAddress), nameof(Exchange));
        _ = builder.HasKey(x => x.Id);
        _ = builder.Property(x => x.Id).HasColumnName(nameof(ExchangeMailboxAddress.Id)).IsRequired().ValueGeneratedOnAdd();
        // A required MailboxId means every address row must name its owning mailbox.
        _ = builder.Property(x => x.MailboxId).IsRequired();
        // Address is nullable varchar capped at 256 characters, so a row may exist with no address
        // text at all.
        _ = builder.Property(x => x.Address).HasColumnType("varchar").HasMaxLength(256).IsRequired(false);
    }

    #endregion IEntityTypeConfiguration<ExchangeMailboxAddress> Members
}
