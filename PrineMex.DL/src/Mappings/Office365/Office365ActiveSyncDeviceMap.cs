/*
 * Maps the ActiveSync device entity onto the dbo.Office365ActiveSyncDevices table for Entity
 * Framework Core, so loading and saving devices follows one fixed schema. The class does nothing
 * until its Configure method is handed an entity builder while the model is built. Configure then
 * sets the table, the key and each column's store type, length limit and nullability. Only the key
 * and OrganizationId are required; every other property is optional.
 */
using System;
using PrineMex.Domain;
using PrineMex.Domain.Office365;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Office365
{
    /// <summary>
    /// EF Core calls Configure through the IEntityTypeConfiguration interface once the mapping is
    /// applied to a model builder; no other state is kept.
    /// </summary>
    public class Office365ActiveSyncDeviceMap : IEntityTypeConfiguration<Office365ActiveSyncDevice>
    {
        public Office365ActiveSyncDeviceMap()
        {
        }

        /// <summary>
        /// Each call below returns a property builder and chains onto it, so every mapping rule for
        /// a property sits in one expression.
        /// </summary>
        public void Configure(EntityTypeBuilder<Office365ActiveSyncDevice> builder)
        {
            builder.ToTable("Office365ActiveSyncDevices", "dbo");
            // Id is the sole primary key; no composite or alternate key is set up here.
            builder.HasKey(x => x.Id);
            // ValueGeneratedOnAdd tells EF Core the value comes from the store on insert, so new
            // devices are saved without setting Id.
            builder.Property(x => x.Id)
                .HasColumnName("Id")
                .IsRequired()
                .ValueGeneratedOnAdd();
            // Mapped with no column type, so the provider's default type for the property's CLR
            // type is used; no foreign key relationship is set up in this map.
            builder.Property(x => x.OrganizationId)
                .IsRequired();
            // VARCHAR is SQL Server's non-Unicode type, so characters outside the column's code
            // page may not survive a round trip; this holds for every VARCHAR column below.
            builder.Property(x => x.ClientType)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(150);
            builder.Property(x => x.DeviceAccessControlRule)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(150);
            builder.Property(x => x.DeviceAccessState)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(150);
            builder.Property(x => x.DeviceAccessStateReason)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(256);
            builder.Property(x => x.DeviceActiveSyncVersion)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(150);
            builder.Property(x => x.DeviceFriendlyName)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(256);
            builder.Property(x => x.Name)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(256);
            builder.Property(x => x.DeviceId)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(100);
            builder.Property(x => x.DeviceModel)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(256);
            builder.Property(x => x.DeviceOs)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(256);
            builder.Property(x => x.DevicePolicyApplicationStatus)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(150);
            builder.Property(x => x.DeviceType)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(256);
            // The user agent gets the widest limit here, 500 characters.
            builder.Property(x => x.DeviceUserAgent)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(500);
            // SQL Server DATETIME stores dates from 1753 onward, rounded to about 3 milliseconds,
            // so a stored time can differ slightly from the value in memory.
            builder.Property(x => x.DeviceWipeRequestTime)
                .HasColumnType("DATETIME")
                .IsRequired(false);
            builder.Property(x => x.DeviceWipeSentTime)
                .HasColumnType("DATETIME")
                .IsRequired(false);
            builder.Property(x => x.DeviceWipeAckTime)
                .HasColumnType("DATETIME")
                .IsRequired(false);
            builder.Property(x => x.FirstSyncTime)
                .HasColumnType("DATETIME")
                .IsRequired(false);
            // UNIQUEIDENTIFIER is SQL Server's native 16-byte GUID type.
            builder.Property(x => x.Guid)
                .HasColumnType("UNIQUEIDENTIFIER")
                .IsRequired(false);
            builder.Property(x => x.Identity)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(256);
            builder.Property(x => x.LastPolicyUpdateTime)
                .HasColumnType("DATETIME")
                .IsRequired(false);
            builder.Property(x => x.LastSyncAttemptTime)
                .HasColumnType("DATETIME")
                .IsRequired(false);
            builder.Property(x => x.LastSuccessSync)
                .HasColumnType("DATETIME")
                .IsRequired(false);
            builder.Property(x => x.LastDeviceWipeRequestor)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(256);
            builder.Property(x => x.Mailbox)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(256);
            // A 20-character limit, the smallest in this table.
            builder.Property(x => x.DeviceImei)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(20);
            builder.Property(x => x.DeviceOSLanguage)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(50);
            builder.Property(x => x.DevicePhoneNumber)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(50);
            builder.Property(x => x.DeviceMobileOperator)
                .HasColumnType("VARCHAR")
                .IsRequired(false)
                .HasMaxLength(100);
            // No column type is given, so the provider default applies; IsRequired(false) calls
            // for a nullable CLR type, since EF Core rejects it on non-nullable value types.
            builder.Property(x => x.NumberOfFoldersSynced)
                .IsRequired(false);
        }
    }
}
