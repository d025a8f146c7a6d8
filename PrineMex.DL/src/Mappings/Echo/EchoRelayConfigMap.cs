/*
 * Configures how Entity Framework Core stores EchoRelayConfig rows in the AS_Web.ECHO_RELAYS
 * table. The mapping covers a GUID key, required flags and retry settings, datetime timestamps
 * (the two sync times may be null), a relay secret with its key hash, and a link to one scan
 * server. Properties without HasColumnName keep EF's default column name.
 */
using System.Linq.Expressions;

using PrineMex.Domain.Echo;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Echo;

public class EchoRelayConfigMap : IEntityTypeConfiguration<EchoRelayConfig>
{
    public EchoRelayConfigMap()
    {
    }

    public void Configure(EntityTypeBuilder<EchoRelayConfig> builder)
    {
        builder.ToTable("ECHO_RELAYS", "AS_Web");
        // An anonymous type with one member gives a single-column key on Id, the same as mapping
        // p.Id directly.
        builder.HasKey(p => new { p.Id });

        builder.Property(p => p.Id)
            .HasColumnName("ID")
            .HasColumnType("uniqueidentifier")
            .IsRequired();

        builder.Property(p => p.Enabled)
            .IsRequired();

        builder.Property(p => p.RetrySendAttempts)
            .IsRequired();

        builder.Property(p => p.RetrySendTime)
            .IsRequired();

        builder.Property(p => p.Created)
            .HasColumnType("datetime")
            .IsRequired();

        builder.Property(p => p.LastChanged)
            .HasColumnType("datetime")
            .IsRequired();

        builder.Property(p => p.LastDataSync)
            .HasColumnType("datetime")
            .IsRequired(false);

        builder.Property(p => p.LastConfigSync)
            .HasColumnType("datetime")
            .IsRequired(false);

        builder.Property(p => p.RequestValidation)
            .IsRequired();

        builder.Property(p => p.RequestOverride)
            .IsRequired();

        builder.Property(p => p.OverrideAvailable)
            .IsRequired();

        builder.Property(p => p.RequestDisable)
            .IsRequired();

        // ntext stores the error message without a length limit, and the column may be null.
        builder.Property(p => p.RelayErrorMessage)
            .HasColumnType("ntext")
            .IsRequired(false);

        // After the row is first inserted, EF ignores changes to the secret when saving, so
        // updates through EF leave the stored value as it was and only the insert writes it.
        builder.Property(p => p.RelaySecret)
            .HasColumnName("RELAY_SECRET")
            .HasColumnType("varchar(1000)")
            .HasMaxLength(1000)
            .IsRequired(false)
            .Metadata.SetAfterSaveBehavior(PropertySaveBehavior.Ignore);

        // The key hash follows the same insert-only rule as the secret.
        builder.Property(p => p.RelaySecretKeyHash)
            .HasColumnName("RELAY_SECRET_KEYHASH")
            .HasColumnType("int")
            .IsRequired(false)
            .Metadata.SetAfterSaveBehavior(PropertySaveBehavior.Ignore);

        // Same shadow-capable SCANSERVER foreign key as the group URL mapping, with no collection
        // on the scan server side.
        builder.HasOne(p => p.ScanServer)
            .WithMany()
            .HasForeignKey("SCANSERVER");
    }
}
