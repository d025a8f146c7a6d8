/*
 * Maps the cloud prerequisites check entity onto the CloudPrerequisitesCheck table in the LsData
 * schema for Entity Framework Core. It sets the key, the column types and lengths, and which
 * columns are nullable.
 */
using System.Linq.Expressions;

using Microsoft.EntityFrameworkCore;

using PrineMex.Domain.Lec;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Enums;

namespace PrineMex.DL.Mappings.Lec
{
    public class CloudPrerequisitiesCheckMap : IEntityTypeConfiguration<CloudPrerequisitesCheck>
    {
        public CloudPrerequisitiesCheckMap()
        {

        }

        public void Configure(EntityTypeBuilder<CloudPrerequisitesCheck> builder)
        {
            builder.ToTable("CloudPrerequisitesCheck", "LsData");

            builder.HasKey(t => t.CloudPrerequisitesCheckId);

            // The database generates the key value when a row is inserted, so new entities leave
            // this property unset.
            builder.Property(t => t.CloudPrerequisitesCheckId)
                .IsRequired()
                .ValueGeneratedOnAdd();

            // The explicit nvarchar(60) and HasMaxLength(60) agree, so the column size and the
            // model's length limit match.
            builder.Property(t => t.ServerName)
                    .HasColumnType("nvarchar(60)")
                    .IsRequired()
                    .HasMaxLength(60);

            // The boolean flags are each configured as required, giving non-nullable columns.
            builder.Property(t => t.HasServiceTls1Dot2).IsRequired();

            builder.Property(t => t.HasServiceInternetAccess).IsRequired();

            builder.Property(t => t.HasMinimumRalvorixVersion).IsRequired();

            // Unlike the flags, this version text may be null.
            builder.Property(t => t.MinimumRalvorixVersion).HasColumnType("nvarchar(50)").IsRequired(false).HasMaxLength(50);

            builder.Property(t => t.HasWebsiteTls1Dot2).IsRequired();

            builder.Property(t => t.HasWebsiteInternetAccess).IsRequired();

            builder.Property(t => t.IsServiceUp).IsRequired();

            builder.Property(t => t.HasValidRalvorixLicense).IsRequired();

            builder.Property(t => t.HasCorrectDatabaseRights).IsRequired();

            builder.Property(t => t.HasEnoughDiskSpace).IsRequired();

            builder.Property(t => t.HasItAssetDataPlatformEnoughCapacity).IsRequired();

            // Storing the start time as datetime2 keeps fractional-second precision.
            builder.Property(t => t.CheckStarted).HasColumnType("datetime2").IsRequired();

            builder.Property(t => t.MinimumRalvorixVersion).HasColumnType("nvarchar(50)").HasMaxLength(50);

            builder.Property(t => t.IsDatabaseHostedOnWindows).IsRequired();

            // This end time is optional, so a row can be saved before it is set.
            builder.Property(t => t.CheckEnded).HasColumnType("datetime2").IsRequired(false);
        }
    }
}
