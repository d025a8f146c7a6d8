/*
 * Maps the SystemPackageSchedule entity onto a database table for Entity Framework Core. Configure
 * runs while EF Core builds the model, and it sets the table, the key and, for each property, a
 * column name prefixed with "@", its nullability and, for some, a column type and length. Only Id,
 * Enabled, Visible and HasChanged are required; every other column accepts null.
 */
using System.ComponentModel.DataAnnotations;
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Mappings
{
    public class SystemPackageScheduleMap : IEntityTypeConfiguration<SystemPackageSchedule>
    {
        /// <summary>
        /// Holds no state; all of the mapping happens in Configure.
        /// </summary>
        public SystemPackageScheduleMap()
        {
        }

        public void Configure(EntityTypeBuilder<SystemPackageSchedule> builder)
        {
            // nameof gives the table the entity's class name, so renaming the class also renames
            // the mapped table; the schema comes from LSParameters.Schema() when the model is
            // built.
            builder.ToTable(nameof(SystemPackageSchedule), LSParameters.Schema());
            // Id is the single-column primary key, and the mapping below has the database generate
            // its value on insert.
            builder.HasKey(x => x.Id);

            // Column Mapping
            builder.Property(x => x.Id).HasColumnName("@SYSTEMPACKAGESCHEDULE_ID").IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.LinkType).HasColumnName("@LINKTYPE").IsRequired(false);
            builder.Property(x => x.ScheduleId).HasColumnName("@SCHEDULEID").IsRequired(false);
            // These date columns are set to "datetime" rather than the provider's default date
            // type.
            builder.Property(x => x.CreationDate).HasColumnName("@CREATION_DATE").HasColumnType("datetime").IsRequired(false);
            builder.Property(x => x.ModificationDate).HasColumnName("@MODIFICATION_DATE").HasColumnType("datetime").IsRequired(false);
            // The text columns are typed "varchar" and carry a maximum length in the model: 100
            // here, 200 for Reportquery and ReportParams.
            builder.Property(x => x.Executor).HasColumnName("@EXECUTOR").HasColumnType("varchar").IsRequired(false).HasMaxLength(100);
            builder.Property(x => x.Creator).HasColumnName("@CREATOR").HasColumnType("varchar").IsRequired(false).HasMaxLength(100);
            builder.Property(x => x.Modifier).HasColumnName("@MODIFIER").HasColumnType("varchar").IsRequired(false).HasMaxLength(100);
            builder.Property(x => x.RunNow).HasColumnName("@RUN_NOW").IsRequired(false);
            builder.Property(x => x.PackageId).HasColumnName("@PACKAGE_ID").IsRequired(false);
            builder.Property(x => x.Reportquery).HasColumnName("@REPORTQUERY").HasColumnType("varchar").IsRequired(false).HasMaxLength(200);
            builder.Property(x => x.AssetGroupId).HasColumnName("@ASSETGROUPID").IsRequired(false);
            // Enabled, Visible and HasChanged are required, so their columns are not nullable.
            builder.Property(x => x.Enabled).HasColumnName("@ENABLED").IsRequired(true);
            builder.Property(x => x.Visible).HasColumnName("@VISIBLE").IsRequired(true);
            builder.Property(x => x.Wol).HasColumnName("@WOL").IsRequired(false);
            builder.Property(x => x.WolTime).HasColumnName("@WOL_TIME").IsRequired(false);
            builder.Property(x => x.ReportParams).HasColumnName("@REPORT_PARAMS").HasColumnType("varchar").IsRequired(false).HasMaxLength(200);
            builder.Property(x => x.RetryDate).HasColumnName("@RETRY_DATE").HasColumnType("datetime").IsRequired(false);
            builder.Property(x => x.RetryTime).HasColumnName("@RETRY_TIME").IsRequired(false);
            builder.Property(x => x.DeployAfterScan).HasColumnName("@DEPLOY_AFTER_SCAN").IsRequired(false);
            builder.Property(x => x.RunMode).HasColumnName("@RUN_MODE").IsRequired(false);
            builder.Property(x => x.PackageScheduleReference).HasColumnName("@PACKAGESCHEDULEREFERENCE").IsRequired(false);
            // Filters has the largest length in this mapping, 2000 characters.
            builder.Property(x => x.Filters).HasColumnName("@FILTERS").HasColumnType("varchar").IsRequired(false).HasMaxLength(2000);
            builder.Property(x => x.HasChanged).HasColumnName("@HAS_CHANGED").IsRequired(true);
        }
    }
}
