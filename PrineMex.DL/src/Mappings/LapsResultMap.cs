/*
 * Maps LapsResult to the dbo.LapsResults table for Entity Framework Core, which calls Configure
 * while building its model. Every column except KeyHash is required.
 */
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class LapsResultMap : IEntityTypeConfiguration<LapsResult>
    {
        #region Public Constructors

        public LapsResultMap()
        {
        }

        #endregion Public Constructors

        #region Public Methods

        public void Configure(EntityTypeBuilder<LapsResult> builder)
        {
            builder.ToTable("LapsResults", "dbo");
            builder.HasKey(s => s.Id);
            // The Id property is stored in a column named LapsResultID, and the database generates
            // it on insert.
            builder.Property(s => s.Id).HasColumnName("LapsResultID").IsRequired().ValueGeneratedOnAdd();
            builder.Property(s => s.CredentialId).IsRequired();
            builder.Property(s => s.CredentialDisplayName).HasColumnType("varchar").IsRequired().HasMaxLength(100);
            builder.Property(s => s.Domain).HasColumnType("varchar").IsRequired().HasMaxLength(150);
            builder.Property(s => s.ComputerName).HasColumnType("varchar").IsRequired().HasMaxLength(200);
            builder.Property(s => s.UserName).HasColumnType("varchar").IsRequired().HasMaxLength(200);
            // The password column allows up to 4000 characters, far wider than the other text
            // columns.
            builder.Property(s => s.Password).HasColumnType("varchar").IsRequired().HasMaxLength(4000);
            // KeyHash may be null, so a row can be saved without it.
            builder.Property(s => s.KeyHash).IsRequired(false);
            // Both timestamps are required and written by the application, because no database
            // generation is set for them.
            builder.Property(s => s.ExpirationUtc).HasColumnType("datetime").IsRequired();
            builder.Property(s => s.LastChangedUtc).HasColumnType("datetime").IsRequired();
        }

        #endregion Public Methods
    }
}
