/*
 * Maps the Certificate entity and its child collections onto SQL Server tables through EF Core's
 * fluent configuration. EF Core calls Configure once while it builds the model for any context
 * that registers this map.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.CertificateScanning;

namespace PrineMex.DL.Mappings.CertificateScanning;

public class CertificateMap : IEntityTypeConfiguration<Certificate>
{
    public CertificateMap()
    {
    }

    public void Configure(EntityTypeBuilder<Certificate> builder)
    {
        builder.ToTable(@"CertificateScanCertificate", @"dbo");
        builder.HasKey(c => c.CertificateId);
        // The key is database-generated on insert, so EF sends no value for a new row and reads
        // the generated one back after saving.
        builder.Property(c => c.CertificateId).HasColumnType(@"bigint").IsRequired().ValueGeneratedOnAdd();
        builder.Property(c => c.Thumbprint).HasColumnType(@"char").IsRequired().HasMaxLength(40);
        // Fixed-length char columns pad shorter values with trailing spaces, so a stored serial
        // may come back longer than the value that was written.
        builder.Property(c => c.Serial).HasColumnType(@"char").IsRequired().HasMaxLength(100);
        builder.Property(c => c.Subject).HasColumnType(@"varchar").IsRequired(false).HasMaxLength(500);
        builder.Property(c => c.SubjectName).HasColumnType(@"varchar").IsRequired(false).HasMaxLength(100);
        // Text has no length limit, unlike the bounded varchar columns around it.
        builder.Property(c => c.SubjectAlternativeName).HasColumnType(@"text").IsRequired(false);
        builder.Property(c => c.Issuer).HasColumnType(@"varchar").IsRequired(false).HasMaxLength(250);
        builder.Property(c => c.IssuerName).HasColumnType(@"varchar").IsRequired(false).HasMaxLength(100);
        builder.Property(c => c.FriendlyName).HasColumnType(@"varchar").IsRequired(false).HasMaxLength(100);
        builder.Property(c => c.StartDate).HasColumnType(@"datetime").IsRequired();
        builder.Property(c => c.ExpirationDate).HasColumnType(@"datetime").IsRequired();
        // These properties have no explicit column type, so the provider picks one from the CLR
        // type.
        builder.Property(c => c.IsArchived).IsRequired();
        builder.Property(c => c.HasPrivateKey).IsRequired();
        builder.Property(c => c.Version).IsRequired();
        builder.Property(c => c.SignatureAlgorithm).HasColumnType(@"varchar").IsRequired(false).HasMaxLength(20);
        builder.Property(c => c.DnsNameList).HasColumnType(@"varchar").IsRequired(false).HasMaxLength(200);
        builder.Property(c => c.Template).HasColumnType(@"varchar").IsRequired(false).HasMaxLength(200);
        // Add-or-update generation means EF never writes this column and refreshes it from the
        // database after each insert and update.
        builder.Property(c => c.LastChanged).HasColumnType(@"datetime").IsRequired().ValueGeneratedOnAddOrUpdate();

        builder.HasMany(c => c.Locations)
               .WithOne(l => l.Certificate)
               .HasForeignKey(l => l.CertificateId);
        // WithOne() without a lambda leaves the child types with no navigation back to
        // Certificate, only the CertificateId foreign key.
        builder.HasMany(c => c.KeyUsages)
               .WithOne()
               .HasForeignKey(k => k.CertificateId);
        builder.HasMany(c => c.EnhancedKeyUsages)
               .WithOne()
               .HasForeignKey(e => e.CertificateId);
    }
}
