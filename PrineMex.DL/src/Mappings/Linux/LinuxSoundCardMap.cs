/*
 * Maps the LinuxSoundCard entity onto its database table for Entity Framework Core, which calls
 * Configure while building the model once this configuration is registered. It sets the key, the
 * column names, types, lengths and nullability, and a required link to an Asset.
 */
namespace PrineMex.DL.Mappings.Linux
{
    using PrineMex.Domain.Linux;

    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    public class LinuxSoundCardMap : IEntityTypeConfiguration<LinuxSoundCard>
    {
        public LinuxSoundCardMap()
        {
        }
        public void Configure(EntityTypeBuilder<LinuxSoundCard> builder)
        {
            // The second argument is the schema that the table lives in.
            builder.ToTable(p.apl(-2003455039), p.apl(-2003549132));
            builder.HasKey(s => s.Id);
            // The database generates the key on insert, so new sound cards leave Id at its
            // default.
            builder.Property(s => s.Id).HasColumnName(p.apl(-2003454959)).IsRequired(true).ValueGeneratedOnAdd();
            // AssetId has no column name set, so its column name follows convention.
            builder.Property(s => s.AssetId).IsRequired(true);
            builder.Property(s => s.Name).HasColumnName(p.apl(-2003454981)).HasColumnType(p.apl(-2003454969)).IsRequired(false).HasMaxLength(300);
            builder.Property(s => s.Manufacturer).HasColumnName(p.apl(-2003523271)).HasColumnType(p.apl(-2003454969)).IsRequired(false).HasMaxLength(50);
            builder.Property(s => s.Type).HasColumnType(p.apl(-2003549006)).IsRequired(false).HasMaxLength(200);
            builder.Property(s => s.DeviceId).HasColumnType(p.apl(-2003549006)).IsRequired(false).HasMaxLength(200);
            builder.Property(s => s.SubsystemName).HasColumnType(p.apl(-2003549006)).IsRequired(false).HasMaxLength(200);
            builder.Property(s => s.SubsystemManufacturer).HasColumnType(p.apl(-2003549006)).IsRequired(false).HasMaxLength(200);
            builder.Property(s => s.Parent).HasColumnType(p.apl(-2003454969)).IsRequired(false).HasMaxLength(100);
            builder.Property(s => s.LastChanged).HasColumnType(p.apl(-2003549999)).IsRequired(true);
            // WithMany() has no argument, so Asset exposes no collection back to its sound cards.
            // Because AssetId is required, EF Core treats the link as required and by convention
            // deletes sound cards along with their Asset.
            builder.HasOne(s => s.Asset).WithMany().HasForeignKey(s => s.AssetId);
        }
    }
}
