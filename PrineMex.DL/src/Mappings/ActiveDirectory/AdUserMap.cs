/*
 * Configures EF Core storage for AdUser: a generated ID, a required user name, domain and
 * last-seen time, and an AdObjectId that may be null.
 */
using PrineMex.Domain.ActiveDirectory;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.ActiveDirectory
{
    internal class AdUserMap : IEntityTypeConfiguration<AdUser>
    {
        public AdUserMap()


        {
        }

        public void Configure(EntityTypeBuilder<AdUser> builder)
        {
            builder.ToTable("aduser", "toolkit");

            builder.HasKey(o => o.Id);
            builder.Property(o => o.Id).HasColumnName("ID").IsRequired().ValueGeneratedOnAdd();

            // Optional, so a user can be stored without any AdObjectId.
            builder.Property(o => o.AdObjectId).IsRequired(false);

            builder.Property(o => o.Username).HasColumnType("nvarchar").HasMaxLength(150).IsRequired();
            builder.Property(o => o.Userdomain).HasColumnType("nvarchar").HasMaxLength(150).IsRequired();
            // Required, so every saved user must carry a LastSeen timestamp.
            builder.Property(o => o.LastSeen).HasColumnType("datetime").IsRequired();
        }
    }
}
