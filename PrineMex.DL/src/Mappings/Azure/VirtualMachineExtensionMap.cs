/*
 * Tells Entity Framework Core how virtual machine extensions are stored in the AzVmExtensions
 * table of the AzureScanning schema, which the subnet mapping also uses. EF Core calls Configure
 * while building its model.
 */
using PrineMex.Domain.AzureScanning;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Azure;

public class VirtualMachineExtensionMap : IEntityTypeConfiguration<VirtualMachineExtension>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="VirtualMachineExtensionMap"/> class.
    /// </summary>
    public VirtualMachineExtensionMap()
    {
    }

    public void Configure(EntityTypeBuilder<VirtualMachineExtension> builder)
    {
        builder.ToTable("AzVmExtensions", "AzureScanning");

        builder.HasKey(p => p.Id);
        builder.Property(p => p.Id).IsRequired().ValueGeneratedOnAdd();
        // The owning virtual machine id is required, and its column name comes from convention.
        builder.Property(p => p.AzureVirtualMachineId).IsRequired();
        // Name, Type and TypeHandlerVersion may be null, and each is capped at 255 varchar
        // characters.
        builder.Property(p => p.Name).HasColumnType("varchar(255)").IsRequired(false).HasMaxLength(255);
        builder.Property(p => p.Type).HasColumnType("varchar(255)").IsRequired(false).HasMaxLength(255);
        builder.Property(p => p.TypeHandlerVersion).HasColumnType("varchar(255)").IsRequired(false).HasMaxLength(255);
    }
}
