/*
 * Maps UniqueIPCredential to a database table for Entity Framework Core. Configure sets the table
 * and schema from shared Global values, the generated key, column types and lengths, and a link
 * from each row to a credential.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ScanningTargetCredentials
{
    public class UniqueIPCredentialMap : IEntityTypeConfiguration<UniqueIPCredential>
    {
        #region Constructors

        public UniqueIPCredentialMap()
        {
        }

        #endregion Constructors

        #region Methods

        public void Configure(EntityTypeBuilder<UniqueIPCredential> builder)
        {
            // The table name is the shared Global prefix joined to a fixed suffix, and the second
            // argument names the schema.
            builder.ToTable(Global.DataLayerTableAlter + "UI$U$IP_CREDENTIALS", Global.DataLayerDB);
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).HasColumnName("ID").IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.Priority).IsRequired();
            builder.Property(x => x.IpAddress).HasColumnType("VARCHAR").IsRequired().HasMaxLength(15);
            builder.Property(x => x.CredId).IsRequired();
            builder.Property(x => x.CloudId).IsRequired(false).HasColumnType("VARCHAR").HasMaxLength(128);
            // Each row points to one Credential through CredId, and WithMany() with no argument
            // adds no collection on the credential side.
            builder.HasOne(m => m.Credential).WithMany().HasForeignKey(k => k.CredId);
        }

        #endregion Methods
    }
}
