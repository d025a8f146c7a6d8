/*
 * Maps the VirtualMachine entity to its table for Entity Framework Core, drawing table, schema,
 * column names and column types from the string resources aliased as s. Configure sets the key,
 * per-column lengths and nullability, and the relationships to snapshots, host, network devices
 * and asset, then removes several properties from the model.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;
using PrineMex.Domain.vCenter;
using PrineMex.Utilities;
using s = global::PrineMex.DL.StringResources.Domains;

namespace PrineMex.DL.Mappings.Vmware;

/// <summary>
/// Implementing IEntityTypeConfiguration lets the model builder apply this class to VirtualMachine;
/// EF Core runs Configure while it builds the model.
/// </summary>
public class VmwareGuestMap : IEntityTypeConfiguration<VirtualMachine> {
	public VmwareGuestMap() {}

	public void Configure(EntityTypeBuilder<VirtualMachine> builder) {
		// With the two-argument overload, the first value is the table name and the second is its
		// schema.
		builder.ToTable(s._02AAf, s._02IPg);
		builder.HasKey(e => e.Id);
		builder.Property(e => e.Id).HasColumnName(s._02nMg).IsRequired().ValueGeneratedOnAdd();//ValueGeneratedOnAdd is very important to avoid merging entityframework to think it should perform a update for newly inserted items.
		builder.Property(e => e.AssetId).IsRequired();

		
		builder.Property(e => e.ConfigName).HasColumnName(s._02LMg).HasColumnType(s._02ELI).IsRequired().HasMaxLength(255);
		builder.Property(e => e.NumCpu).HasColumnName(s._02GLi).IsRequired(false);
		builder.Property(e => e.IsRunning).HasColumnType(s._02ELI).IsRequired(false).HasMaxLength(50);
		// The byte-typed status properties here and below share one column type resource, so they
		// are stored as raw byte values.
		builder.Property(e => e.ToolsRunningStatusAsByte).HasColumnName(s._02MLB).HasColumnType(s._02QBe).IsRequired(false);
		builder.Property(e => e.ToolsVersion).HasColumnType(s._02ELI).IsRequired(false).HasMaxLength(50);
		builder.Property(e => e.ToolsVersionStatusAsByte).HasColumnType(s._02QBe).IsRequired(false);
		builder.Property(e => e.ToolsStatusAsByte).HasColumnType(s._02QBe).IsRequired(false);

		// HostId is optional, which makes the Host relationship below optional as well.
		builder.Property(e => e.HostId).IsRequired(false);
		builder.Property(e => e.MacAddress).HasColumnType(s._02ELI).IsRequired(false).HasMaxLength(50);
		builder.Property(e => e.InternalKey).HasColumnType(s._02ELI).IsRequired(false).HasMaxLength(256);
		builder.Property(e => e.EsxiKey).HasColumnType(s._02ELI).IsRequired(false).HasMaxLength(50);
		builder.Property(e => e.BootTime).HasColumnType(s._02hK4).IsRequired(false);
		builder.Property(e => e.GuestId).HasColumnName(s._02WLM).HasColumnType(s._02ELI).IsRequired(false).HasMaxLength(255);
		builder.Property(e => e.GuestFullName).HasColumnType(s._02ELI).IsRequired(false).HasMaxLength(255);
		builder.Property(e => e.HostName).HasColumnType(s._02ELI).IsRequired(false).HasMaxLength(255);
		builder.Property(e => e.Version).HasColumnType(s._02ELI).IsRequired(false).HasMaxLength(50);
		builder.Property(e => e.Ipv4Address).HasColumnType(s._02ELI).IsRequired(false).HasMaxLength(50);
		// With a scale of 0, the column holds whole megabytes only.
		builder.Property(e => e.MemorySizeMb).HasColumnName(s._02NKW).HasColumnType(s._02nNH).IsRequired(false).HasPrecision(18, 0);
		builder.Property(e => e.NumEthernetCards).IsRequired(false);
		builder.Property(e => e.NumVirtualDisks).IsRequired(false);
		// A length of 36 fits a UUID in its hyphenated text form, 8-4-4-4-12 characters.
		builder.Property(e => e.Uuid).HasColumnType(s._02ELI).IsRequired(false).HasMaxLength(36);
		builder.Property(e => e.InstanceUuid).HasColumnType(s._02ELI).IsRequired(false).HasMaxLength(36);
		builder.Property(e => e.UnsharedStorage).HasColumnType(s._02gLO).IsRequired(false);
		builder.Property(e => e.DatastoreClusterDrsVmOverrideId).IsRequired(false);
		builder.Property(e => e.AssetType).IsRequired(false);

		// WithOne has no argument because a snapshot has no navigation back to its machine; only
		// its GuestId column links them.
		builder.HasMany(e => e.Snapshots).WithOne().HasForeignKey(e => e.GuestId);

		builder.HasOne(e => e.Host)
			.WithMany(e => e.VirtualMachines)
			.HasForeignKey(e => e.HostId);

		// With Restrict, deleting a machine that still has network devices fails rather than
		// cascading, so the devices must be removed first.
		builder.HasMany(e => e.NetworkDevices).WithOne().HasForeignKey(e => e.VirtualMachineId).OnDelete(DeleteBehavior.Restrict);
		// The foreign key and inverse navigation are left to EF Core conventions.
		builder.HasOne(e => e.Asset);

        //No longer stored in the db
        builder.Ignore(e => e.AssetMacAddresses);
        // Ignored properties get no column, so values set on them are neither saved nor loaded.
        builder.Ignore(e => e.DomainName);
        builder.Ignore(e => e.Fqdn);
        builder.Ignore(e => e.IsExcluded);
        builder.Ignore(e => e.IsDalteLorExclusive);



	}
}
