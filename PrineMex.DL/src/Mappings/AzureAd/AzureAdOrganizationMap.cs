using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AzureAd
{
    /// <summary>
    /// Holds the schema for AzureAdOrganization outside the entity class, so the domain type
    /// carries no database attributes.
    /// </summary>
    public class AzureAdOrganizationMap : IEntityTypeConfiguration<Domain.AzureAd.AzureAdOrganization>
    {
        #region Constructors

        /// <summary>
        /// A public parameterless constructor lets the model builder create this configuration by
        /// reflection, for example through ApplyConfigurationsFromAssembly.
        /// </summary>
        public AzureAdOrganizationMap()
        {
            // Intentionally left empty.
        } //AzureAdOrganizationMap

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Maps the entity to dbo.AzureAdOrganization with Id as the key; every other column allows
        /// NULL. Each string column sets both an explicit nvarchar size and a matching max length,
        /// so keep the two numbers equal when one changes. Country allows 500 characters while
        /// CountryLetterCode allows 16. CompanyLastDirSyncTime and DirSyncEnabled take
        /// IsRequired(false), which Entity Framework Core accepts on value types only when the
        /// entity declares them nullable.
        /// </summary>
        public void Configure(EntityTypeBuilder<Domain.AzureAd.AzureAdOrganization> builder)
        {
            // Table
            builder.ToTable(
                "AzureAdOrganization",
                "dbo"
            );

            // Key
            builder.HasKey(
                t => t.Id
            );

            // Properties
            // AzureAdOrganization.Id
            builder.Property(t => t.Id)
                .HasColumnName("Id")
                .IsRequired();

            // AzureAdOrganization.BusinessPhone
            builder.Property(t => t.BusinessPhone)
                .HasColumnType("nvarchar(50)")
                .HasMaxLength(50)
                .IsRequired(false);

            // AzureAdOrganization.City
            builder.Property(t => t.City)
                .HasColumnType("nvarchar(500)")
                .HasMaxLength(500)
                .IsRequired(false);

            // AzureAdOrganization.CompanyLastDirSyncTime
            builder.Property(t => t.CompanyLastDirSyncTime)
                .IsRequired(false);

            // AzureAdOrganization.Country
            builder.Property(t => t.Country)
                .HasColumnType("nvarchar(500)")
                .HasMaxLength(500)
                .IsRequired(false);

            // AzureAdOrganization.CountryLetterCode
            builder.Property(t => t.CountryLetterCode)
                .HasColumnType("nvarchar(16)")
                .HasMaxLength(16)
                .IsRequired(false);

            // AzureAdOrganization.DirSyncEnabled
            builder.Property(t => t.DirSyncEnabled)
                .IsRequired(false);

            // AzureAdOrganization.Displayname
            builder.Property(t => t.Displayname)
                .HasColumnType("nvarchar(256)")
                .HasMaxLength(256)
                .IsRequired(false);

            // AzureAdOrganization.PostalCode
            builder.Property(t => t.PostalCode)
                .HasColumnType("nvarchar(60)")
                .HasMaxLength(60)
                .IsRequired(false);

            // AzureAdOrganization.State
            builder.Property(t => t.State)
                .HasColumnType("nvarchar(256)")
                .HasMaxLength(256)
                .IsRequired(false);

            // AzureAdOrganization.Street
            builder.Property(t => t.Street)
                .HasColumnType("nvarchar(256)")
                .HasMaxLength(256)
                .IsRequired(false);
        } //Configure

        #endregion Methods
    } //AzureAdOrganizationMap
} //PrineMex.DL.Mappings.AzureAd
