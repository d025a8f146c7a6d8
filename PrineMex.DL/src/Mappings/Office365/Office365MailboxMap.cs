/*
 * Tells Entity Framework Core how mailbox entities are stored in dbo.tblOffice365Mailboxes: the
 * key column is renamed, OrganizationId is required, and every other text property is an optional
 * varchar with its own length limit.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Office365;

namespace PrineMex.DL.Mappings.Office365
{
    public class Office365MailboxMap : IEntityTypeConfiguration<Office365Mailbox>
    {
        public Office365MailboxMap()
        { }

        public void Configure(EntityTypeBuilder<Office365Mailbox> builder)
        {
            builder.ToTable("tblOffice365Mailboxes", "dbo");
            builder.HasKey(x => x.Id);
            // The key lives in column MailboxId and the database fills it on insert, so new
            // mailboxes are added with it unset.
            builder.Property(x => x.Id).HasColumnName("MailboxId").IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.OrganizationId).IsRequired();
            // varchar is non-Unicode, so text outside the column's code page may not be stored
            // exactly.
            builder.Property(x => x.DisplayName).HasColumnType("varchar").HasMaxLength(256).IsRequired(false);
            builder.Property(x => x.PrimaryEmail).HasColumnType("varchar").HasMaxLength(256).IsRequired(false);
            builder.Property(x => x.EmailAddresses).HasColumnType("varchar").HasMaxLength(4000).IsRequired(false);
            builder.Property(x => x.Alias).HasColumnType("varchar").HasMaxLength(256).IsRequired(false);
            builder.Property(x => x.RecipientType).HasColumnType("varchar").HasMaxLength(100).IsRequired(false);
            builder.Property(x => x.RecipientTypeDetails).HasColumnType("varchar").HasMaxLength(100).IsRequired(false);
            builder.Property(x => x.UserPrincipalName).HasColumnType("varchar").HasMaxLength(256).IsRequired(false);
            builder.Property(x => x.Identity).HasColumnType("varchar").HasMaxLength(256).IsRequired(false);
        }
    }
}
