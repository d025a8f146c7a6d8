/*
 * Maps FeatureUni to the Service.FeatureUni table for Entity Framework Core, storing the Id
 * property in a FeatureUniID column whose value the database generates on insert.
 */
using PrineMex.Domain.Features;

using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;




namespace PrineMex.DL.Mappings.Features
{
    public class FeatureUniMap : IEntityTypeConfiguration<FeatureUni>
    {
        public FeatureUniMap()
        {

        }
        public void Configure(EntityTypeBuilder<FeatureUni> builder)
        {
            builder.ToTable("FeatureUni", "Service");
            builder.HasKey(item => item.Id);
            builder.Property(item => item.Id).HasColumnName("FeatureUniID").IsRequired().ValueGeneratedOnAdd();
            // Name and caption are optional nchar columns, capped at 300 and 150 characters.
            builder.Property(item => item.FeatureName).HasColumnType("nchar").IsRequired(false).HasMaxLength(300);
            builder.Property(item => item.FeatureCaption).HasColumnType("nchar").IsRequired(false).HasMaxLength(150);
            builder.Property(item => item.AddedDate).HasColumnType("datetime").IsRequired();

            // Many to one.
            builder.HasMany(item => item.Features).WithOne(item => item.FeatureUni).HasForeignKey(item => item.FeatureUniID);
        }
    }
}
