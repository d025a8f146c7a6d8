/*
 * Maps the MailConfig entity for Entity Framework Core to the Core.MailConfig table, keyed by
 * ConfigId. Apart from the key, every column is configured as optional. Text columns get an
 * explicit nvarchar type with a matching maximum length, and timestamps use the SQL Server
 * datetime type.
 */
#nullable disable
using PrineMex.Domain.AlertMailing;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AlertMailing;

public class MailConfigMap : IEntityTypeConfiguration<MailConfig>
{
    public MailConfigMap()
    {
    }

    public void Configure(EntityTypeBuilder<MailConfig> builder)
    {
      builder.ToTable("MailConfig", "Core");
      // ConfigId is the primary key, and the next call also marks it as non-nullable.
      builder.HasKey(p => p.ConfigId);
      builder.Property(p => p.ConfigId)
        .IsRequired();
      // The nvarchar size and HasMaxLength carry the same limit, so change both together.
      builder.Property(p => p.ServerName).HasColumnType("nvarchar(60)")
        .HasMaxLength(60)
        .IsRequired(false);
      builder.Property(p => p.SmtpServer).HasColumnType("nvarchar(250)")
        .HasMaxLength(250)
        .IsRequired(false);
      // IsRequired(false) on a value-type property only works when the entity declares it
      // nullable, such as int?; otherwise EF Core throws when building the model.
      builder.Property(p => p.SmtpPort)
        .IsRequired(false);
      builder.Property(p => p.SmtpFrom).HasColumnType("nvarchar(250)")
        .HasMaxLength(250)
        .IsRequired(false);
      builder.Property(p => p.SmtpFromDisplay).HasColumnType("nvarchar(250)")
        .HasMaxLength(250)
        .IsRequired(false);
      builder.Property(p => p.SmtpAuthenticate)
        .IsRequired(false);
      builder.Property(p => p.SmtpUsername).HasColumnType("nvarchar(255)")
        .HasMaxLength(255)
        .IsRequired(false);
      builder.Property(p => p.SmtpPassword).HasColumnType("nvarchar(4000)")
        .HasMaxLength(4000)
        .IsRequired(false);
      builder.Property(p => p.SendAlertReports)
        .IsRequired(false);
      builder.Property(p => p.SendEventAlerts)
        .IsRequired(false);
      builder.Property(p => p.SmtpUseSsl)
        .IsRequired(false);
      builder.Property(p => p.MailNow)
        .IsRequired(false);
      // The datetime type has a smaller range and coarser precision than datetime2.
      builder.Property(p => p.LastMailed).HasColumnType("datetime")
        .IsRequired(false);
      builder.Property(p => p.SmtpPasswordKeyHash)
        .IsRequired(false);
      builder.Property(p => p.SmtpSsl)
        .IsRequired(false);
      builder.Property(p => p.Error)
        .IsRequired(false);
      builder.Property(p => p.ErrorText).HasColumnType("nvarchar(4000)")
        .HasMaxLength(4000)
        .IsRequired(false);
      builder.Property(p => p.LastTried).HasColumnType("datetime")
        .IsRequired(false);
      builder.Property(p => p.Protocol)
        .IsRequired(false);
      // Stored as SQL uniqueidentifier columns.
      builder.Property(p => p.ClientId).HasColumnType("uniqueidentifier")
        .IsRequired(false);
      builder.Property(p => p.TenantId).HasColumnType("uniqueidentifier")
        .IsRequired(false);
      builder.Property(p => p.ClientSecret).HasColumnType("nvarchar(200)")
        .HasMaxLength(200)
        .IsRequired(false);
      // With no column type or length, the provider's default mapping for the property's CLR type
      // applies.
      builder.Property(p => p.GraphEndpoint)
        .IsRequired(false);
    }
}
