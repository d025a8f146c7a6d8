/*
 * Maps the ExchangeGroup entity to a relational table for Entity Framework Core. Configure names
 * the table and schema, makes Id the generated key, and sets which columns are required, their
 * length limits and their store types. Most text columns share one column type from
 * StringResources; Guid and the two timestamps each have their own. It also links the group to two
 * collections of dependent rows, through the GroupId and ChildGroupId foreign keys.
 */
using PrineMex.Domain.Exchange;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Exchange
{
    public class ExchangeGroupMap : IEntityTypeConfiguration<ExchangeGroup>
    {
        /// <summary>
        /// The public parameterless constructor lets the configuration be created with new, and
        /// lets EF Core's assembly scanning create it, which needs such a constructor.
        /// </summary>
        public ExchangeGroupMap() { }

        public void Configure(EntityTypeBuilder<ExchangeGroup> builder)
        {
            // The two-argument overload takes the table name, then the schema; both are looked up
            // at run time.
            builder.ToTable(StringResources.Get(-2003496432), StringResources.Get(-2003549132));
            builder.HasKey(p => p.Id);

            // Id is the key and gets its value when the row is added, so callers leave it unset on
            // insert; its column name differs from the property name.
            builder.Property(p => p.Id)
                       .IsRequired()
                       .HasColumnName(StringResources.Get(-2003495413))
                       .ValueGeneratedOnAdd();

            // No length or store type is set here, so ServerId gets the default mapping for its
            // CLR type.
            builder.Property(p => p.ServerId)
                       .IsRequired();

            // Name is the only text column that must be present; the text properties below all
            // accept null.
            builder.Property(p => p.Name)
                       .IsRequired()
                       .HasMaxLength(256)
                       .HasColumnType(StringResources.Get(-2003549006));

            builder.Property(p => p.DisplayName)
                       .IsRequired(false)
                       .HasMaxLength(256)
                       .HasColumnType(StringResources.Get(-2003549006));

            builder.Property(p => p.GroupType)
                       .IsRequired(false)
                       .HasMaxLength(256)
                       .HasColumnType(StringResources.Get(-2003549006));

            builder.Property(p => p.SamAccountName)
                       .IsRequired(false)
                       .HasMaxLength(256)
                       .HasColumnType(StringResources.Get(-2003549006));

            builder.Property(p => p.Sid)
                       .IsRequired(false)
                       .HasMaxLength(256)
                       .HasColumnType(StringResources.Get(-2003549006));

            builder.Property(p => p.SidHistory)
                       .IsRequired(false)
                       .HasMaxLength(256)
                       .HasColumnType(StringResources.Get(-2003549006));

            builder.Property(p => p.SimpleDisplayName)
                       .IsRequired(false)
                       .HasMaxLength(256)
                       .HasColumnType(StringResources.Get(-2003549006));

            builder.Property(p => p.RecipientType)
                       .IsRequired(false)
                       .HasMaxLength(256)
                       .HasColumnType(StringResources.Get(-2003549006));

            builder.Property(p => p.RecipientTypeDetails)
                       .IsRequired(false)
                       .HasMaxLength(256)
                       .HasColumnType(StringResources.Get(-2003549006));

            builder.Property(p => p.WindowsEmailAddress)
                       .IsRequired(false)
                       .HasMaxLength(256)
                       .HasColumnType(StringResources.Get(-2003549006));

            // Notes allows 1024 characters, four times the usual 256.
            builder.Property(p => p.Notes)
                       .IsRequired(false)
                       .HasMaxLength(1024)
                       .HasColumnType(StringResources.Get(-2003549006));

            builder.Property(p => p.PhoneticDisplayName)
                       .IsRequired(false)
                       .HasMaxLength(256)
                       .HasColumnType(StringResources.Get(-2003549006));

            builder.Property(p => p.OrganizationalUnit)
                       .IsRequired(false)
                       .HasMaxLength(256)
                       .HasColumnType(StringResources.Get(-2003549006));

            // SeniorityIndex has a much tighter limit of 16 characters.
            builder.Property(p => p.SeniorityIndex)
                       .IsRequired(false)
                       .HasMaxLength(16)
                       .HasColumnType(StringResources.Get(-2003549006));

            // EF Core rejects IsRequired(false) on a non-nullable CLR type when it builds the
            // model, so these flags only work while the properties stay nullable types.
            builder.Property(p => p.IsHierarchicalGroup)
                       .IsRequired(false);

            builder.Property(p => p.IsDirSynced)
                       .IsRequired(false);

            builder.Property(p => p.Identity)
                       .IsRequired(false)
                       .HasMaxLength(256)
                       .HasColumnType(StringResources.Get(-2003549006));

            builder.Property(p => p.IsValid)
                       .IsRequired(false);

            builder.Property(p => p.ExchangeVersion)
                       .IsRequired(false)
                       .HasMaxLength(256)
                       .HasColumnType(StringResources.Get(-2003549006));

            // DistinguishedName also allows 1024 characters, like Notes.
            builder.Property(p => p.DistinguishedName)
                       .IsRequired(false)
                       .HasMaxLength(1024)
                       .HasColumnType(StringResources.Get(-2003549006));

            // Guid uses a store type distinct from the shared text type.
            builder.Property(p => p.Guid)
                       .IsRequired(false)
                       .HasColumnType(StringResources.Get(-2003548952));

            // Both timestamps share one store type; the UTC suffix is not enforced by the mapping.
            builder.Property(p => p.WhenChangedUTC)
                       .IsRequired(false)
                       .HasColumnType(StringResources.Get(-2003549999));

            builder.Property(p => p.WhenCreatedUTC)
                       .IsRequired(false)
                       .HasColumnType(StringResources.Get(-2003549999));

            // WithOne() with no argument sets no back-reference, so dependents hold only the
            // GroupId value.
            builder.HasMany(p => p.GroupMembers)
                       .WithOne()
                       .HasForeignKey(c => c.GroupId);

            // A second relationship uses a separate foreign key, ChildGroupId, so each collection
            // is filled from its own column.
            builder.HasMany(p => p.ChildGroupMembers)
                       .WithOne()
                       .HasForeignKey(c => c.ChildGroupId);
        }
    }
}
