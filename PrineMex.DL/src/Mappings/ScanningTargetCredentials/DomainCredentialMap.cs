/*
 * Tells Entity Framework Core how domain credential entities are stored: their table and schema,
 * column names and SQL types, which columns may be null, and a link from each row to its
 * credential through CredId. Once registered with the model builder, these settings must match the
 * existing table.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;
using PrineMex.Domain.ScanningTargetCredentials;

namespace PrineMex.DL.Mappings.ScanningTargetCredentials;

public class DomainCredentialMap : IEntityTypeConfiguration<DomainCredential>
{
    public void Configure(EntityTypeBuilder<DomainCredential> builder)
    {
        builder.ToTable("ScanningTarget_DomainCredential", "LsContent");
        builder.HasKey(t => t.Id);
        // The database assigns the bigint key on insert, so new entities should leave Id at its
        // default.
        builder.Property(t => t.Id).HasColumnName("Id").IsRequired().HasColumnType("bigint").ValueGeneratedOnAdd();
        builder.Property(t => t.DomainName).HasColumnName("DomainName").IsRequired().HasColumnType("nvarchar(150)").HasMaxLength(150);
        builder.Property(t => t.CredId).HasColumnName("CredId").IsRequired().HasColumnType("int");
        builder.Property(t => t.IsWorkgroup).HasColumnName("IsWorkgroup").IsRequired().HasColumnType("bit");
        builder.Property(t => t.Priority).HasColumnName("Priority").IsRequired(false).HasColumnType("int");
        builder.Property(t => t.CloudId).HasColumnName("CloudId").IsRequired(false).HasColumnType("nvarchar(128)").HasMaxLength(128);
        // WithMany() with no argument means the credential declares no collection back, while many
        // domain rows may share one credential.
        builder.HasOne(t => t.Credential).WithMany().HasForeignKey(t => t.CredId);
    }
}
