/*
 * Maps the assigned-plan entity onto the Office365AssignedPlan table in the office365 schema for
 * Entity Framework Core, which calls Configure with a builder for that entity while building its
 * model.
 */
using PrineMex.Domain.Office365;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Office365
{
    public class Office365AssignedPlanMap : IEntityTypeConfiguration<Office365AssignedPlan>
    {
        public Office365AssignedPlanMap()
        {
        }

        public void Configure(EntityTypeBuilder<Office365AssignedPlan> builder)
        {
            builder.ToTable(@"Office365AssignedPlan", @"office365");
            builder.HasKey(p => p.Id);
            // The key is stored in a column named Office365AssignedPlanId rather than Id, and its
            // value is generated when the row is added.
            builder.Property(p => p.Id)
                .HasColumnName(@"Office365AssignedPlanId")
                .IsRequired()
                .ValueGeneratedOnAdd();
            builder.Property(p => p.OrganizationId)
                .IsRequired();
            // Only UserId is optional, so a row may have no user.
            builder.Property(p => p.UserId)
                .IsRequired(false);
            builder.Property(p => p.ServicePlanId)
                .HasColumnType("uniqueidentifier")
                .IsRequired();
            // With the length set, this becomes nvarchar(256) rather than a bare nvarchar.
            builder.Property(p => p.Service)
                .HasColumnType("nvarchar")
                .HasMaxLength(256)
                .IsRequired();
            builder.Property(p => p.CapabilityStatus)
                .HasColumnType("nvarchar")
                .HasMaxLength(32)
                .IsRequired();
            builder.Property(p => p.AssignedTimeStamp)
                .HasColumnType("datetime2")
                .IsRequired();
        }
    }
}
