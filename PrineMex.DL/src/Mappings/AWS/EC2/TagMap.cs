/*
 * Maps Tag entities to the AWS_EC2_Tags table in dbo, with a database-generated ID, a required
 * owning instance id, a required key of at most 127 characters, an optional value of at most 255
 * and a required LastChanged column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.AWS.EC2;

namespace PrineMex.DL.Mappings.AWS.EC2
{
    public class TagMap : IEntityTypeConfiguration<Tag>
    {
        public TagMap()
        {
        }

        public void Configure(EntityTypeBuilder<Tag> builder)
        {
            builder.ToTable("AWS_EC2_Tags", "dbo");
            builder.HasKey(c => c.Id);

            builder.Property(c => c.Id)
                .HasColumnName("ID")
                .IsRequired()
                .ValueGeneratedOnAdd();

            // No relationship is declared in this class, so here the instance link is only this
            // required column.
            builder.Property(c => c.AwsInstanceId)
                .HasColumnName("AwsInstanceId")
                .IsRequired();

            builder.Property(c => c.Key)
                .HasColumnName("Key")
                .HasMaxLength(127)
                .IsRequired();

            builder.Property(c => c.Value)
                .HasColumnName("Value")
                .HasMaxLength(255)
                .IsRequired(false);
            
            builder.Property(c => c.LastChanged)
                .HasColumnName("LastChanged")
                .IsRequired();
        }
    }
}
