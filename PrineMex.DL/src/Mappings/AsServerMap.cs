/*
 * Maps the AsServer entity onto the dbo.tblAssets_ServerConfig table for Entity Framework Core,
 * one row per server name. When model building applies this configuration, Configure sets the
 * table and key, then walks every mapped property and fixes its nullability and, for some, its SQL
 * type, length or column name. Strings, datetimes and several counters get explicit SQL types, and
 * the remaining properties keep the provider's default store type for their CLR type. A feature
 * toggle, read while the model is being built, decides whether DelLapsDays is mapped at all.
 */
namespace PrineMex.DL.Mappings
{
    using PrineMex.Domain;
    using PrineMex.Domain.Enums;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    /// <summary>
    /// EF Core calls Configure with the builder for AsServer when this configuration is applied.
    /// Nothing else in the type holds state, so each call describes the same mapping.
    /// </summary>
    public class AsServerMap : IEntityTypeConfiguration<AsServer>
    {
        /// <summary>
        /// The public parameterless constructor lets the configuration be created without
        /// arguments, which ModelBuilder.ApplyConfigurationsFromAssembly requires of the types it
        /// discovers.
        /// </summary>
        public AsServerMap()
        {
        }

        public void Configure(EntityTypeBuilder<AsServer> builder)
        {
            // Setting the schema explicitly keeps the mapping in dbo even if the context's default
            // schema differs.
            builder.ToTable("tblAssets_ServerConfig", "dbo");
            // Servername is a string key, so by EF Core convention no value is generated. Callers
            // must set it before adding an entity, and adding a second row with an existing name
            // fails, either in the change tracker or as a primary key violation.
            builder.HasKey(p => p.Servername);
            // The explicit nvarchar(60) drives the column definition, while HasMaxLength(60) gives
            // EF the same limit for parameter sizing and validation metadata. Keep the two numbers
            // equal when changing either.
            builder.Property(p => p.Servername)
                .HasColumnType("nvarchar(60)")
                .IsRequired()
                .HasMaxLength(60);
            // Properties configured with only IsRequired() keep the provider's default store type
            // for their CLR type, for example bit for a bool. The columns become NOT NULL.
            builder.Property(p => p.ActiveScanning)
                .IsRequired();
            builder.Property(p => p.Listenport)
               .HasColumnType("int")
               .IsRequired();
            builder.Property(p => p.ConcurrentThreads)
               .HasColumnType("int")
               .IsRequired();
            builder.Property(p => p.IpScanThreads)
               .HasColumnType("int")
               .IsRequired();
            builder.Property(p => p.RmadComp)
                .IsRequired();
            builder.Property(p => p.NaadComp)
                .IsRequired();
            builder.Property(p => p.RmadUser)
                .IsRequired();
            builder.Property(p => p.Makeactive)
                .IsRequired();
            builder.Property(p => p.MakeactiveIndirect)
                .IsRequired();
            builder.Property(p => p.DelHist)
                .IsRequired();
            builder.Property(p => p.DelHistDays)
               .HasColumnType("int")
               .IsRequired();
            builder.Property(p => p.DelComp)
                .IsRequired();
            builder.Property(p => p.DelCompDays)
               .HasColumnType("int")
               .IsRequired();
            builder.Property(p => p.NaComp)
                .IsRequired();
            builder.Property(p => p.NaCompDays)
               .HasColumnType("int")
               .IsRequired();
            builder.Property(p => p.DelEventDays)
               .HasColumnType("int")
               .IsRequired();
            builder.Property(p => p.DelSysLogDays)
               .HasColumnType("int")
               .IsRequired();
            builder.Property(p => p.RefRadComp)
                .IsRequired();
            builder.Property(p => p.RefRadUsers)
                .IsRequired();
            builder.Property(p => p.SendAlertreports)
                .IsRequired();
            builder.Property(p => p.SendEventAlerts)
                .IsRequired();
            builder.Property(p => p.Mailnow)
                .IsRequired();
            builder.Property(p => p.IpScannow)
                .IsRequired();
            // The seven numbered DayNrep flags and the seven DayNtimerep datetimes below are
            // mapped the same way for each suffix from 1 to 7. A change to one should normally be
            // made to all seven.
            builder.Property(p => p.Day1rep)
                .IsRequired();
            builder.Property(p => p.Day2rep)
                .IsRequired();
            builder.Property(p => p.Day3rep)
                .IsRequired();
            builder.Property(p => p.Day4rep)
                .IsRequired();
            builder.Property(p => p.Day5rep)
                .IsRequired();
            builder.Property(p => p.Day6rep)
                .IsRequired();
            builder.Property(p => p.Day7rep)
                .IsRequired();
            // SQL Server datetime has a lower bound far above DateTime.MinValue. A required
            // datetime left at default(DateTime), such as an unset Day1timerep, therefore fails on
            // save with an out-of-range conversion error. Values also round to datetime's roughly
            // three-millisecond precision.
            builder.Property(p => p.Day1timerep)
                .HasColumnType("datetime")
                .IsRequired();
            builder.Property(p => p.Day2timerep)
                .HasColumnType("datetime")
                .IsRequired();
            builder.Property(p => p.Day3timerep)
                .HasColumnType("datetime")
                .IsRequired();
            builder.Property(p => p.Day4timerep)
                .HasColumnType("datetime")
                .IsRequired();
            builder.Property(p => p.Day5timerep)
                .HasColumnType("datetime")
                .IsRequired();
            builder.Property(p => p.Day6timerep)
                .HasColumnType("datetime")
                .IsRequired();
            builder.Property(p => p.Day7timerep)
                .HasColumnType("datetime")
                .IsRequired();
            builder.Property(p => p.RmdiUser)
                .IsRequired();
            builder.Property(p => p.RmdiComp)
                .IsRequired();
            builder.Property(p => p.NadiComp)
                .IsRequired();
            builder.Property(p => p.EvInfo)
                .IsRequired();
            builder.Property(p => p.EvSuccess)
                .IsRequired();
            builder.Property(p => p.EvUptime)
                .IsRequired();
            builder.Property(p => p.DelUptimeDays)
                .IsRequired();
            builder.Property(p => p.EvWarning)
                .IsRequired();
            builder.Property(p => p.EvFailure)
                .IsRequired();
            builder.Property(p => p.DelLogonInfo)
                .IsRequired();
            builder.Property(p => p.IsDomain)
                .IsRequired();
            // DNSName is optional, so null is stored as NULL. A non-null value still has to fit in
            // 300 characters.
            builder.Property(p => p.DNSName)
                .HasColumnType("nvarchar(300)")
                .IsRequired(false)
                .HasMaxLength(300);
            builder.Property(p => p.SmtpUseSsl)
                .IsRequired();
            builder.Property(p => p.EnableProxy)
                .IsRequired();
            // The proxy settings from ProxyName to ProxyDomain are all optional. They can stay
            // null while EnableProxy or EnableProxyAuth is false.
            builder.Property(p => p.ProxyName)
                .HasColumnType("nvarchar(100)")
                .HasMaxLength(100)
                .IsRequired(false);
            // IsRequired(false) is only allowed on a nullable CLR type. If ProxyPort were a plain
            // int, EF Core would throw while building the model. The same holds for every other
            // IsRequired(false) on a non-string property in this method.
            builder.Property(p => p.ProxyPort)
                .IsRequired(false);
            builder.Property(p => p.EnableProxyAuth)
                .IsRequired();
            builder.Property(p => p.EnableWarrantyScanning)
                .IsRequired();
            builder.Property(p => p.ProxyLogin)
                .HasColumnType("nvarchar(255)")
                .HasMaxLength(255)
                .IsRequired(false);
            // ProxyPassword gets a much longer column than the other proxy strings. Shrinking it
            // would reject stored values longer than the new limit.
            builder.Property(p => p.ProxyPassword)
                .HasColumnType("nvarchar(1000)")
                .HasMaxLength(1000)
                .IsRequired(false);
            builder.Property(p => p.ProxyDomain)
                .HasColumnType("nvarchar(255)")
                .HasMaxLength(255)
                .IsRequired(false);
            builder.Property(p => p.ProxyPasswordKeyHash)
                .IsRequired(false);
            // Unlike the proxy strings, CurrentUser is NOT NULL. Saving a null value is rejected
            // by the database, and a non-null value is limited to 500 characters.
            builder.Property(p => p.CurrentUser)
                .HasColumnType("nvarchar(500)")
                .IsRequired()
                .HasMaxLength(500);
            builder.Property(p => p.RenamedComputerDetection)
                .IsRequired();
            builder.Property(p => p.RenamedComputerDetectionWithoutMac)
                .IsRequired(false);
            // LastActiveScan is required and of type datetime, so it also needs a value inside the
            // datetime range before saving.
            builder.Property(p => p.LastActiveScan)
                .HasColumnType("datetime")
                .IsRequired();
            builder.Property(p => p.DelDeploymentLogDays)
               .HasColumnType("int")
               .IsRequired();
            builder.Property(p => p.ScanHistoryDays)
               .IsRequired();
            builder.Property(p => p.DelWindowsClusterLogsDays)
               .IsRequired();
            builder.Property(p => p.DelHyperVLogsDays)
               .IsRequired();
            builder.Property(p => p.ActiveScanningMaxRescanTime)
               .IsRequired();
            builder.Property(p => p.ActiveScanningMinRescanTime)
               .IsRequired();
            builder.Property(p => p.ActiveScanningInterval)
               .IsRequired();
            builder.Property(p => p.ClearQueue)
                .IsRequired();
            builder.Property(p => p.Mailserver)
                .IsRequired();
            builder.Property(p => p.Delconfigurationlogdays)
               .IsRequired();
            builder.Property(p => p.Delloginlogdays)
               .IsRequired();
            builder.Property(p => p.ProxyTimeout)
               .IsRequired();
            builder.Property(p => p.DoFallbackScanning)
                .IsRequired();
            builder.Property(p => p.AllowBriviVelConfigDownload)
                .IsRequired();
            builder.Property(p => p.IsPerformanceCounterTargetCreated)
                .IsRequired();
            builder.Property(p => p.IsAssetRadarCompatible)
                .IsRequired();
            builder.Property(p => p.IsAssetRadarEnabled)
               .IsRequired();
            // Because this datetime is optional, leaving it null avoids the range problem that the
            // required datetime columns have.
            builder.Property(p => p.AssetRadarCompatibleLastScanned)
                .HasColumnType("datetime")
                .IsRequired(false);
            builder.Property(p => p.InstallAssetRadarDriverNow)
               .IsRequired();
            builder.Property(p => p.CheckAssetRadarCompatibilityNow)
               .IsRequired();
            builder.Property(p => p.DelAssetRadarComp)
                .IsRequired();
            builder.Property(p => p.DelAssetRadarCompUnknownOnly)
                .IsRequired();
            builder.Property(p => p.DelAssetRadarLogDays)
               .IsRequired();
            builder.Property(p => p.DelAssetRadarDays)
               .IsRequired();
            builder.Property(p => p.UniTableCleanupDays)
               .IsRequired();
            // EnableAssetRecognition, like RenamedComputerDetectionWithoutMac and
            // SetLastSeenForIndirectScans, is a nullable column among mostly required flags.
            // Readers must handle null as a third state.
            builder.Property(p => p.EnableAssetRecognition)
                .IsRequired(false);
            builder.Property(p => p.SupportDhcpRelay)
                .IsRequired();
            builder.Property(p => p.SupportErspan)
                .IsRequired();
            builder.Property(p => p.SupportUdpTunnel)
                .IsRequired();
            builder.Property(p => p.CreateAssetsFromForwardedPackets)
                .IsRequired();

            builder.Property(p => p.TriggerIpScanForForwardedPackets)
                .IsRequired();
            builder.Property(p => p.SaddComp)
                .IsRequired();
            builder.Property(p => p.SaddUser)
                .IsRequired();
            builder.Property(p => p.ScanLastLogon)
                .IsRequired();
            builder.Property(p => p.DelSccmComp)
                .IsRequired();
            builder.Property(p => p.DelSccmDataDays)
               .IsRequired();
            builder.Property(p => p.DelPerformanceCounterDays)
               .IsRequired();
            // MaxDeploymentThreads is nullable, so code reading it has to handle the absent case
            // rather than assume a count.
            builder.Property(p => p.MaxDeploymentThreads)
                .IsRequired(false);
            builder.Property(p => p.CloudId)
                .HasColumnType("nvarchar(128)")
                .IsRequired(false)
                .HasMaxLength(128);
            // Version is varchar and not nvarchar, so characters outside the column collation's
            // code page may be altered when stored. The other string columns here are Unicode.
            builder.Property(p => p.Version)
                .HasColumnType("varchar(50)")
                .IsRequired(false)
                .HasMaxLength(50);
            // NumberOfDevicesToSetInterfaceAsUplink is optional, and null is stored as NULL rather
            // than as zero.
            builder.Property(p => p.NumberOfDevicesToSetInterfaceAsUplink)
            	.IsRequired(false);
            builder.Property(p => p.HideIndirectlyConnectedDevices)
            	.IsRequired();
            builder.Property(p => p.IgnoreNonWindowsForComputerPaths)
                .IsRequired();
            builder.Property(p => p.ScanSecurityGroups)
                .IsRequired();
            builder.Property(p => p.IomtCleanup)
                .IsRequired();
            builder.Property(p => p.IomtCleanupDays)
               .IsRequired();
            builder.Property(p => p.SetLastSeenForIndirectScans)
                .IsRequired(false);
            // Columns as the server-configuration view names them (sysASSCH + column); the Clean*Unis
            // flags are stored as ShouldClean*Unis.
            builder.Property(p => p.NonActiveAssetRadarComp).IsRequired();
            builder.Property(p => p.NonActiveAssetRadarCompDays).IsRequired();
            builder.Property(p => p.NonActiveAssetRadarCompUnknownOnly).IsRequired();
            builder.Property(p => p.NonActiveAssetRadarCompUnknownOnlyDays).IsRequired();
            builder.Property(p => p.DelAssetRadarCompUnknownOnlyDays).IsRequired();
            // HasColumnName only changes the SQL side, so LINQ queries keep using
            // CleanAssetServiceUnis. Raw SQL against this table must use the ShouldClean column
            // names.
            builder.Property(p => p.CleanAssetServiceUnis).HasColumnName("ShouldCleanAssetServiceUnis").IsRequired();
            builder.Property(p => p.CleanBootConfigurationUnis).HasColumnName("ShouldCleanBootConfigurationUnis").IsRequired();
            builder.Property(p => p.CleanExtendedDisplayUnis).HasColumnName("ShouldCleanExtendedDisplayUnis").IsRequired();
            builder.Property(p => p.CleanFeatureUnis).HasColumnName("ShouldCleanFeatureUnis").IsRequired();
            builder.Property(p => p.CleanGroupUnis).HasColumnName("ShouldCleanGroupUnis").IsRequired();
            builder.Property(p => p.CleanQuickFixEngineeringUnis).HasColumnName("ShouldCleanQuickFixEngineeringUnis").IsRequired();
            builder.Property(p => p.CleanShareUnis).HasColumnName("ShouldCleanShareUnis").IsRequired();
            builder.Property(p => p.CleanSoftwareUnis).HasColumnName("ShouldCleanSoftwareUnis").IsRequired();
            builder.Property(p => p.CleanAutorunUnis).HasColumnName("ShouldCleanAutorunUnis").IsRequired();
            builder.Property(p => p.CleanDriverUnis).HasColumnName("ShouldCleanDriverUnis").IsRequired();
            builder.Property(p => p.SkipCrossDomainADRelations).IsRequired();
            builder.Property(p => p.SkipUnknownDomainADRelations).IsRequired();
            // The toggle is read only when this method runs during model building. EF Core by
            // default caches the built model per context type, so flipping the toggle afterwards
            // does not change the mapping in a running process.
            if (Ralvorix.FeatureToggles.FeatureTogglesProvider.IsLapsEnabled)
            {
                // With the toggle on, DelLapsDays becomes a required column. The table must then
                // contain it, or queries on AsServer fail.
                builder.Property(p => p.DelLapsDays)
                    .IsRequired();
            }
            else
            {
                // Ignore removes DelLapsDays from the model entirely. It is never read or written,
                // so after a query it keeps its CLR default, and the table does not need the
                // column.
                builder.Ignore(p => p.DelLapsDays);
            }
        }
    }
}
