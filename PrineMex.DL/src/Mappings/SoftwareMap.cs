/*
 * Maps the Software entity onto the Software table for Entity Framework 6 Code First, fixing each
 * column's name, SQL type, nullability and length. The schema can be passed in, or the
 * parameterless constructor uses the project's default. The constructor first sets the table and
 * key, then the scalar columns, then the links to SoftwareUni, Asset and CatalogSoftware.
 */
using PrineMex.Domain;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;

namespace PrineMex.DL.Mappings
{
    public class SoftwareMap : EntityTypeConfiguration<Software>
    {
        #region Constructors

        /// <summary>
        /// Delegates to the schema overload, so both constructors configure the same table and
        /// differ only in the schema.
        /// </summary>
        public SoftwareMap() : this(Constants.DBDefaultSchema) { }
        public SoftwareMap(string schema)
        {
            this.ToTable("Software", schema);
            this.HasKey(m => m.Id);
            // With Identity, the database assigns Id on insert, and EF reads the value back after
            // saving.
            this.Property(m => m.Id)
                .HasColumnName("ID")
                .HasColumnType("INT")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);
            this.Property(m => m.AssetId)
                .HasColumnName("AssetID")
                .HasColumnType("INT")
                .IsRequired();
            this.Property(m => m.SoftwareUniId)
                .HasColumnName("SoftwareUniID")
                .HasColumnType("INT")
                .IsRequired();
            // VARCHAR with HasMaxLength(100) makes the column VARCHAR(100), a non-Unicode string.
            this.Property(m => m.SoftwareVersion)
                .HasColumnName("SoftwareVersion")
                .HasColumnType("VARCHAR")
                .IsOptional()
                .HasMaxLength(100);
            this.Property(m => m.InstallDate)
                .HasColumnName("InstallDate")
                .HasColumnType("DATETIME")
                .IsOptional();
            this.Property(m => m.LastChanged)
                .HasColumnName("LastChanged")
                .HasColumnType("DATETIME")
                .IsRequired();
            this.Property(m => m.CurrentUser)
                .HasColumnName("CurrentUser")
                .HasColumnType("BIT")
                .IsOptional();
            this.Property(m => m.MSI)
                .HasColumnName("MSI")
                .HasColumnType("BIT")
                .IsOptional();
            this.Property(m => m.MsStore)
                .HasColumnName("MSStore")
                .HasColumnType("BIT")
                .IsRequired();
            // Like SoftwareVersion, but capped at 300 characters.
            this.Property(m => m.InstallLocation)
                .HasColumnName("InstallLocation")
                .HasColumnType("VARCHAR")
                .IsOptional()
                .HasMaxLength(300);
            this.Property(m => m.Is32Bit)
                .HasColumnName("Is32Bit")
                .HasColumnType("BIT")
                .IsOptional();
            this.Property(m => m.CatalogSoftwareId)
                .HasColumnName("CatalogSoftwareID")
                .HasColumnType("BIGINT")
                .IsOptional();
            this.HasRequired(m => m.SoftwareUni)
                .WithMany(m => m.Softwares)
                .HasForeignKey(m => m.SoftwareUniId);
            // The bare WithMany() gives Asset no collection of its software, so this link can only
            // be followed from Software.
            this.HasRequired(m => m.Asset)
                .WithMany()
                .HasForeignKey(m => m.AssetId);
            // No foreign key is named here, so the CatalogSoftwareId column above is not tied to
            // this link by this map, and EF conventions decide its key.
            this.HasOptional(m => m.CatalogSoftware);
        }
        #endregion
    }
}
