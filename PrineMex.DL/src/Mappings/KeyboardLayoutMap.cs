/*
 * Maps the KeyboardLayout entity to the dbo.KeyboardLayouts table for Entity Framework Core, which
 * calls Configure while building its model. It sets the key and marks every text column required.
 */
using PrineMex.Domain;
using PrineMex.Domain.Keyboard;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class KeyboardLayoutMap : IEntityTypeConfiguration<KeyboardLayout>
    {
        #region Public Constructors

        public KeyboardLayoutMap()
        {
        }

        #endregion Public Constructors

        #region Public Methods

        public void Configure(EntityTypeBuilder<KeyboardLayout> builder)
        {
            builder.ToTable("KeyboardLayouts", "dbo");
            builder.HasKey(s => s.KeyboardLayoutId);
            // The database generates the key on insert, so a new layout is added without setting
            // it.
            builder.Property(s => s.KeyboardLayoutId).IsRequired().ValueGeneratedOnAdd();
            builder.Property(s => s.DisplayName).HasColumnType("varchar").IsRequired().HasMaxLength(100);
            builder.Property(s => s.Identifier).HasColumnType("varchar").IsRequired().HasMaxLength(16);
            builder.Property(s => s.FileName).HasColumnType("varchar").IsRequired().HasMaxLength(16);
            // The database supplies LastChanged on every insert and update, and EF Core reads it
            // back instead of writing it.
            builder.Property(s => s.LastChanged).HasColumnType("datetime").IsRequired().ValueGeneratedOnAddOrUpdate();
        }

        #endregion Public Methods
    }
}
