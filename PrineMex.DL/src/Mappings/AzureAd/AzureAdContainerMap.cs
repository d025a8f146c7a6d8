/*
 * Maps Azure AD containers to the AzCtrnrs table and ties each one to an Azure AD organization
 * one-to-one.
 */
using PrineMex.Domain.AzureAd;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AzureAd;

public class AzureAdContainerMap : IEntityTypeConfiguration<AzureAdContainer>
{
    /// <summary>
    /// Initializes a new instance of the <see cref="AzureAdContainerMap"/> class.
    /// </summary>
    public AzureAdContainerMap()
    {
    }

    public void Configure(EntityTypeBuilder<AzureAdContainer> builder)
    {
        builder.ToTable("AzCtrnrs", "AzureScanning");

        builder.HasKey(p => p.Id);
        // The key property Id is stored in a column named ContainerId.
        builder.Property(p => p.Id).HasColumnName("ContainerId").IsRequired().ValueGeneratedOnAdd();
        builder.Property(p => p.TenantId).HasColumnType("uniqueidentifier").IsRequired();

        // The foreign key is AzureAdOrganization.Id, so an organization's primary key also refers
        // to its container, and the two rows share one key value.
        builder.HasOne(p => p.AzureAdOrganization).WithOne(p => p.AzureAdContainer)
            .HasForeignKey<AzureAdOrganization>(p => p.Id);
    }
}
