/*
 * Maps the AwsRegion entity onto the dbo.AwsRegion table for Entity Framework Core, renaming its
 * key column and marking every mapped property as required.
 */
using PrineMex.Domain.AWS.EC2;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AWS.EC2
{
    public class AwsRegionMap : IEntityTypeConfiguration<AwsRegion>
    {
        public AwsRegionMap()
        {
        }

        public void Configure(EntityTypeBuilder<AwsRegion> builder)
        {
            builder.ToTable("AwsRegion", "dbo");
            builder.HasKey((AwsRegion p) => p.Id);
            // Id is stored in the AwsRegionId column, and the database generates its value on
            // insert, so new regions are added without setting it.
            builder.Property((AwsRegion p) => p.Id).HasColumnName("AwsRegionId").IsRequired(true)
                .ValueGeneratedOnAdd();
            builder.Property((AwsRegion p) => p.Code).HasColumnType("nvarchar(max)").HasMaxLength(50)
                .IsRequired(true);
            builder.Property((AwsRegion p) => p.Name).HasColumnType("nvarchar(max)").HasMaxLength(100)
                .IsRequired(true);
            builder.Property((AwsRegion p) => p.Icon).HasColumnType("nvarchar(max)").HasMaxLength(50)
                .IsRequired(true);
            // LastChanged uses the SQL datetime type instead of the provider's default datetime2
            // mapping.
            builder.Property((AwsRegion p) => p.LastChanged).HasColumnType("datetime").IsRequired(true);
        }
    }
}
