/*
 * Maps network adapter entities to the SccmNetworkAdapters table in the DataAccess schema for
 * Entity Framework Core, setting the key, column names, length limits and a cascading link to the
 * parent asset.
 */
using System;
using System.Linq;
using PrineMex.Domain.Sccm;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace PrineMex.DL.Mappings.Sccm
{
    public class SccmNetworkAdapterMap : IEntityTypeConfiguration<SccmNetworkAdapter>
    {
        public SccmNetworkAdapterMap()
        {
        }       

        public void Configure(EntityTypeBuilder<SccmNetworkAdapter> builder)
        {
            builder.ToTable("SccmNetworkAdapters", "DataAccess");

            // Primary Key
            builder.HasKey(t => t.Id);
            // The database generates Id on insert, so a new adapter is saved without one.
            builder.Property(t => t.Id).HasColumnName("Id")
                .IsRequired()
                .ValueGeneratedOnAdd();

            builder.Property(t => t.SccmAssetId).HasColumnName("SccmAssetId").IsRequired();

            // Address columns accept null and are capped at 25 characters in the generated schema.
            builder.Property(t => t.IpAddress).HasColumnName("IpAddress").IsRequired(false).HasMaxLength(25);
            builder.Property(t => t.IpSubnet).HasColumnName("IpSubnet").IsRequired(false).HasMaxLength(25);
            builder.Property(t => t.MacAddress).HasColumnName("MacAddress").IsRequired(false).HasMaxLength(25);
            builder.Property(t => t.ServiceName).HasColumnName("ServiceName").IsRequired(false).HasMaxLength(100);

            builder.Property(t => t.Index).HasColumnName("Index").IsRequired();

            // SccmAssetId is the foreign key, and the asset's SccmNetworkAdapters collection is
            // the other side; deleting an asset also deletes its adapters.
            builder.HasOne(t => t.SccmAsset).WithMany(d => d.SccmNetworkAdapters).OnDelete(DeleteBehavior.Cascade).HasForeignKey(t=>t.SccmAssetId);
        }
    }
}
