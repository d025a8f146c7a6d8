/*
 * Entity Framework Core configuration that maps SccmSite to dbo.Sccm_Sites and ties each site to
 * one SccmServer, whose SccmSites collection lists that server's sites.
 */
using System;
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Sccm
{
    public class SccmSiteMap : IEntityTypeConfiguration<Domain.Sccm.SccmSite>
    {
        public SccmSiteMap() { }

        public void Configure(EntityTypeBuilder<Domain.Sccm.SccmSite> builder)
        {
            builder.ToTable("Sccm_Sites", "dbo");
            builder.HasKey(item => item.Id);
            // Sccm_SiteID is generated by the database when a site is inserted.
            builder.Property(item => item.Id)
                .HasColumnName("Sccm_SiteID")
                .IsRequired()
                .ValueGeneratedOnAdd();
            // This required foreign key reuses the column name Sccm_ServerID, which is the server
            // table's key column.
            builder.Property(item => item.SccmServerId)
                .HasColumnName("Sccm_ServerID")
                .IsRequired();
            builder.Property(item => item.Code)
                .HasColumnName("Code")
                .HasColumnType("varchar")
                .IsRequired()
                .HasMaxLength(25);
            builder.Property(item => item.Name)
                .HasColumnName("Name")
                .HasColumnType("varchar")
                .IsRequired()
                .HasMaxLength(100);
            // Version and BuildNumber are optional, while Code, Name and Status are required.
            builder.Property(item => item.Version)
                .HasColumnName("Version")
                .HasColumnType("varchar")
                .IsRequired(false)
                .HasMaxLength(25);
            builder.Property(item => item.BuildNumber)
                .HasColumnName("BuildNumber")
                .IsRequired(false);
            builder.Property(item => item.Status)
                .HasColumnName("Status")
                .HasColumnType("varchar")
                .IsRequired()
                .HasMaxLength(20);
            // Deleting an SccmServer cascades to its sites, and the required SccmServerId means a
            // site cannot exist without its server.
            builder.HasOne(item => item.SccmServer)
                .WithMany(item => item.SccmSites)
                .HasForeignKey(item => item.SccmServerId)
                .OnDelete(DeleteBehavior.Cascade);
        }
    }
}
