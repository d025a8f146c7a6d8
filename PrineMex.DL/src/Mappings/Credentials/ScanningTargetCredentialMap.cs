/*
 * Provides the shared Entity Framework Core mapping for tables that link a credential to a
 * scanning target. Each subclass passes a table name and the name of the credential collection on
 * its target type. Configure then sets up the same columns and key, plus two required foreign
 * keys, in the cmdb schema. An override calls base.Configure first and then adjusts, because later
 * settings replace earlier ones.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using PrineMex.Domain.ScanningTargets;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
 
namespace PrineMex.DL.Mappings.Credentials
{
    public abstract class ScanningTargetCredentialMap<TCredential, TTarget> : IEntityTypeConfiguration<TCredential>
        where TCredential : ScanningTargetCredential<TTarget>
        where TTarget : class
    {
        private readonly string m_TableName;
        /// <summary>
        /// A null or empty value leaves the target-to-credential relationship without an inverse
        /// navigation. Any other value must name a collection property on TTarget.
        /// </summary>
        private readonly string m_CredentialsNavOnTarget;
 
        protected ScanningTargetCredentialMap(string tableName, string credentialsNavOnTarget = "Credentials")
        {
            m_TableName = tableName;
            m_CredentialsNavOnTarget = credentialsNavOnTarget;
        }
 
        public virtual void Configure(EntityTypeBuilder<TCredential> builder)
        {
            builder.ToTable(m_TableName, "cmdb");
            builder.HasKey(x => x.Id);
 
            // Properties
            builder.Property(x => x.Id).HasColumnName("Id").IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.CredId).HasColumnName("CredentialId").IsRequired();
            builder.Property(x => x.ScanningTargetId).HasColumnName("TargetId").IsRequired();
            builder.Property(x => x.Priority).HasColumnName("AccountNo").IsRequired();
            builder.Property(x => x.CloudId).HasColumnName("CloudId").HasColumnType("nvarchar").IsRequired(false).HasMaxLength(128);
 
            // Relationships
            builder.HasOne(x => x.Credential).WithMany().HasForeignKey(x => x.CredId).IsRequired();
 
            // The ternary chooses the inverse side of the relationship. For example, the AWS map
            // passes null, which gives WithMany().
            var builderHasOne = builder.HasOne(x => x.ScanningTarget);
            
            (string.IsNullOrEmpty(m_CredentialsNavOnTarget) 
                ? builderHasOne.WithMany() 
                : builderHasOne.WithMany(m_CredentialsNavOnTarget))
            .HasForeignKey(x => x.ScanningTargetId).IsRequired();
        }
    }
}
