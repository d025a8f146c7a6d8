/*
 * Tells Entity Framework Core how Feature maps to the Service.Feature table: its key, its required
 * columns, and two foreign keys, one to FeatureUni and one to Asset. EF Core calls Configure while
 * building the model, and FeatureUniMap declares the same FeatureUni relationship from the other
 * side.
 */
using PrineMex.Domain.Features;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;




namespace PrineMex.DL.Mappings.Features
{
    public class FeatureMap : IEntityTypeConfiguration<Feature>
    {
        public FeatureMap()
        {

        }
        public void Configure(EntityTypeBuilder<Feature> builder)
        {
            builder.ToTable("Feature", "Service");
            builder.HasKey(item => item.FeatureID);
            // The database generates the key on insert, so new Feature objects leave FeatureID
            // unset.
            builder.Property(item => item.FeatureID).IsRequired().ValueGeneratedOnAdd();
            builder.Property(item => item.AssetID).IsRequired();
            builder.Property(item => item.FeatureUniID).HasColumnName("FeatureUniID").IsRequired();
            builder.Property(item => item.Lastchanged).HasColumnType("datetime").IsRequired();

            // Many to one.
            builder.HasOne(item => item.FeatureUni).WithMany(item => item.Features).HasForeignKey(item => item.FeatureUniID);

            // One to many.
            builder.HasOne(item => item.Asset).WithMany().HasForeignKey(item => item.AssetID);
        }
    }
}
