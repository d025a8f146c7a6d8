/*
 * Configures how Entity Framework Core maps AssetService rows: the key, which columns are required
 * or optional, and four foreign-key relationships to the service, asset, start mode and state
 * entities. EF Core calls Configure while building the model, so these rules shape queries and
 * migrations.
 */
using System.Linq.Expressions;
using PrineMex.Domain.Services;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Services;

public class AssetServiceMap : IEntityTypeConfiguration<AssetService>
{
    public void Configure(EntityTypeBuilder<AssetService> builder)
    {
        builder.ToTable(p.apl(-2003552887), p.apl(-2003549132));
        builder.HasKey(x => x.Id);
        builder.Property(x => x.Id).HasColumnName(p.apl(-2003552363)).IsRequired().ValueGeneratedOnAdd();
        builder.Property(x => x.AssetId).IsRequired();
        builder.Property(x => x.ServiceUniqueId).IsRequired();
        // AcceptPause, AcceptStop, DesktopInteract, StartId and StateId are optional, so a service
        // row may leave them empty.
        builder.Property(x => x.AcceptPause).IsRequired(false);
        builder.Property(x => x.AcceptStop).IsRequired(false);
        builder.Property(x => x.DesktopInteract).IsRequired(false);
        builder.Property(x => x.Started).IsRequired();
        builder.Property(x => x.StartId).IsRequired(false);
        builder.Property(x => x.StateId).IsRequired(false);
        builder.Property(x => x.LastChanged).HasColumnType(p.apl(-2003549999)).IsRequired();

        builder.HasOne(x => x.ServiceUni).WithMany(y => y.Services)
            .HasForeignKey(x => x.ServiceUniqueId);
        // WithMany() takes no navigation, so the asset side holds no collection of its services.
        builder.HasOne(x => x.Asset).WithMany()
            .HasForeignKey(x => x.AssetId);
        builder.HasOne(x => x.StartMode).WithMany(y => y.Services).HasForeignKey(x => x.StartId);
        builder.HasOne(x=> x.State).WithMany(y => y.Services).HasForeignKey(x => x.StateId);
    }
}
