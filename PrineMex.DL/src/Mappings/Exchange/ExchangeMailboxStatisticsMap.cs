/*
 * Maps the ExchangeMailboxStatistics entity onto a table of the same name for Entity Framework
 * Core. EF Core calls Configure when a model builder applies this configuration. Configure sets
 * the generated Id key, makes MailboxId the only other required column, and leaves every other
 * statistic nullable. Size figures are kept as text in nvarchar(50) columns, while TotalBytes is
 * the one numeric byte total. The Identity property is left out of the table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Exchange;

namespace PrineMex.DL.Mappings.Exchange
{
    /// <summary>
    /// Holds no state, since all mapping happens in Configure, so one instance can be applied to
    /// any model builder.
    /// </summary>
    public class ExchangeMailboxStatisticsMap : IEntityTypeConfiguration<ExchangeMailboxStatistics>
    {
        public ExchangeMailboxStatisticsMap()
        {
        }

        /// <summary>
        /// Mapping each statistic to a nullable column lets a row be saved even when only MailboxId
        /// is known. IsRequired(false) on the counts, flags and dates only works while those entity
        /// properties are nullable types. Date columns use datetime rather than datetime2, so
        /// stored times are rounded to SQL Server datetime precision and years before 1753 are
        /// rejected.
        /// </summary>
        public void Configure(EntityTypeBuilder<ExchangeMailboxStatistics> builder)
        {
            // Table
            builder.ToTable("ExchangeMailboxStatistics");

            //Key
            builder.HasKey(p => p.Id);

            // PrimaryKey
            builder.Property(p => p.Id).HasColumnName("Id").IsRequired().ValueGeneratedOnAdd();

            // MailboxId
            builder.Property(p => p.MailboxId).IsRequired();

            // ItemCount
            builder.Property(p => p.ItemCount).IsRequired(false);

            // AssociatedItemCount
            builder.Property(p => p.AssociatedItemCount).IsRequired(false);

            // DeletedItemCount
            builder.Property(p => p.DeletedItemCount).IsRequired(false);

            // TotalDeletedItemSize
            builder.Property(p => p.TotalDeletedItemSize).HasColumnType("nvarchar(50)").IsRequired(false).HasMaxLength(50);

            // TotalItemSize
            builder.Property(p => p.TotalItemSize).HasColumnType("nvarchar(50)").IsRequired(false).HasMaxLength(50);

            // MessageTableTotalSize
            builder.Property(p => p.MessageTableTotalSize).HasColumnType("nvarchar(50)").IsRequired(false).HasMaxLength(50);

            // MessageTableAvailableSize
            builder.Property(p => p.MessageTableAvailableSize).HasColumnType("nvarchar(50)").IsRequired(false).HasMaxLength(50);

            // AttachmentTableTotalSize
            builder.Property(p => p.AttachmentTableTotalSize).HasColumnType("nvarchar(50)").IsRequired(false).HasMaxLength(50);

            // AttachmentTableAvailableSize
            builder.Property(p => p.AttachmentTableAvailableSize).HasColumnType("nvarchar(50)").IsRequired(false).HasMaxLength(50);

            // OtherTablesTotalSize
            builder.Property(p => p.OtherTablesTotalSize).HasColumnType("nvarchar(50)").IsRequired(false).HasMaxLength(50);

            // OtherTablesAvailableSize
            builder.Property(p => p.OtherTablesAvailableSize).HasColumnType("nvarchar(50)").IsRequired(false).HasMaxLength(50);

            // IsEncrypted
            builder.Property(p => p.IsEncrypted).IsRequired(false);

            // DisconnectDate
            builder.Property(p => p.DisconnectDate).HasColumnType("datetime").IsRequired(false);

            // DisconnectReason
            builder.Property(p => p.DisconnectReason).HasColumnType("nvarchar(256)").IsRequired(false).HasMaxLength(256);

            // LastLoggedOnUserAccount
            builder.Property(p => p.LastLoggedOnUserAccount).HasColumnType("nvarchar(256)").IsRequired(false).HasMaxLength(256);

            // LastLogoffTime
            builder.Property(p => p.LastLogoffTime).HasColumnType("datetime").IsRequired(false);

            // LastLogonTime
            builder.Property(p => p.LastLogonTime).HasColumnType("datetime").IsRequired(false);

            // IsDatabaseCopyActive
            builder.Property(p => p.IsDatabaseCopyActive).IsRequired(false);

            // IsClutterEnabled
            builder.Property(p => p.IsClutterEnabled).IsRequired(false);

            // IsQuarantined
            builder.Property(p => p.IsQuarantined).IsRequired(false);

            // TotalBytes
            builder.Property(p => p.TotalBytes).HasColumnType("bigint").IsRequired(false);

            // Identity is excluded from the model, so it gets no column and its value is neither
            // written nor read back with the row.
            builder.Ignore(p => p.Identity);
        }
    }
}
