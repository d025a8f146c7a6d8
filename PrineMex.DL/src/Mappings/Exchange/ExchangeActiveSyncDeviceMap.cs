/*
 * Maps the ExchangeActiveSyncDevice entity onto a SQL Server table for Entity Framework Core. EF
 * Core calls Configure when it builds its model. The table name, key, column types, lengths and
 * nullability set there shape generated migrations and the parameters EF sends when it reads and
 * saves devices.
 */
using PrineMex.Domain.Exchange;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System;

namespace PrineMex.DL.Mappings.Exchange
{
    public class ExchangeActiveSyncDeviceMap : IEntityTypeConfiguration<ExchangeActiveSyncDevice>
    {
        public ExchangeActiveSyncDeviceMap()
        {

        }

        public void Configure(EntityTypeBuilder<ExchangeActiveSyncDevice> builder)
        {
            // The second argument is the schema, so the table resolves to
            // tblExchange.ExchangeActiveSyncDevice.
            builder.ToTable("ExchangeActiveSyncDevice", "tblExchange");
            builder.HasKey(o => o.Id);
            // The Id property is stored in a column named ExchangeActiveSyncDeviceID.
            // ValueGeneratedOnAdd tells EF to expect a generated value on insert rather than one
            // taken from a new entity.
            builder.Property(o => o.Id).HasColumnName("ExchangeActiveSyncDeviceID").IsRequired().ValueGeneratedOnAdd();
            // No column type is given here, so the provider picks one from the CLR type.
            // IsRequired makes the column NOT NULL.
            builder.Property(o => o.ServerId).IsRequired();
            // In this pattern HasColumnType fixes the SQL type and HasMaxLength records the same
            // limit for EF. IsRequired(false) lets the column hold NULL. SQL Server rejects a
            // longer string at save rather than cutting it.
            builder.Property(o => o.ClientType).HasColumnType("nvarchar(150)").IsRequired(false).HasMaxLength(150);
            builder.Property(o => o.DeviceAccessControlRule).HasColumnType("nvarchar(150)").IsRequired(false).HasMaxLength(150);
            builder.Property(o => o.DeviceAccessState).HasColumnType("nvarchar(150)").IsRequired(false).HasMaxLength(150);
            builder.Property(o => o.DeviceAccessStateReason).HasColumnType("nvarchar(256)").IsRequired(false).HasMaxLength(256);
            builder.Property(o => o.DeviceActiveSyncVersion).HasColumnType("nvarchar(150)").IsRequired(false).HasMaxLength(150);
            builder.Property(o => o.DeviceFriendlyName).HasColumnType("nvarchar(256)").IsRequired(false).HasMaxLength(256);
            builder.Property(o => o.Name).HasColumnType("nvarchar(256)").IsRequired(false).HasMaxLength(256);
            builder.Property(o => o.DeviceId).HasColumnType("nvarchar(100)").IsRequired(false).HasMaxLength(100);
            builder.Property(o => o.DeviceModel).HasColumnType("nvarchar(256)").IsRequired(false).HasMaxLength(256);
            builder.Property(o => o.DeviceOs).HasColumnType("nvarchar(256)").IsRequired(false).HasMaxLength(256);
            builder.Property(o => o.DevicePolicyApplicationStatus).HasColumnType("nvarchar(150)").IsRequired(false).HasMaxLength(150);
            builder.Property(o => o.DeviceType).HasColumnType("nvarchar(256)").IsRequired(false).HasMaxLength(256);
            builder.Property(o => o.DeviceUserAgent).HasColumnType("nvarchar(500)").IsRequired(false).HasMaxLength(500);
            // The wipe, sync and policy times use datetime rather than datetime2. That type keeps
            // about 3.33 ms precision and cannot hold dates before 1753, so DateTime.MinValue will
            // not fit.
            builder.Property(o => o.DeviceWipeRequestTime).HasColumnType("datetime").IsRequired(false);
            builder.Property(o => o.DeviceWipeSentTime).HasColumnType("datetime").IsRequired(false);
            builder.Property(o => o.DeviceWipeAckTime).HasColumnType("datetime").IsRequired(false);
            builder.Property(o => o.FirstSyncTime).HasColumnType("datetime").IsRequired(false);
            // Maps a nullable uniqueidentifier column. This is separate from the
            // ExchangeActiveSyncDeviceID key.
            builder.Property(o => o.Guid).HasColumnType("uniqueidentifier").IsRequired(false);
            builder.Property(o => o.Identity).HasColumnType("nvarchar(256)").IsRequired(false).HasMaxLength(256);
            builder.Property(o => o.LastPolicyUpdateTime).HasColumnType("datetime").IsRequired(false);
            builder.Property(o => o.LastSyncAttemptTime).HasColumnType("datetime").IsRequired(false);
            builder.Property(o => o.LastSuccessSync).HasColumnType("datetime").IsRequired(false);
            builder.Property(o => o.LastDeviceWipeRequestor).HasColumnType("nvarchar(256)").IsRequired(false).HasMaxLength(256);
            builder.Property(o => o.Mailbox).HasColumnType("nvarchar(256)").IsRequired(false).HasMaxLength(256);
            // The IMEI column is capped at 20 characters, the tightest limit in this map.
            builder.Property(o => o.DeviceImei).HasColumnType("nvarchar(20)").IsRequired(false).HasMaxLength(20);
            builder.Property(o => o.DeviceOSLanguage).HasColumnType("nvarchar(50)").IsRequired(false).HasMaxLength(50);
            builder.Property(o => o.DevicePhoneNumber).HasColumnType("nvarchar(50)").IsRequired(false).HasMaxLength(50);
            builder.Property(o => o.DeviceMobileOperator).HasColumnType("nvarchar(100)").IsRequired(false).HasMaxLength(100);
            // No column type is given, so the provider picks one from the CLR type. The count may
            // be NULL.
            builder.Property(o => o.NumberOfFoldersSynced).IsRequired(false);
        }
    }
}
