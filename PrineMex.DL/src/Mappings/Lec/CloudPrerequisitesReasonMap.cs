/*
 * Maps CloudPrerequisitesReason to dbo.RalvoRixCloudPrerequisitesReason. Each row has a generated
 * ReasonId, a required check id and type, and a required reason text of up to 500 characters.
 */
using PrineMex.Domain.Lec;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Lec
{
    public class CloudPrerequisitesReasonMap : IEntityTypeConfiguration<CloudPrerequisitesReason>
    {
        public CloudPrerequisitesReasonMap()
        { }

        public void Configure(EntityTypeBuilder<CloudPrerequisitesReason> builder)
        {
            builder.ToTable("RalvoRixCloudPrerequisitesReason", "dbo");

            builder.HasKey(x => x.ReasonId);
            builder.Property(x => x.ReasonId).IsRequired();
            builder.Property(x => x.ReasonId).ValueGeneratedOnAdd();

            builder.Property(x => x.CloudPrerequisitesCheckId).IsRequired();
            builder.Property(x => x.PrerequisiteType).IsRequired();

            builder.Property(x => x.Reason)
                .HasColumnType("nvarchar")
                .HasMaxLength(500)
                .IsRequired();

            // Links each reason to one CloudPrerequisitesCheck through CloudPrerequisitesCheckId,
            // and the check reaches its reasons through Reasons. Because the key property is
            // required, every reason row must point to a check.
            builder.HasOne(x => x.CloudPrerequisitesCheck)
                .WithMany(x => x.Reasons)
                .HasForeignKey(x => x.CloudPrerequisitesCheckId);
        }
    }
}
