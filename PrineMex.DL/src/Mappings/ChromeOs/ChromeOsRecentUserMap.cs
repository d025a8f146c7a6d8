/*
 * Maps the ChromeOsRecentUser entity for Entity Framework Core onto the dbo.ChromeOsRecentUsers
 * table, setting its key, column names and SQL column types; Configure runs when this
 * configuration is applied while the model is built.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.ChromeOs;

namespace PrineMex.DL.Mappings.ChromeOs {
    public class ChromeOsRecentUserMap : IEntityTypeConfiguration<ChromeOsRecentUser> {
        public ChromeOsRecentUserMap() { }

        public void Configure(EntityTypeBuilder<ChromeOsRecentUser> builder) {
            builder.ToTable("ChromeOsRecentUsers", "dbo");
            builder.HasKey(x => x.Id);

            // The database assigns Id on insert, so new entities are added without setting it and
            // get the generated value after saving.
            builder.Property(x => x.Id)
                   .HasColumnName("ID")
                   .IsRequired()
                   .ValueGeneratedOnAdd();

            builder.Property(x => x.ChromeOsId)
                   .HasColumnName("ChromeOsID")
                   .IsRequired();

            // Email and Type are stored as non-Unicode varchar(100) and are not marked required.
            builder.Property(x => x.Email)
                   .HasColumnName("Email")
                   .HasColumnType("varchar")
                   .HasMaxLength(100);

            builder.Property(x => x.Type)
                   .HasColumnName("Type")
                   .HasColumnType("varchar")
                   .HasMaxLength(100);

            builder.Property(x => x.LastChanged)
                   .HasColumnName("LastChanged")
                   .HasColumnType("datetime")
                   .IsRequired();
        }
    }
}
