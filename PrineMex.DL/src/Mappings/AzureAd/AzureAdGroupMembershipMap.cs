/*
 * Maps the group membership entity to the dbo.AZURE_AD_GROUP_MEMBERSHIP table for Entity Framework
 * Core, with a database-generated key and three required foreign keys linking each row to a child
 * object, a parent object and a container.
 */
using PrineMex.Domain.AzureAd;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AzureAd
{
    public class AzureAdGroupMembershipMap : IEntityTypeConfiguration<AzureAdGroupMembership>
    {
        public AzureAdGroupMembershipMap()
        {
        }

        public void Configure(EntityTypeBuilder<AzureAdGroupMembership> builder)
        {
            builder.ToTable("AZURE_AD_GROUP_MEMBERSHIP", "dbo");

            builder.HasKey(e => e.Id);
            // ID is generated by the database on insert, so new memberships are added without
            // setting Id.
            builder.Property(e => e.Id)
                .HasColumnName("ID")
                .IsRequired(true)
                .ValueGeneratedOnAdd();

            builder.Property(e => e.AzureAdChildObjectId)
                .IsRequired(true);

            builder.Property(e => e.AzureAdParentObjectId)
                .IsRequired(true);

            builder.Property(e => e.AzureAdContainerId)
                .IsRequired(true);

            // Child and parent are separate relationships, each bound to its own foreign key and
            // inverse collection, so the two links are kept apart.
            builder.HasOne(e => e.AzureAdObjectChild)
                .WithMany(e => e.AzureAdChilds)
                .HasForeignKey(e => e.AzureAdChildObjectId);

            builder.HasOne(e => e.AzureAdObjectParent)
                .WithMany(e => e.AzureAdParents)
                .HasForeignKey(e => e.AzureAdParentObjectId);

            // Because AzureAdContainerId is non-nullable, every membership must reference an
            // existing container.
            builder.HasOne(e => e.AzureAdContainer)
                .WithMany(e => e.AzureAdGroupMemberships)
                .HasForeignKey(e => e.AzureAdContainerId);
        }
    }
}
