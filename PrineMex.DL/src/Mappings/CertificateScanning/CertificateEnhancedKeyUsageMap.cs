/*
 * Configures how Entity Framework Core stores CertificateEnhancedKeyUsage entities when this map
 * is applied to the model builder. Each row gets a database-generated bigint key and a required
 * certificate id. It also holds an OID name and value and a change timestamp.
 */
using PrineMex.Domain.CertificateScanning;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.CertificateScanning
{
    public class CertificateEnhancedKeyUsageMap : IEntityTypeConfiguration<CertificateEnhancedKeyUsage>
    {
        public CertificateEnhancedKeyUsageMap()
		{

        }
        #region IEntityTypeConfiguration<CertificateEnhancedKeyUsage> Member

        public void Configure(EntityTypeBuilder<CertificateEnhancedKeyUsage> builder)
        {
            builder.ToTable("tbl_CertificateEnhancedKeyUsages", "dbo");
            builder.HasKey(t => t.EnhancedKeyUsageId);
            builder.Property(t => t.EnhancedKeyUsageId).HasColumnType("bigint").IsRequired().ValueGeneratedOnAdd();
            builder.Property(t => t.CertificateId).HasColumnType("bigint").IsRequired();
            // OidName is the only optional column in this table, so a row can carry an OID value
            // with no readable name; both are capped at 200 characters.
            builder.Property(t => t.OidName).HasColumnType("nvarchar").IsRequired(false).HasMaxLength(200);
            builder.Property(t => t.OidValue).HasColumnType("nvarchar").IsRequired().HasMaxLength(200);
            // EF Core treats LastChanged as set by the database on both insert and update, and
            // reads it back after saving.
            builder.Property(t => t.LastChanged).HasColumnType("datetime").IsRequired().ValueGeneratedOnAddOrUpdate();
		}
        #endregion
    }
}
