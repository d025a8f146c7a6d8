/*
 * Maps the AzureAdObject entity for Entity Framework Core to table dbo.AzureAdObject. Each object
 * belongs to one container and can have one device, group or user row that shares its key.
 */
using PrineMex.Domain.AzureAd;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AzureAd
{
    /// 
    /// AzureAdObject Entity Mapping
    /// 
    public class AzureAdObjectMap : IEntityTypeConfiguration<AzureAdObject>
    {
        public AzureAdObjectMap()
        {
        }

        public void Configure(EntityTypeBuilder<AzureAdObject> builder)
        {
            builder.ToTable("AzureAdObject", "dbo");
            builder.HasKey(x => x.Id);

            // The Id property is stored in column AzureAdObjectId, and its value is generated by
            // the database on insert.
            builder.Property(x => x.Id)
                .HasColumnName("AzureAdObjectId")
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(x => x.AzureAdContainerId)
                .IsRequired();

            builder.Property(x => x.AzureAdObjectType)
                .IsRequired();

            // The required AzureAdContainerId foreign key means every object must reference an
            // existing container.
            builder.HasOne(x => x.AzureAdContainer)
                .WithMany(x => x.AzureAdObjects)
                .HasForeignKey(x => x.AzureAdContainerId);

            // The device row's Id is both its primary key and its foreign key to this object, so
            // deleting the object also deletes that row.
            builder.HasOne(x => x.AzureAdDevice)
                .WithOne(x => x.AzureAdObject)
                .HasForeignKey<AzureAdDevice>(x => x.Id)
                .OnDelete(DeleteBehavior.Cascade);

            // A group row shares the object's key in the same way and is deleted along with it.
            builder.HasOne(x => x.AzureAdGroup)
                .WithOne(x => x.AzureAdObject)
                .HasForeignKey<AzureAdGroup>(x => x.Id)
                .OnDelete(DeleteBehavior.Cascade);

            // A user row follows the same shared-key, cascade-delete pattern as the device and
            // group rows.
            builder.HasOne(x => x.AzureAdUser)
                .WithOne(x => x.AzureAdObject)
                .HasForeignKey<AzureAdUser>(x => x.Id)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
