/*
 * Maps the membership entity to the dbo.LinuxUserGroupMemberships table, with a required key and
 * three required foreign keys. Each row links an asset, a Linux user and a Linux group, and none
 * of those entities gets a collection navigation back to its memberships.
 */
using PrineMex.Domain.Linux;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Linux;

public class LinuxUserGroupMembershipMap : IEntityTypeConfiguration<LinuxUserGroupMembership>
{
    public void Configure(EntityTypeBuilder<LinuxUserGroupMembership> builder)
    {
        builder.ToTable("LinuxUserGroupMemberships", "dbo");
        builder.HasKey(t => t.Id);
        // The database generates the Id on insert, so new rows should leave it unset.
        builder.Property(t => t.Id).IsRequired().ValueGeneratedOnAdd();
        builder.Property(t => t.AssetId).IsRequired();
        builder.Property(t => t.MemberUserId).IsRequired();
        // Both member columns are required, so every row must carry a user key and a group key.
        builder.Property(t => t.MemberGroupId).IsRequired();

        // Join to Asset
        builder.HasOne(t => t.Asset).WithMany().HasForeignKey(t => t.AssetId);

        // Join to LinuxUser (for user memberships)
        builder.HasOne(t => t.User).WithMany().HasForeignKey(t => t.MemberUserId);

        // Join to LinuxGroup (for nested group memberships)
        builder.HasOne(t => t.Group).WithMany().HasForeignKey(t => t.MemberGroupId);
    }
}
