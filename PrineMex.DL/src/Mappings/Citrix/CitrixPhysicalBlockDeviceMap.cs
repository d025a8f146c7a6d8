namespace PrineMex.DL.Mappings.Citrix
{
    using Ralvorix.EF.Toolkit.EFCore;

    using PrineMex.Domain.Citrix;

    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.Metadata.Builders;

    /// <summary>
    /// <see cref="Microsoft.EntityFrameworkCore.IEntityTypeConfiguration{TEntity}"/> implementation for 
    /// <see cref="PrineMex.Domain.Citrix.CitrixPhysicalBlockDevice"/>.
    /// </summary>
    public class CitrixPhysicalBlockDeviceMap : IEntityTypeConfiguration<CitrixPhysicalBlockDevice>
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CitrixPhysicalBlockDeviceMap"/> class.
        /// </summary>
        public CitrixPhysicalBlockDeviceMap()
        {
        }
        #endregion Constructors

        #region IEntityTypeConfiguration<CitrixPhysicalBlockDevice> Members

        /// <summary>
        /// Configures CitrixPhysicalBlockDeviceMap.
        /// </summary>
        /// <param name="builder">Provides an API to configure a given entity type in EF Core's metadata model.</param>
        public void Configure(EntityTypeBuilder<CitrixPhysicalBlockDevice> builder)
        {
            builder.ToTable(nameof(CitrixPhysicalBlockDevice));
            // The key is a single-property anonymous type, so DeviceId alone identifies a row; two
            // records with the same DeviceId cannot both be stored.
            builder.HasKey(t => new { t.DeviceId });
            // ValueGeneratedOnAdd lets the database assign DeviceId when a new device is inserted,
            // so callers leave it at its default.
            builder.Property(t => t.DeviceId).IsRequired().ValueGeneratedOnAdd();
            builder.Property(t => t.StorageId).IsRequired();
            builder.Property(t => t.CurrentlyAttached).IsRequired();
            // Location may be null; non-null text must fit 150 characters in a varchar column, so
            // non-ASCII characters depend on the column collation.
            builder.Property(t => t.Location).IsRequired(false).HasMaxLength(150).HasColumnType(SqlDbTypeTranslator.VarChar);
            builder.Property(t => t.Username).IsRequired(false).HasMaxLength(150).HasColumnType(SqlDbTypeTranslator.VarChar);
            builder.Property(t => t.Type).IsRequired(false).HasMaxLength(50).HasColumnType(SqlDbTypeTranslator.VarChar);
            // Version is limited to 30 characters, so longer values are rejected or truncated by
            // the database on save.
            builder.Property(t => t.Version).IsRequired(false).HasMaxLength(30).HasColumnType(SqlDbTypeTranslator.VarChar);
        }
        #endregion IEntityTypeConfiguration<CitrixPhysicalBlockDevice> Members
    } // Class CitrixPhysicalBlockDeviceMap
}
