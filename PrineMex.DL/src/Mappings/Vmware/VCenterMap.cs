/*
 * Maps VCenter to dbo.EF_VMWARE_VCENTER, with a database-generated key in EF_VMWARE_VCENTER_ID and
 * a required AssetId. It also sets up a reference to the vCenter's asset and a one-to-many link to
 * its datacenters.
 */
using PrineMex.Domain;
using PrineMex.Domain.vCenter;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Vmware
{
    /// <summary>
    /// Mapping of VMWARE_VCENTER
    /// </summary>
    public class VcenterMap : IEntityTypeConfiguration<VCenter>
    {
        /// <summary>
        /// init
        /// </summary>
        public VcenterMap()
        {
        }

        /// <summary>
        /// Configures the VCenter entity model
        /// </summary>
        /// <param name="builder"></param>
        public void Configure(EntityTypeBuilder<VCenter> builder)
        {
            builder.ToTable("EF_VMWARE_VCENTER", "dbo");

            //Table properties
            builder.HasKey(entry => entry.Id);

            builder.Property(m => m.Id)
                .HasColumnName("EF_VMWARE_VCENTER_ID")
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(m => m.AssetId)
                .IsRequired();

            // FullHostName gets no column, so EF Core neither saves nor loads it.
            builder.Ignore(m => m.FullHostName);

            // Each datacenter row holds VcenterId. Restrict makes deleting a vCenter that still
            // has datacenters fail instead of cascading, so those rows must be removed or moved
            // first.
            builder.HasMany(p => p.Datacenters)
                    .WithOne()
                .HasForeignKey(p => p.VcenterId)
                .OnDelete(DeleteBehavior.Restrict);

            // Asset is declared with no inverse navigation and no explicit foreign key, so EF Core
            // works out the key by convention.
            builder.HasOne(p => p.Asset);
        }
    }
}
