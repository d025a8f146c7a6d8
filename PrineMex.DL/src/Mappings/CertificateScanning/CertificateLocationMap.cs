/*
 * Maps CertificateLocation entities to a dbo table recording where a certificate was found. Each
 * row holds an asset id plus a store and folder name, and a database-maintained timestamp. It also
 * sets up the relationship through which each Certificate exposes its locations.
 */
using PrineMex.Domain.CertificateScanning;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.CertificateScanning
{
    public class CertificateLocationMap : IEntityTypeConfiguration<CertificateLocation>
    {
        public CertificateLocationMap()
		{

        }
        #region IEntityTypeConfiguration<CertificateLocation> Member

        public void Configure(EntityTypeBuilder<CertificateLocation> builder)
        {
            builder.ToTable("tbl_CertificateLocation", "dbo");
            builder.HasKey(t => t.CertificateLocationId);
            builder.Property(t => t.CertificateLocationId).HasColumnType("bigint").IsRequired().ValueGeneratedOnAdd();
            builder.Property(t => t.AssetId).IsRequired();
            // Store names may run to 330 characters, while folder names are capped at 50.
            builder.Property(t => t.Store).HasColumnType("nvarchar").IsRequired().HasMaxLength(330);
            builder.Property(t => t.Folder).HasColumnType("nvarchar").IsRequired().HasMaxLength(50);
            builder.Property(t => t.CertificateId).HasColumnType("bigint").IsRequired();
            builder.Property(t => t.LastChanged).HasColumnType("datetime").IsRequired().ValueGeneratedOnAddOrUpdate();

            // Each location belongs to one certificate, and the certificate's Locations collection
            // holds the other side. Because CertificateId is required, EF Core treats this as a
            // required relationship, and by convention deleting a certificate also deletes its
            // locations.
            builder.HasOne(t => t.Certificate).WithMany(t => t.Locations).HasForeignKey(t => t.CertificateId);
		}
        #endregion
    }
}
