/*
 * Maps the WindowsCluster entity onto the dbo.WindowsCluster table for Entity Framework Core,
 * declaring its key and the type, length and required rules of each column.
 */
using PrineMex.Domain.WindowsCluster;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace PrineMex.DL.Mappings.WindowsCluster
{
    public class WindowsClusterMap : IEntityTypeConfiguration<PrineMex.Domain.WindowsCluster.WindowsCluster>
    {

        #region 'EntityTypeConfiguration' Members

        public void Configure(EntityTypeBuilder<Domain.WindowsCluster.WindowsCluster> builder)
        {
            builder.ToTable("WindowsCluster", "dbo");
            builder.HasKey(_ => _.Id);

            // The database generates Id on insert, so new clusters are saved without one being
            // assigned.
            builder.Property(_ => _.Id).HasColumnName("Id").IsRequired().ValueGeneratedOnAdd();

            builder.Property(_ => _.Name).HasColumnType("varchar").IsRequired().HasMaxLength(255);

            builder.Property(_ => _.Fqdn).HasColumnType("varchar").IsRequired().HasMaxLength(255);

            // Unlike Name and Fqdn, IpAddress is not marked required, so the column may hold null.
            builder.Property(_ => _.IpAddress).HasColumnType("varchar").HasMaxLength(255);
        }

        #endregion

    }

}
