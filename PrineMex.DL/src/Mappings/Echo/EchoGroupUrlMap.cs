/*
 * Maps the EchoGroupUrl entity to the ECHO_GROUP_URL table in the AS_Web schema for Entity
 * Framework Core. It sets a GUID key, a required group id and sort order, and a reference to one
 * scan server.
 */
using PrineMex.Domain.Echo;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Echo;

public class EchoGroupUrlMap : IEntityTypeConfiguration<EchoGroupUrl>
{
    public EchoGroupUrlMap()
    {
    }

    public void Configure(EntityTypeBuilder<EchoGroupUrl> builder)
    {
        builder.ToTable("ECHO_GROUP_URL", "AS_Web");
        builder.HasKey(p => p.Id);

        builder.Property(p => p.Id)
            .HasColumnName("ID")
            .HasColumnType("uniqueidentifier")
            .IsRequired();

        builder.Property(p => p.EchoGroupId)
            .HasColumnName("ECHO_GROUP_ID")
            .HasColumnType("uniqueidentifier")
            .IsRequired();

        builder.Property(p => p.SortOrder)
            .IsRequired();

        // WithMany() leaves no collection on the scan server side. The foreign key is named
        // SCANSERVER, which EF creates as a shadow property if the entity has no member by that
        // name.
        builder.HasOne(p => p.ScanServer)
            .WithMany()
            .HasForeignKey("SCANSERVER");
    }
}
