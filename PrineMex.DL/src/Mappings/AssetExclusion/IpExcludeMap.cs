/*
 * Tells Entity Framework Core how to store IP exclusion records: the table, a database-generated
 * key, and the type, length and nullability of each mapped column. EF Core calls Configure while
 * it builds the model for a context that applies this configuration. The limits set here then
 * shape the schema in migrations.
 */
using PrineMex.DL.Mappings.AssetExclusion;
using PrineMex.Domain.AssetExclusion;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.AssetExclusion
{
    using static Ralvorix.Std;

    public class IpExcludeMap : IEntityTypeConfiguration<IpExclusion>
    {
        public IpExcludeMap()
        {

        }

        public void Configure(EntityTypeBuilder<IpExclusion> builder)
        {
            builder.ToTable( s0, s1);
            // Id is the primary key, and ValueGeneratedOnAdd lets the database assign it on
            // insert, so new entities should leave it at its default.
            builder.HasKey(p => p.Id);

            builder.Property(p => p.Id)
                    .HasColumnName(s2)
                    .IsRequired()
                    .ValueGeneratedOnAdd();

            // The 50-character cap leaves room for textual IPv6 addresses as well as IPv4 ones.
            builder.Property(p => p.IpAddress)
                    .HasColumnType(s3)
                    .IsRequired()
                    .HasMaxLength(50);

            builder.Property(p => p.Comment)
                    .HasColumnType(s4)
                    .IsRequired(false)
                    .HasMaxLength(150);

            // ServerName is required here but optional in the computer exclusion map, so an IP
            // exclusion saved without it is rejected.
            builder.Property(p => p.ServerName)
                    .HasColumnType(s4)
                    .IsRequired()
                    .HasMaxLength(60);

            // The reason id is optional and has no column type or relationship set here, so EF
            // Core uses defaults for its CLR type.
            builder.Property(p => p.AssetExclusionReasonId)
                    .IsRequired(false);

            builder.Property(p => p.CloudId)
                    .HasColumnType(s4)
                    .IsRequired(false)
                    .HasMaxLength(128);


        }
    }
}
