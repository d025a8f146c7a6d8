/*
 * Maps the EchoGroup entity onto the EchoGroup table in the Ldb schema for Entity Framework Core,
 * with types and nullability for each property. It also declares links to the group's schedule,
 * its EchoAssets and its EchoGroupUrls. The feature toggle that controls Version in EchoAssetMap
 * decides here whether AutoUpdate is mapped.
 */
using Ralvorix.FeatureToggles;
using PrineMex.Domain;
using PrineMex.Domain.Echo;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Echo;

public class EchoGroupMap : IEntityTypeConfiguration<EchoGroup>
{
    public EchoGroupMap()
    {
    }

    public void Configure(EntityTypeBuilder<EchoGroup> builder)
    {
        builder.ToTable("EchoGroup", "Ldb");
        builder.HasKey(x => x.Id);
        // The key column is named EchoGroupID, the same name EchoAssetMap gives to its EchoGroupID
        // column.
        builder.Property(x => x.Id).HasColumnName("EchoGroupID").HasColumnType("uniqueidentifier").IsRequired();
        builder.Property(x => x.Default).IsRequired();
        builder.Property(x => x.Name).HasColumnType("nvarchar").IsRequired();
        builder.Property(x => x.Created).HasColumnType("datetime").IsRequired(false);
        builder.Property(x => x.LastChanged).HasColumnType("datetime").IsRequired();
        builder.Property(x => x.ScheduleId).IsRequired(false);
        builder.Property(x => x.Status).IsRequired();

        // With the toggle off, AutoUpdate is left out of the model, so its value is neither read
        // from nor written to the table.
        if (FeatureTogglesProvider.IsDalteLorGroupUpdateEnabled)
            builder.Property(x => x.AutoUpdate).IsRequired();
        else
            builder.Ignore(x => x.AutoUpdate);

        builder.Property(x => x.IsExclusive).IsRequired(false);
        builder.Property(x => x.AllowPerformanceScanning).IsRequired(false);
        builder.Property(x => x.ScanserverUpdate).IsRequired(false);

        builder.HasOne(x => x.Schedule);
        builder.HasMany(x => x.EchoAssets);
        builder.HasMany(x => x.EchoGroupUrls);
    }
}
