/*
 * Entity Framework Core mapping for dbo.CitrixGuestExtraInfo rows, each an optional Key/Value
 * string pair tagged with a required GuestId and InfoTypeId under a database-generated InfoId.
 */
using PrineMex.Domain.Citrix;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Citrix
{
    public class CitrixGuestExtraInfoMap : IEntityTypeConfiguration<CitrixGuestExtraInfo>
    {
        public CitrixGuestExtraInfoMap()
        {
        }

        public void Configure(EntityTypeBuilder<CitrixGuestExtraInfo> builder)
        {
            builder.ToTable("CitrixGuestExtraInfo", "dbo");
            builder.HasKey((CitrixGuestExtraInfo x) => x.InfoId);
            builder.Property((CitrixGuestExtraInfo x) => x.InfoId).IsRequired().ValueGeneratedOnAdd();
            // GuestId and InfoTypeId are only marked non-null here; this mapping declares no
            // relationship for either.
            builder.Property((CitrixGuestExtraInfo x) => x.GuestId).IsRequired();
            builder.Property((CitrixGuestExtraInfo x) => x.InfoTypeId).IsRequired();
            // Key and Value both accept null and are stored as nvarchar limited to 150 characters.
            builder.Property((CitrixGuestExtraInfo x) => x.Key).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(150);
            builder.Property((CitrixGuestExtraInfo x) => x.Value).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(150);
        }
    }
}
