/*
 * Maps the EmailAccount entity onto the table zp.helpdeskEmailAccounts through the EF Core fluent
 * API, with one Configure method that runs when this configuration is applied to the model
 * builder. Each mapped property gets its nullability, and many also get a column name, store type
 * or length. Several columns are stored under renamed properties, such as ProtocolByte and
 * LastIncomingErrorByte. The members that share those column names are ignored, so each stored
 * value has exactly one mapped property.
 */
using PrineMex.Domain.Helpdesk;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;

namespace PrineMex.DL.Mappings.Helpdesk
{
  /// <summary>
  /// Keeps the table layout for EmailAccount in its own class, separate from the DbContext; it
  /// holds no state of its own.
  /// </summary>
  public class EmailAccountMap : IEntityTypeConfiguration<EmailAccount>
  {
    public EmailAccountMap()
    {
    }

    /// <summary>
    /// Each call adds rules to the given builder. A member that is ignored here gets no column, and
    /// queries cannot translate it.
    /// </summary>
    public void Configure(EntityTypeBuilder<EmailAccount> builder)
    {
      builder.ToTable("helpdeskEmailAccounts", "zp");
      // AccountId is the primary key. As an int key, EF Core's convention treats it as generated
      // by the database on insert unless configured otherwise.
      builder.HasKey((System.Linq.Expressions.Expression<Func<EmailAccount, object>>) (p => p.AccountId));
      builder.Property<int>((System.Linq.Expressions.Expression<Func<EmailAccount, int>>) (p => p.AccountId)).IsRequired();
      // Outgoing and incoming server names live in the columns SMTPServer and Server, not in
      // columns named after the properties, so raw SQL must use those names.
      builder.Property<string>((System.Linq.Expressions.Expression<Func<EmailAccount, string>>) (p => p.ServerOutgoing)).HasColumnName("SMTPServer").HasColumnType("varchar").HasMaxLength(250).IsRequired();
      builder.Property<string>((System.Linq.Expressions.Expression<Func<EmailAccount, string>>) (p => p.ServerIncoming)).HasColumnName("Server").HasColumnType("varchar").HasMaxLength(250).IsRequired();
      builder.Property<string>((System.Linq.Expressions.Expression<Func<EmailAccount, string>>) (p => p.Address)).HasColumnType("varchar").HasMaxLength(250).IsRequired();
      builder.Property<string>((System.Linq.Expressions.Expression<Func<EmailAccount, string>>) (p => p.DisplayName)).HasColumnType("varchar").HasMaxLength(250).IsRequired();
      // Nullable SSL settings and authentication flags; an unset value is stored as NULL rather
      // than as 0 or false.
      builder.Property<int?>((System.Linq.Expressions.Expression<Func<EmailAccount, int?>>) (p => p.SslIncoming)).IsRequired(false);
      builder.Property<int?>((System.Linq.Expressions.Expression<Func<EmailAccount, int?>>) (p => p.SslOutgoing)).IsRequired(false);
      builder.Property<bool?>((System.Linq.Expressions.Expression<Func<EmailAccount, bool?>>) (p => p.AuthenticationIncoming)).IsRequired(false);
      builder.Property<bool?>((System.Linq.Expressions.Expression<Func<EmailAccount, bool?>>) (p => p.AuthenticationOutgoing)).IsRequired(false);
      builder.Property<string>((System.Linq.Expressions.Expression<Func<EmailAccount, string>>) (p => p.UsernameIncoming)).HasColumnType("varchar").HasMaxLength(50).IsRequired(false);
      builder.Property<string>((System.Linq.Expressions.Expression<Func<EmailAccount, string>>) (p => p.UsernameOutgoing)).HasColumnType("varchar").HasMaxLength(50).IsRequired(false);
      // Passwords get 1000 characters, while the usernames above get only 50.
      builder.Property<string>((System.Linq.Expressions.Expression<Func<EmailAccount, string>>) (p => p.PasswordIncoming)).HasColumnType("varchar").HasMaxLength(1000).IsRequired(false);
      builder.Property<string>((System.Linq.Expressions.Expression<Func<EmailAccount, string>>) (p => p.PasswordOutgoing)).HasColumnType("varchar").HasMaxLength(1000).IsRequired(false);
      // The outgoing port is stored in the column Port and the incoming port in PortIncoming. Both
      // are non-nullable ints, so an account whose port was never set saves 0.
      builder.Property<int>((System.Linq.Expressions.Expression<Func<EmailAccount, int>>) (p => p.ServerPortOutgoing)).HasColumnName("Port").IsRequired();
      builder.Property<int>((System.Linq.Expressions.Expression<Func<EmailAccount, int>>) (p => p.ServerPortIncoming)).HasColumnName("PortIncoming").IsRequired();
      builder.Property<bool?>((System.Linq.Expressions.Expression<Func<EmailAccount, bool?>>) (p => p.Default)).IsRequired(false);
      // The incoming protocol is kept as a byte in the column ProtocolIncoming, which limits
      // stored values to 0 through 255.
      builder.Property<byte>((System.Linq.Expressions.Expression<Func<EmailAccount, byte>>) (p => p.ProtocolByte)).HasColumnName("ProtocolIncoming").IsRequired();
      // The string form of the inbox folders takes the column name InboxFolders, even though the
      // property of that name is ignored below.
      builder.Property<string>((System.Linq.Expressions.Expression<Func<EmailAccount, string>>) (p => p.InboxFoldersString)).HasColumnName("InboxFolders").HasColumnType("varchar").HasMaxLength(500).IsRequired(false);
      builder.Property<string>((System.Linq.Expressions.Expression<Func<EmailAccount, string>>) (p => p.ArchiveFolder)).HasColumnType("varchar").HasMaxLength(500).IsRequired();
      builder.Property<string>((System.Linq.Expressions.Expression<Func<EmailAccount, string>>) (p => p.TrashFolder)).HasColumnType("varchar").HasMaxLength(500).IsRequired();
      // SQL Server's datetime type rounds times to increments of .000, .003 or .007 seconds, so a
      // value read back can differ slightly from the one saved.
      builder.Property<DateTime>((System.Linq.Expressions.Expression<Func<EmailAccount, DateTime>>) (p => p.LastChanged)).HasColumnType("datetime").IsRequired();
      // Last error codes are stored as nullable bytes under column names that match the ignored
      // LastIncomingError and LastOutgoingError members.
      builder.Property<byte?>((System.Linq.Expressions.Expression<Func<EmailAccount, byte?>>) (p => p.LastIncomingErrorByte)).HasColumnName("LastIncomingError").IsRequired(false);
      builder.Property<byte?>((System.Linq.Expressions.Expression<Func<EmailAccount, byte?>>) (p => p.LastOutgoingErrorByte)).HasColumnName("LastOutgoingError").IsRequired(false);
      builder.Property<DateTime?>((System.Linq.Expressions.Expression<Func<EmailAccount, DateTime?>>) (p => p.LastTried)).HasColumnType("datetime").IsRequired(false);
      // Aliases is not kept in this table.
      builder.Ignore((System.Linq.Expressions.Expression<Func<EmailAccount, object>>) (p => p.Aliases));
      // InboxFolders is the list view of InboxFoldersString (above), not a column of its own.
      builder.Ignore(p => p.InboxFolders);
      builder.Property<int?>((System.Linq.Expressions.Expression<Func<EmailAccount, int?>>) (p => p.PasswordKeyHash)).IsRequired(false);
      // NoIncoming and NoOutgoing are required, so a new entity that never sets them saves false.
      builder.Property<bool>((System.Linq.Expressions.Expression<Func<EmailAccount, bool>>) (p => p.NoIncoming)).IsRequired();
      builder.Property<bool>((System.Linq.Expressions.Expression<Func<EmailAccount, bool>>) (p => p.NoOutgoing)).IsRequired();
      // The outgoing protocol byte is stored in the column ProtocolOutgoing, the same name as the
      // ignored ProtocolOutgoing member.
      builder.Property<byte>((System.Linq.Expressions.Expression<Func<EmailAccount, byte>>) (p => p.ProtocolOutgoingByte)).HasColumnName("ProtocolOutgoing").IsRequired();
      // Client and tenant ids map to uniqueidentifier, and client secrets to varchar(200); all of
      // them may be NULL.
      builder.Property<Guid?>((System.Linq.Expressions.Expression<Func<EmailAccount, Guid?>>) (p => p.ClientIdIncoming)).HasColumnType("uniqueidentifier").IsRequired(false);
      builder.Property<Guid?>((System.Linq.Expressions.Expression<Func<EmailAccount, Guid?>>) (p => p.TenantIdIncoming)).HasColumnType("uniqueidentifier").IsRequired(false);
      builder.Property<string>((System.Linq.Expressions.Expression<Func<EmailAccount, string>>) (p => p.ClientSecretIncoming)).HasColumnType("varchar").HasMaxLength(200).IsRequired(false);
      builder.Property<Guid?>((System.Linq.Expressions.Expression<Func<EmailAccount, Guid?>>) (p => p.ClientIdOutgoing)).HasColumnType("uniqueidentifier").IsRequired(false);
      builder.Property<Guid?>((System.Linq.Expressions.Expression<Func<EmailAccount, Guid?>>) (p => p.TenantIdOutgoing)).HasColumnType("uniqueidentifier").IsRequired(false);
      builder.Property<string>((System.Linq.Expressions.Expression<Func<EmailAccount, string>>) (p => p.ClientSecretOutgoing)).HasColumnType("varchar").HasMaxLength(200).IsRequired(false);
            builder.Property<int?>((System.Linq.Expressions.Expression<Func<EmailAccount, int?>>)(p => p.GraphEndpointIncoming)).IsRequired(false);
            builder.Property<int?>((System.Linq.Expressions.Expression<Func<EmailAccount, int?>>)(p => p.GraphEndpointOutgoing)).IsRequired(false);
            // The Azure user ids and UsernameOutgoingReal are not persisted; any value they hold
            // is lost on save and reload.
            builder.Ignore((System.Linq.Expressions.Expression<Func<EmailAccount, object>>)(p => p.AzureUserIdIncoming));
      builder.Ignore((System.Linq.Expressions.Expression<Func<EmailAccount, object>>) (p => p.AzureUserIdOutgoing));
      builder.Ignore((System.Linq.Expressions.Expression<Func<EmailAccount, object>>) (p => p.UsernameOutgoingReal));
      // These four members are ignored because mapping them by convention would give them the same
      // column names as the byte-backed properties above. Two properties would then target one
      // column.
      builder.Ignore((System.Linq.Expressions.Expression<Func<EmailAccount, object>>) (p => p.Protocol));
      builder.Ignore((System.Linq.Expressions.Expression<Func<EmailAccount, object>>) (p => p.ProtocolOutgoing));
      builder.Ignore((System.Linq.Expressions.Expression<Func<EmailAccount, object>>) (p => p.LastOutgoingError));
      builder.Ignore((System.Linq.Expressions.Expression<Func<EmailAccount, object>>) (p => p.LastIncomingError));
    }
  }
}
