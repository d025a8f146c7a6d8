/*
 * Maps IntuneContainer to the Common.IntuneContainer table, storing the account name, app id and
 * tenant id, and links each container to many IntuneDevice rows.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.Intune;

namespace PrineMex.DL.Mappings.Intune
{
    public class IntuneContainerMap : IEntityTypeConfiguration<IntuneContainer>
    {
        public IntuneContainerMap()
        {
        }

        public void Configure(EntityTypeBuilder<IntuneContainer> builder)
        {
            builder.ToTable("IntuneContainer", "Common");
            builder.HasKey(p => p.Id);
            builder.Property(p => p.Id).IsRequired().ValueGeneratedOnAdd();
            // Neither text column is marked required, so their nullability follows the property
            // types.
            builder.Property(p => p.IntuneAccount).HasColumnType("nvarchar").HasMaxLength(255);
            builder.Property(p => p.AppId).HasColumnType("nvarchar").HasMaxLength(50);
            builder.Property(p => p.TenantId).HasColumnType("uniqueidentifier");

            // No inverse navigation or foreign key is named, so EF Core finds or creates the key
            // on IntuneDevice by convention.
            builder.HasMany(p => p.IntuneDevices);
        }
    }
}
