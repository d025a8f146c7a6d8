/*
 * Configures how Entity Framework maps the VmwareProductInfo entity onto the VmwareInfo table, in
 * the "dbo" schema unless the caller passes another schema name. The constructor sets the table,
 * then an int identity key stored as VmwareInfoID, then nvarchar columns, each marked required or
 * nullable and given a maximum length so the model and the database schema agree. It finally makes
 * the entity the optional dependent side of two one-to-one links, to a VCenter and to an Esxi
 * host. Each link has its own foreign key column and no cascade delete.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain.vCenter;

namespace PrineMex.DL.Mappings.vCenter
{
    /// <summary>  
    /// This class is used specify properties and validations  
    /// of VmwareProductInfo entity (table)  
    ///   
    /// Note: You need to install Entity Framework first  
    /// and also need to import System.Data.Entity.ModelConfiguration  
    /// </summary>
    public class VmwareProductInfoMap : EntityTypeConfiguration<VmwareProductInfo>
    {
        #region Constructor

        /// <summary>   
        /// Map Constructor where you can define all your   
        /// property mapping  
        /// </summary>
        public VmwareProductInfoMap() : this("dbo") { }

        /// <summary>   
        /// This constructor is used if you wish to  
        /// override the default schema and select  
        /// another one for this particular model  
        /// </summary>  
        public VmwareProductInfoMap(string schema)
        {
            // Mapping to table  
            ToTable("VmwareInfo", schema);

            // Primary Key  
            HasKey(t => t.Id);

            // Properties  
            Property(t => t.Id)
                .HasColumnName("VmwareInfoID")
                .HasColumnType("int")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            // Name is required and capped at 255 characters, so the column is nvarchar(255) NOT
            // NULL.
            Property(t => t.Name)
                .HasColumnName("Name")
                .HasColumnType("nvarchar")
                .IsRequired()
                .HasMaxLength(255);

            Property(t => t.ApiType)
                .HasColumnName("ApiType")
                .HasColumnType("nvarchar")
                .IsOptional()
                .HasMaxLength(255);

            // The column name is "APIVersion", which differs in case from the property name
            // ApiVersion.
            Property(t => t.ApiVersion)
                .HasColumnName("APIVersion")
                .HasColumnType("nvarchar")
                .IsOptional()
                .HasMaxLength(50);

            // Build is required even though Version below is optional, so a row can carry a build
            // string without a version.
            Property(t => t.Build)
                .HasColumnName("Build")
                .HasColumnType("nvarchar")
                .IsRequired()
                .HasMaxLength(50);

            Property(t => t.FullName)
                .HasColumnName("FullName")
                .HasColumnType("nvarchar")
                .IsRequired()
                .HasMaxLength(255);

            // A cap of 36 fits a UUID in its standard hyphenated text form: 32 hex digits plus 4
            // hyphens.
            Property(t => t.InstanceUuid)
                .HasColumnName("InstanceUuid")
                .HasColumnType("nvarchar")
                .IsOptional()
                .HasMaxLength(36);

            Property(t => t.LicenseProductName)
                .HasColumnName("LicenseProductName")
                .HasColumnType("nvarchar")
                .IsOptional()
                .HasMaxLength(255);

            Property(t => t.LicenseProductVersion)
                .HasColumnName("LicenseProductVersion")
                .HasColumnType("nvarchar")
                .IsOptional()
                .HasMaxLength(50);

            Property(t => t.LocaleBuild)
                .HasColumnName("LocaleBuild")
                .HasColumnType("nvarchar")
                .IsOptional()
                .HasMaxLength(50);

            Property(t => t.LocaleVersion)
                .HasColumnName("LocaleVersion")
                .HasColumnType("nvarchar")
                .IsOptional()
                .HasMaxLength(50);

            // OsType is required, and so is Vendor below, unlike most of the descriptive fields.
            Property(t => t.OsType)
                .HasColumnName("OsType")
                .HasColumnType("nvarchar")
                .IsRequired()
                .HasMaxLength(50);

            Property(t => t.ProductLineId)
                .HasColumnName("ProductLineId")
                .HasColumnType("nvarchar")
                .IsOptional()
                .HasMaxLength(50);

            Property(t => t.Vendor)
                .HasColumnName("Vendor")
                .HasColumnType("nvarchar")
                .IsRequired()
                .HasMaxLength(255);

            Property(t => t.Version)
                .HasColumnName("Version")
                .HasColumnType("nvarchar")
                .IsOptional()
                .HasMaxLength(50);


            // Relationships  
            HasOptional(t => t.VCenter)
                .WithOptionalDependent(s => s.ProductInfo)
                .Map(c => c.MapKey("VCenterID"))
                .WillCascadeOnDelete(false);

            // As with the VCenter link, the foreign key lives on this table, here as a nullable
            // EsxiID column, because this entity is the dependent. Deleting the host does not
            // cascade to this row. The two keys are independent, so a row may reference a vCenter,
            // a host, both or neither.
            HasOptional(t => t.Esxi)
                .WithOptionalDependent(s => s.ProductInfo)
                .Map(c => c.MapKey("EsxiID"))
                .WillCascadeOnDelete(false);
        }

        #endregion
    }
}
