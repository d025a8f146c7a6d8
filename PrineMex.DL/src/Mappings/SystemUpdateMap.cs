/*
 * Maps the SystemUpdate entity onto one database table for Entity Framework Core, keyed by its
 * Config property. EF Core calls Configure while it builds its model. The method names the table
 * and schema, sets the key, and gives nearly every other property the same column type, marking
 * each column as nullable or not. No state is kept between calls, and the order of the property
 * calls does not matter because each one configures a different property.
 */
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings {
    /// <summary>
    /// Implementing IEntityTypeConfiguration&lt;SystemUpdate&gt; keeps this mapping apart from the
    /// DbContext. These settings take effect only once a context applies them, through
    /// ApplyConfiguration or assembly scanning.
    /// </summary>
    public class SystemUpdateMap : IEntityTypeConfiguration<SystemUpdate> {
        /// <summary>
        /// The constructor is empty but public and parameterless, so the type can be created with
        /// no arguments, which EF Core's scanning for configurations needs.
        /// </summary>
        public SystemUpdateMap() {
        }

        /// <summary>
        /// Settings made here shape the model EF Core caches and the schema its migrations
        /// generate. Changing a column type, name or nullability means the database must be
        /// migrated to match.
        /// </summary>
        public void Configure(EntityTypeBuilder<SystemUpdate> builder) {
            // This ToTable overload takes two strings, the table name and then the schema, and
            // every column below lives in that table.
            builder.ToTable(p.apl(-2003371814), p.apl(-2003549132));
            // Config is the primary key, so at most one row exists per distinct Config value, and
            // EF Core finds, tracks and updates rows by it. Two tracked instances with the same
            // Config in one context conflict.
            builder.HasKey((SystemUpdate x) => x.Config);
            // Marking the key required keeps its column non-nullable, and the key must have a
            // value before a row can be inserted.
            builder.Property((SystemUpdate x) => x.Config).IsRequired();
            // Every HasColumnType call in this method passes the same argument, so all configured
            // columns share one store type, and changing that value alters each of them at once.
            // IsRequired(false) lets the column hold null, so Credentials may be unset when a row
            // is saved.
            builder.Property((SystemUpdate x) => x.Credentials).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.License).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.WaitTime).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.Files).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.Registry).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.ProductKeys).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.EventsIgnore).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.EventAlert).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.Mail).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.EventScan).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            // Proxy is required, so its column is created NOT NULL and saving a row with Proxy set
            // to null is rejected by the database. The same holds for each later property whose
            // chain ends in IsRequired() with no argument.
            builder.Property((SystemUpdate x) => x.Proxy).HasColumnType(p.apl(-2003549999)).IsRequired();
            builder.Property((SystemUpdate x) => x.MacBlacklist).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.ManufacturerTranslation).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            // HasColumnName overrides the convention of naming the column after the property. Only
            // this property and HelpDeskFooterAttachmentsConfig get an explicit name, and queries
            // and migrations use that name rather than the property name.
            builder.Property((SystemUpdate x) => x.IpExclusions).HasColumnName(p.apl(-2003378069)).HasColumnType(p.apl(-2003549999)).IsRequired();
            builder.Property((SystemUpdate x) => x.RenamedComputerDetection).HasColumnType(p.apl(-2003549999)).IsRequired();
            builder.Property((SystemUpdate x) => x.Deployment).HasColumnType(p.apl(-2003549999)).IsRequired();
            builder.Property((SystemUpdate x) => x.AssetTypeExclusions).HasColumnType(p.apl(-2003549999)).IsRequired();
            builder.Property((SystemUpdate x) => x.DomainExclusions).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            // ScanHistory, DomainUserScanning and ScheduledComputerScanning are non-nullable, so
            // code that creates a SystemUpdate must fill them before saving, unlike the nullable
            // properties around them.
            builder.Property((SystemUpdate x) => x.ScanHistory).HasColumnType(p.apl(-2003549999)).IsRequired();
            builder.Property((SystemUpdate x) => x.DomainUserScanning).HasColumnType(p.apl(-2003549999)).IsRequired();
            builder.Property((SystemUpdate x) => x.ScheduledComputerScanning).HasColumnType(p.apl(-2003549999)).IsRequired();
            builder.Property((SystemUpdate x) => x.AssetGroups).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.AsDomains).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.AsOu).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.AssetGroupScan).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.AsWorkgroups).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.DoNotScan).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.IpScanRanges).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.LogSchedule).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.MacVendor).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.OidLookup).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.VendorOid).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.AsServers).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.TsysConfig).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.DomainControllers).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.AsSites).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.ModelTranslation).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.SerialTranslation).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.SystemSkuTranslation).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            // HelpDeskMailConfig and, further down, HelpDeskMailFilterConfig are required, while
            // HelpdeskConfig and OutgoingEmailTemplates between them may be null.
            builder.Property((SystemUpdate x) => x.HelpDeskMailConfig).HasColumnType(p.apl(-2003549999)).IsRequired();
            builder.Property((SystemUpdate x) => x.IpLocations).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.OutgoingEmailTemplates).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.AgentOptions).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.HelpdeskConfig).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.HelpDeskMailFilterConfig).HasColumnType(p.apl(-2003549999)).IsRequired();
            // Like IpExclusions, this property maps to an explicitly named, non-nullable column.
            // Renaming the property alone leaves the column name unchanged.
            builder.Property((SystemUpdate x) => x.HelpDeskFooterAttachmentsConfig).HasColumnName(p.apl(-2003377622)).HasColumnType(p.apl(-2003549999)).IsRequired();
            // All six DalteLor properties share the same nullable, same-type configuration, so any
            // of them may be absent on a saved row.
            builder.Property((SystemUpdate x) => x.DalteLorAsset).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.DalteLorGroup).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.DalteLorUrl).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.DalteLorScanOption).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.DalteLorServerConfig).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.DalteLorConfiguration).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.OidTargets).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.PowerShellDefinition).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            // The cloud and device scanning target properties from here down are each optional, so
            // a row can be saved with none of them configured.
            builder.Property((SystemUpdate x) => x.AwsScanningRegions).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.Office365ScanningTargets).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.AzureScanningTargets).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.IntuneScanningTargets).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.PerformanceCounterScanningTargets).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.CloudConfig).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.RemoteConfiguration).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.ChromeOsScanningTargets).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.AirWatchScanningTargets).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.SccmScanningTargets).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.AssetRadarInterfaces).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            // The V2 properties are mapped separately from Office365ScanningTargets and
            // IntuneScanningTargets, each to its own nullable column, so both forms can be stored
            // side by side in the same row.
            builder.Property((SystemUpdate x) => x.Office365V2ScanningTargets).HasColumnType(p.apl(-2003549999)).IsRequired(false);
            builder.Property((SystemUpdate x) => x.IntuneV2ScanningTargets).HasColumnType(p.apl(-2003549999)).IsRequired(false);
        }
    }
}
