/*
 * Tells Entity Framework Core how deployment step conditions are stored. The database assigns the
 * key on insert. The condition type is the only other required column. The step link, the name id
 * and the three text fields may be null, and each text field holds at most 1000 characters.
 */
using Microsoft.EntityFrameworkCore;

namespace PrineMex.DL.Mappings.Deployment
{
    /// <summary>
    /// Maps deployment step conditions to Ralvorix.PackageStepConditions with a database-generated
    /// key.
    /// </summary>
    public class PackageStepConditionsMap : IEntityTypeConfiguration<Domain.Deployment.PackageStepCondition>
    {
        public PackageStepConditionsMap()
        {

        }

        /// <summary>
        /// ValueGeneratedOnAdd means callers leave ConditionId unset and read it back after saving.
        /// </summary>
        public void Configure(Microsoft.EntityFrameworkCore.Metadata.Builders.EntityTypeBuilder<Domain.Deployment.PackageStepCondition> builder)
        {

            // Table & Column Mappings
            builder.ToTable("PackageStepConditions", "Ralvorix");

            // Primary Key
            builder.HasKey(t => t.ConditionId);

            // Properties
            builder.Property(t => t.ConditionId)
                .IsRequired()
                .ValueGeneratedOnAdd();

            // Optional, so a condition can be saved without belonging to a package step.
            builder.Property(t => t.PackageStepId)
                .IsRequired(false);

            // The one value besides the key that every row must carry.
            builder.Property(t => t.ConditionTypeId)
                .IsRequired();

            // SpecificationOne, SpecificationTwo and Value share the same nullable 1000-character
            // limit.
            builder.Property(t => t.SpecificationOne)
                .IsRequired(false)
                .HasMaxLength(1000);

            builder.Property(t => t.SpecificationTwo)
                .IsRequired(false)
                .HasMaxLength(1000);

            // May be null independently of the condition type.
            builder.Property(t => t.ConditionNameId)
                .IsRequired(false);

            builder.Property(t => t.Value)
                .IsRequired(false)
                .HasMaxLength(1000);
        }
    }
}
