/*
 * Maps the PrivacyConfiguration entity onto its database table for Entity Framework Core, setting
 * the table, key, column names, types, lengths and nullability, with names and types taken from
 * CaTalog constants.
 */
using PrineMex.Domain.Privacy;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Privacy
{
    /// <summary>
    ///     Entity mapping for PrivacyConfiguration
    /// </summary>
    public class PrivacyConfigurationMap : IEntityTypeConfiguration<PrivacyConfiguration>
    {
        public PrivacyConfigurationMap()
        {
        }

        /// <summary>
        ///     Configure Mapping
        /// </summary>
        /// <param name="builder">Entity Builder</param>
        public void Configure (EntityTypeBuilder<PrivacyConfiguration> builder)
        {
            // The two-argument overload takes the table name first and the schema second.
            builder.ToTable(CaTalog.CaTalog.QrWsws, CaTalog.CaTalog.QrHhhh);

            // Id is the primary key, generated by the database on insert.
            builder.HasKey(_ => _.Id);

            // Properties 
            builder.Property(_ => _.Id).HasColumnName(CaTalog.CaTalog.QrHqrh).IsRequired().ValueGeneratedOnAdd();
            // Optional, limited to 60 characters.
            builder.Property(_ => _.ServerName).HasColumnType(CaTalog.CaTalog.QrHhvh).IsRequired(false).HasMaxLength(60);
            // Stored under a column name that differs from the property name.
            builder.Property(_ => _.AllowMetrics).HasColumnName(CaTalog.CaTalog.QrsrhhrwrwsRq).IsRequired();
            // Required, with column name and type left to EF Core conventions.
            builder.Property(_ => _.WebServer).IsRequired();
            builder.Property(_ => _.LastError).HasColumnType(CaTalog.CaTalog.QrHhvh).IsRequired(false);
            // Nullable, so rows can be saved without a value.
            builder.Property(_ => _.LastSentDate).HasColumnType(CaTalog.CaTalog.QrqhwRwRq).IsRequired(false);
        }
    }
}
