/*
 * Configures Entity Framework Core to store WindowsOs rows in dbo.WindowsOs, keyed by a string
 * code rather than a generated number.
 */
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace PrineMex.DL.Mappings
{
    public class WindowsOsMap : IEntityTypeConfiguration<WindowsOs>
    {

        #region 'EntityTypeConfiguration' Members

        public void Configure(EntityTypeBuilder<WindowsOs> builder)
        {
            builder.ToTable("WindowsOs", "dbo");
            // OsCode is both the key and a required nvarchar(50), so each code must be unique and
            // at most 50 characters.
            builder.HasKey(_ => _.OsCode);

            builder.Property(_ => _.OsCode).HasColumnType("nvarchar").IsRequired().HasMaxLength(50);
            builder.Property(_ => _.OsName).HasColumnType("nvarchar").IsRequired().HasMaxLength(200);
            builder.Property(_ => _.Image).HasColumnType("nvarchar").IsRequired().HasMaxLength(50);
            builder.Property(_ => _.SortOrder).IsRequired();
            // OsCodeNumeric is an optional bigint, so rows may omit a numeric code.
            builder.Property(_ => _.OsCodeNumeric).HasColumnType("bigint").IsRequired(false);
        }

        #endregion

    }

}
