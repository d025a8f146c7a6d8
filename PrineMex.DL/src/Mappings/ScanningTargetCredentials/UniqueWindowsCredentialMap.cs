/*
 * Maps UniqueWindowsCredential to its own table. It follows the same layout as the IP credential
 * map, but keys each row by a 300-character AssetUnique string instead of an IP address and
 * priority.
 */
using PrineMex.Domain.ScanningTargetCredentials;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ScanningTargetCredentials
{
    public class UniqueWindowsCredentialMap : IEntityTypeConfiguration<UniqueWindowsCredential>
    {
        #region Constructors

        public UniqueWindowsCredentialMap()
        {
        }

        #endregion Constructors

        #region Methods

        public void Configure(EntityTypeBuilder<UniqueWindowsCredential> builder)
        {
            // The table name uses the same Global prefix and schema as the other credential
            // tables, so changing Global moves all of them together.
            builder.ToTable(Global.DataLayerTableAlter + "UW$U$WIN_CREDENTIALS", Global.DataLayerDB);
            builder.HasKey(x => x.Id);
            // The database fills in ID on insert, so new rows are added with Id left unset.
            builder.Property(x => x.Id).HasColumnName("ID").IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.AssetUnique).HasColumnType("VARCHAR").IsRequired().HasMaxLength(300);
            builder.Property(x => x.CredId).IsRequired();
            // CloudId is the only optional column here, so rows may store null.
            builder.Property(x => x.CloudId).IsRequired(false).HasColumnType("VARCHAR").HasMaxLength(128);
            // CredId is required, so every row must reference an existing Credential.
            builder.HasOne(m => m.Credential).WithMany().HasForeignKey(k => k.CredId);
        }

        #endregion Methods
    }
}
