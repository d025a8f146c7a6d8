/*
 * Entity Framework Core configuration that maps the ComputerSystem entity to the dbo
 * ComputerSystem table, with its key and required columns.
 */
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    public class ComputerSystemMap : IEntityTypeConfiguration<ComputerSystem>
    {

        public ComputerSystemMap()
        {
        }

        public void Configure(EntityTypeBuilder<ComputerSystem> builder)
        {

            builder.ToTable("ComputerSystem", "dbo");

            builder.HasKey(x => x.ComputerSystemId); // primary key
            // The key value is expected to be generated when a row is added, not supplied by the
            // caller.
            builder.Property(x => x.ComputerSystemId).IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.AssetId).IsRequired();
            // DomainRole may be left empty, so its column allows null.
            builder.Property(x => x.DomainRole).IsRequired(false);
        }
    }
}
