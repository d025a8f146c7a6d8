/*
 * Maps Group onto lspro.Group for EF Core and links each group to one Asset and one GroupUni
 * through required foreign keys. Only GroupUni has a Groups collection that points back to its
 * groups.
 */
using PrineMex.Domain;
using PrineMex.Domain.Groups;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Groups;

public class GroupMap : IEntityTypeConfiguration<Group>
{
    public GroupMap()
    {
    }

    public void Configure(EntityTypeBuilder<Group> builder)
    {
        builder!.ToTable("Group", "lspro");

        builder
            .HasKey(x => x.Id);

        builder
            .Property(x => x.Id)
            .HasColumnName("GroupId")
            .IsRequired()
            .ValueGeneratedOnAdd();

        builder
            .Property(x => x.AssetId)
            .IsRequired();

        builder
            .Property(x => x.GroupUniId)
            .HasColumnName("groupuniid")
            .IsRequired();

        builder
            .Property(x => x.LastChanged)
            .HasColumnType("DateTime2")
            .IsRequired();

        // WithMany() with no argument lets one Asset have many groups without a collection on
        // Asset; the key is the AssetId mapped above.
        builder
            .HasOne(x => x.Asset)
            .WithMany()
            .HasForeignKey(x => x.AssetId);

        builder
            .HasOne(x => x.GroupUni)
            .WithMany(x => x.Groups)
            .HasForeignKey(x => x.GroupUniId);
    }
}
