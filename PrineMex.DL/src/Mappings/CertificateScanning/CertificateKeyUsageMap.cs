/*
 * Maps CertificateKeyUsage entities to a dbo table with a database-generated bigint key. Each row
 * links a certificate id to a key usage type id, with a timestamp the database maintains.
 */
using PrineMex.Domain.CertificateScanning;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.CertificateScanning
{
    public class CertificateKeyUsageMap : IEntityTypeConfiguration<CertificateKeyUsage>
    {
        public CertificateKeyUsageMap()
		{

        }
        #region IEntityTypeConfiguration<CertificateKeyUsage> Member

        public void Configure(EntityTypeBuilder<CertificateKeyUsage> builder)
        {
            builder.ToTable("tbl_CertificateKeyUsages", "dbo");
            builder.HasKey(t => t.KeyUsageId);
            builder.Property(t => t.KeyUsageId).HasColumnType("bigint").IsRequired().ValueGeneratedOnAdd();
            builder.Property(t => t.CertificateId).HasColumnType("bigint").IsRequired();
            // With no column type given, the provider picks the store type from the property's CLR
            // type.
            builder.Property(t => t.KeyUsageTypeId).IsRequired();
            builder.Property(t => t.LastChanged).HasColumnType("datetime").IsRequired().ValueGeneratedOnAddOrUpdate();
            // KeyUsageType is left out of the model, so only KeyUsageTypeId is saved and EF Core
            // never loads KeyUsageType from the database.
            builder.Ignore(t => t.KeyUsageType);
        }
        #endregion
    }
}
