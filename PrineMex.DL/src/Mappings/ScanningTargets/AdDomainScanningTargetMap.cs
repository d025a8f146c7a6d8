/*
 * Configures how Entity Framework Core stores an AdDomainScanningTarget in
 * dbo.Ad_domain_scanningTypes, setting the column name, type, length and nullability of each
 * mapped property.
 */
namespace PrineMex.DL.Mappings.ScanningTargets
{
    using Domain.ScanningTargets;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    public class AdDomainScanningTargetMap : IEntityTypeConfiguration<AdDomainScanningTarget>
    {
        public void Configure(EntityTypeBuilder<AdDomainScanningTarget> builder)
        {
            builder.ToTable("Ad_domain_scanningTypes", "dbo");
            builder.HasKey(o => o.Id);
            // The database generates Id on insert, so new targets leave it unset and EF Core reads
            // the value back after saving.
            builder.Property(o => o.Id).HasColumnName("ad_domain_scanning_type_id").IsRequired().ValueGeneratedOnAdd();
            builder.Property(o => o.ServerName).HasColumnName("server_name").HasColumnType("nvarchar").HasMaxLength(60).IsRequired();
            builder.Property(o => o.Domainname).HasColumnName("domainname").HasColumnType("nvarchar").HasMaxLength(380).IsRequired();
            builder.Property(o => o.Netbiosname).HasColumnName("netbiosname").HasColumnType("nvarchar").HasMaxLength(50).IsRequired();
            builder.Property(o => o.Description).HasColumnName("Description").HasColumnType("nvarchar").HasMaxLength(1000).IsRequired(false);
            builder.Property(o => o.ScanNow).HasColumnName("ad_domain_scanning_type_SCAN_NOW").IsRequired();
            builder.Property(o => o.LastScanned).HasColumnName("ad_domain_scanning_type_LAST_SCANNED").HasColumnType("datetime").IsRequired(false);
            builder.Property(o => o.Enabled).HasColumnName("ad_domain_scanning_type_ENABLED").IsRequired();
            builder.Property(o => o.ErrorText).HasColumnName("ad_domain_scanning_type_ERROR_TEXT").HasColumnType("nvarchar").HasMaxLength(250).IsRequired(false);
            // ServerName is a required column and also the foreign key to the scanning server's
            // primary key; WithMany() with no argument means the server type has no navigation
            // back to its targets.
            builder.HasOne(o => o.ScanningServer).WithMany().HasForeignKey(o => o.ServerName);
            builder.Property(o => o.CloudId).HasColumnName("cloud_id").HasColumnType("nvarchar").HasMaxLength(128).IsRequired(false);
            // IntervalInSeconds is stored under the column name timeInSeconds.
            builder.Property(o => o.IntervalInSeconds).HasColumnName("timeInSeconds").IsRequired();
            builder.Property(o => o.MinRescanTimeInSeconds).HasColumnName("min_rescan_time_in_seconds").IsRequired();
            builder.Property(o => o.MaxRescanTimeInSeconds).HasColumnName("max_rescan_time_in_seconds").IsRequired();
            // Ous and Sites are left out of the model, so EF Core neither maps columns for them
            // nor fills them when loading.
            builder.Ignore(o => o.Ous);
            builder.Ignore(o => o.Sites);
        }
    }
}
