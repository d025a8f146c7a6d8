/*
 * Defines how EF Core stores the NewFeature entity in the dbo.NewFeature table, renaming its key
 * column and setting which columns may be null and the type and maximum length of each string
 * column.
 */
using System;
using JetBrains.Annotations;
using PrineMex.Domain;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    [UsedImplicitly]
    public class NewFeatureMap : IEntityTypeConfiguration<NewFeature>
    {
        public void Configure(EntityTypeBuilder<NewFeature> builder)
        {
            builder.ToTable("NewFeature", "dbo");
            // No HasKey call is made, so the key comes from EF Core's convention of treating a
            // property named Id as the primary key; this line only renames its column.
            builder.Property(t => t.Id).HasColumnName("NewFeatureId").IsRequired();
            builder.Property(t => t.Name).IsRequired().HasColumnType("nvarchar").HasMaxLength(250);
            builder.Property(t => t.Description).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(250);
            builder.Property(t => t.Icon).IsRequired().HasColumnType("nvarchar").HasMaxLength(50);
            builder.Property(t => t.Link).IsRequired().HasColumnType("nvarchar").HasMaxLength(250);
            builder.Property(t => t.Version).IsRequired().HasColumnType("nvarchar").HasMaxLength(50);
            builder.Property(t => t.IsGated).IsRequired();
            // PermissionId and MenuLink, along with Description, are the only nullable columns
            // here; every other mapped property is required.
            builder.Property(t => t.PermissionId).IsRequired(false);
            builder.Property(t => t.MenuLink).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(250);
        }
    }
}
