/*
 * Maps login popups to the dbo.LoginPopup table. The LoginPopupId key is generated by the
 * database, and every mapped column is required.
 */
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class LoginPopupMap : IEntityTypeConfiguration<LoginPopup>
    {
        public void Configure(EntityTypeBuilder<LoginPopup> builder)
        {
            builder.ToTable("LoginPopup", "dbo");
            builder.HasKey(x => x.LoginPopupId);
            builder.Property(x => x.LoginPopupId).IsRequired().ValueGeneratedOnAdd();

            // Title allows up to 150 characters and Description up to 250, both as non-Unicode
            // varchar.
            builder.Property(x => x.Title).HasColumnType("varchar").HasMaxLength(150).IsRequired();
            builder.Property(x => x.Description).HasColumnType("varchar").HasMaxLength(250).IsRequired();
            builder.Property(x => x.PermissionId).IsRequired();
            builder.Property(x => x.Type).IsRequired();

            // Both timestamps are stored as datetime2 exactly as given. No time-zone conversion is
            // configured here.
            builder.Property(x => x.WhenToShowUtc).HasColumnType("datetime2").IsRequired();
            builder.Property(x => x.LastChangedUtc).HasColumnType("datetime2").IsRequired();
        }
    }
}
