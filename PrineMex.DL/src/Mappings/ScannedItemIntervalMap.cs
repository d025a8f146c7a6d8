/*
 * Maps ScannedItemInterval onto the lsweservice.ScannedItemIntervals table, storing only the key,
 * WaitDays and Mode.
 */
namespace PrineMex.DL.Mappings
{
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;
    using PrineMex.Domain;

    public class ScannedItemIntervalMap : IEntityTypeConfiguration<ScannedItemInterval>
    {
        public ScannedItemIntervalMap()
        { }
        
        public void Configure(EntityTypeBuilder<ScannedItemInterval> builder)
        {
            builder.ToTable(@"ScannedItemIntervals", @"lsweservice");
            builder.HasKey(x => x.Id);
            // The database never generates this value, so the caller sets Id before inserting, and
            // a repeated value fails as a duplicate key.
            builder.Property<System.Int32>(x => x.Id).HasColumnName(@"ScannedItemIntervalID").IsRequired().ValueGeneratedNever();
            builder.Property<System.Int32>(x => x.WaitDays).HasColumnType("int").IsRequired();
            builder.Property<PrineMex.Domain.Enums.ScanItemMode>(x => x.Mode).IsRequired();
            // The three ignored members are neither saved nor loaded, so queried entities keep
            // only what the class itself gives them.
            builder.Ignore(x => x.Name);
            builder.Ignore(x => x.Trackchanges);
            builder.Ignore(x => x.ScannedItemIntervalType);
        }
    }
}
