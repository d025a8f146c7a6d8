/*
 * Tells Entity Framework Core how IntuneDevice is stored in the dbo.IntuneDevices table: the
 * generated key, the column type, length and nullability of each scalar property, and the links to
 * Asset, DeviceActionResults and IntuneApplications. EF Core calls Configure while it builds the
 * model, and these explicit settings take the place of its conventions for the properties named
 * here. Most text columns are varchar with small fixed lengths. EF Core does not shorten strings
 * itself, so a value longer than its column can make a save fail. Devices and applications are
 * linked many-to-many through a join table whose rows are deleted along with either side.
 */
using System.Diagnostics.CodeAnalysis;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using PrineMex.Domain.Intune;

namespace PrineMex.DL.Mappings.Intune;

[SuppressMessage("ReSharper", "InconsistentNaming")]
public class IntuneDeviceMap : IEntityTypeConfiguration<IntuneDevice>
{
    /// <summary>
    /// The class has no fields, so an instance carries no state between calls to Configure.
    /// </summary>
    public IntuneDeviceMap()
    {
    }

    /// <summary>
    /// Each builder call below refines the same IntuneDevice entity type. If a property is
    /// configured twice, the later call replaces the earlier setting.
    /// </summary>
    public void Configure(EntityTypeBuilder<IntuneDevice> builder)
    {
        // Table & Column Mappings
        builder.ToTable("IntuneDevices", "dbo");
        builder.HasKey(x => x.Id);
        // The store supplies Id when the row is inserted, so code that creates a device should
        // leave Id at its default and read it back after SaveChanges.
        builder.Property(x => x.Id).IsRequired().ValueGeneratedOnAdd();

        // IsRequired makes the column NOT NULL. A null foreign key or container id is therefore
        // rejected on save.
        builder.Property(x => x.IntuneContainerId).IsRequired();
        builder.Property(x => x.AssetId).IsRequired();
        // varchar holds non-Unicode text, so characters outside the database code page may not
        // survive a round trip. This applies to every varchar column here.
        builder.Property(x => x.IntuneId).HasColumnType("varchar").IsRequired().HasMaxLength(100);
        builder.Property(x => x.RemoteAssistanceSessionErrorDetails).HasColumnType("varchar").IsRequired(false).HasMaxLength(255);
        // No column type is given, so the provider picks one from the CLR type. IsRequired(false)
        // is only accepted because the property's type allows null; for a plain bool, building the
        // model would throw.
        builder.Property(x => x.IsEncrypted).IsRequired(false);
        builder.Property(x => x.UserPrincipalName).HasColumnType("varchar").IsRequired(false).HasMaxLength(255);
        builder.Property(x => x.Model).HasColumnType("varchar").IsRequired(false).HasMaxLength(100);
        builder.Property(x => x.Manufacturer).HasColumnType("varchar").IsRequired(false).HasMaxLength(100);
        builder.Property(x => x.Imei).HasColumnType("varchar").IsRequired(false).HasMaxLength(150);
        // SQL Server datetime keeps about 3.33 ms of precision and starts in 1753. For example,
        // 12:00:00.001 is stored as 12:00:00.000, and DateTime.MinValue cannot be saved.
        builder.Property(x => x.ComplianceGracePeriodExpirationDateTime).HasColumnType("datetime").IsRequired(false);
        // A serial number longer than 20 characters will not fit in this column.
        builder.Property(x => x.SerialNumber).HasColumnType("varchar").IsRequired(false).HasMaxLength(20);
        builder.Property(x => x.PhoneNumber).HasColumnType("varchar").IsRequired(false).HasMaxLength(150);
        builder.Property(x => x.AndroidSecurityPatchLevel).HasColumnType("varchar").IsRequired(false).HasMaxLength(20);
        builder.Property(x => x.UserDisplayName).HasColumnType("varchar").IsRequired(false).HasMaxLength(100);
        builder.Property(x => x.WiFiMacAddress).HasColumnType("varchar").IsRequired(false).HasMaxLength(20);
        builder.Property(x => x.SubscriberCarrier).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.Meid).HasColumnType("varchar").IsRequired(false).HasMaxLength(150);
        // bigint is needed for byte counts: 128 GB is 137,438,953,472 bytes, far above the int
        // maximum of 2,147,483,647.
        builder.Property(x => x.TotalStorageSpaceInBytes).HasColumnType("bigint").IsRequired(false);
        builder.Property(x => x.FreeStorageSpaceInBytes).HasColumnType("bigint").IsRequired(false);
        builder.Property(x => x.ManagedDeviceName).HasColumnType("varchar").IsRequired(false).HasMaxLength(100);
        builder.Property(x => x.PartnerReportedThreatState).HasColumnType("varchar").IsRequired(false).HasMaxLength(20);
        // The 50-character limit also applies to this URL, so longer session links do not fit.
        builder.Property(x => x.RemoteAssistanceSessionUrl).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.ExchangeAccessState).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.ExchangeAccessStateReason).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.ExchangeLastSuccessfulSyncDateTime).HasColumnType("datetime").IsRequired(false);
        builder.Property(x => x.UserId).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.DeviceName).HasColumnType("varchar").IsRequired(false).HasMaxLength(255);
        builder.Property(x => x.ManagedDeviceOwnerType).HasColumnType("varchar").IsRequired(false).HasMaxLength(20);
        builder.Property(x => x.EnrolledDateTime).HasColumnType("datetime").IsRequired(false);
        builder.Property(x => x.LastSyncDateTime).HasColumnType("datetime").IsRequired(false);
        builder.Property(x => x.OperatingSystem).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.ComplianceState).HasColumnType("varchar").IsRequired(false).HasMaxLength(20);
        // JailBroken is stored as text up to 50 characters, not as a bit. Its values are whatever
        // strings the entity holds.
        builder.Property(x => x.JailBroken).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.ManagementAgent).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.OsVersion).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.EasDeviceId).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.EasActivationDateTime).HasColumnType("datetime").IsRequired(false);
        // Like IsEncrypted, this and the feature flags that follow have no explicit column type
        // and may be null.
        builder.Property(x => x.IsAzureADRegistered).IsRequired(false);
        builder.Property(x => x.DeviceEnrollmentType).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.ActivationLockBypassCode).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.EmailAddress).HasColumnType("varchar").IsRequired(false).HasMaxLength(100);
        builder.Property(x => x.AzureADDeviceId).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.DeviceRegistrationState).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.IsSupervised).IsRequired(false);
        builder.Property(x => x.IsEasActivated).IsRequired(false);
        builder.Property(x => x.HasFeatureInventory).IsRequired(false);
        builder.Property(x => x.HasFeatureModernApps).IsRequired(false);
        builder.Property(x => x.HasFeatureResourceAccess).IsRequired(false);
        builder.Property(x => x.HasFeatureDeviceConfiguration).IsRequired(false);
        builder.Property(x => x.HasFeatureCompliancePolicy).IsRequired(false);
        builder.Property(x => x.HasFeatureWindowsUpdateForBusiness).IsRequired(false);
        builder.Property(x => x.HealthStatusMismatchInfo).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.OperatingSystemKernelDebugging).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.CodeIntegrity).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.TestSigning).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.SafeMode).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.WindowsPE).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.EarlyLaunchAntiMalwareDriverProtection).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.VirtualSecureMode).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.PcrHashAlgorithm).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.BootAppSecurityVersion).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.BootManagerSecurityVersion).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.TpmVersion).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.Pcr0).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.SecureBootConfigurationPolicyFingerPrint).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.CodeIntegrityPolicy).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.BootRevisionListInfo).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.OperatingSystemRevListInfo).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        // The text column LastUpdateDateTime sits next to the datetime column
        // LastUpdateDateTimeUtc. Nothing in this mapping converts between the two, so they can
        // diverge.
        builder.Property(x => x.LastUpdateDateTime).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.LastUpdateDateTimeUtc).HasColumnType("datetime").IsRequired(false);
        builder.Property(x => x.ContentNamespaceUrl).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.DeviceHealthAttestationStatus).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.ContentVersion).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.IssuedDateTime).HasColumnType("datetime").IsRequired(false);
        builder.Property(x => x.AttestationIdentityKey).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.HealthAttestationSupportedStatus).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        // ResetCount and RestartCount use bigint, the same store type as the storage sizes.
        builder.Property(x => x.ResetCount).HasColumnType("bigint").IsRequired(false);
        builder.Property(x => x.RestartCount).HasColumnType("bigint").IsRequired(false);
        builder.Property(x => x.DataExcutionPolicy).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.BitLockerStatus).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.BootManagerVersion).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.CodeIntegrityCheckVersion).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.SecureBoot).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.BootDebugging).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        // DeviceCategoryId is mapped as plain text, not as a key or relationship, so no category
        // table is linked from here.
        builder.Property(x => x.DeviceCategoryId).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.DeviceCategoryDisplayName).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        builder.Property(x => x.DeviceCategoryDescription).HasColumnType("varchar").IsRequired(false).HasMaxLength(50);
        // LastChanged is a nullable datetime that this mapping never fills. Any value comes from
        // the code that sets it.
        builder.Property(x => x.LastChanged).HasColumnType("datetime").IsRequired(false);

        // No inverse navigation or foreign key is named, so EF Core's conventions choose them when
        // the model is built.
        builder.HasOne(x => x.Asset);
        // IsDalteLorExclusive lives only in memory and has no column; reads always return the CLR
        // default until code sets it, and queries that filter on it cannot be translated to SQL.
        builder.Ignore(x => x.IsDalteLorExclusive);
        // The foreign key for this one-to-many link lives on the DeviceActionResult side and is
        // found by convention, since no WithOne or HasForeignKey is given.
        builder.HasMany(x => x.DeviceActionResults);
        // WithMany() with no argument means IntuneApplication has no collection pointing back to
        // devices in this model. The join is a shared-type entity identified by the given name,
        // and it has no CLR class of its own.
        builder.HasMany(x => x.IntuneApplications).WithMany().UsingEntity(
            "IntuneDeviceIntuneApplications",
            l => l.HasOne(typeof(IntuneApplication)).WithMany().OnDelete(DeleteBehavior.Cascade),
            r => r.HasOne(typeof(IntuneDevice)).WithMany().OnDelete(DeleteBehavior.Cascade),
            j =>
            {
                // No schema is passed here, so the join table uses the model's default schema
                // rather than the explicit dbo given to IntuneDevices.
                j.ToTable("IntuneDeviceIntuneApplications");
            });
    }
}
