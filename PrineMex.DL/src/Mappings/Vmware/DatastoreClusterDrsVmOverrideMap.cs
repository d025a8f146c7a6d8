/*
 * Configures how EF Core stores datastore cluster VM overrides in the CustomVmwareInventory
 * schema. Virtual machines point at an override through their DatastoreClusterDrsVmOverrideId, and
 * deleting an override that virtual machines still reference is refused rather than cascaded.
 */
using PrineMex.Domain.vCenter;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Vmware
{
    public class DatastoreClusterDrsVmOverrideMap : IEntityTypeConfiguration<DatastoreClusterDrsVmOverride>
    {
        public DatastoreClusterDrsVmOverrideMap()
        {
        }

        public void Configure(EntityTypeBuilder<DatastoreClusterDrsVmOverride> builder)
        {
            // The table name spells "VMOverrides" in capitals, unlike the class name.
            builder.ToTable("DatastoreClusterDrsVMOverrides", "CustomVmwareInventory");
            builder.HasKey(p => new
            {
                p.Id
            });
            builder.Property(p => p.Id).HasColumnName("Id").IsRequired().ValueGeneratedOnAdd();
            // Each override must belong to a datastore cluster, so inserting one without
            // DatastoreClusterId is rejected.
            builder.Property(p => p.DatastoreClusterId).IsRequired();
            // The remaining settings map to nullable columns, so null means the value was not
            // recorded. Behaviour and IntraVmAntiAffinity are also capped at 100 characters.
            builder.Property(p => p.Enabled).IsRequired(false);
            builder.Property(p => p.Behaviour).HasColumnName("Behaviour").IsRequired(false).HasMaxLength(100);
            builder.Property(p => p.IntraVmAffinity).IsRequired(false);
            builder.Property(p => p.IntraVmAntiAffinity).HasColumnName("IntraVmAntiAffinity").IsRequired(false).HasMaxLength(100);
            
            // Relationship with VirtualMachine
            builder.HasMany(p => p.VirtualMachines)
                .WithOne()
                .HasForeignKey(vm => vm.DatastoreClusterDrsVmOverrideId)
                .OnDelete(DeleteBehavior.Restrict);
        }
    }
}
