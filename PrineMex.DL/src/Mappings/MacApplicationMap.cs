/*
 * Defines how EF Core stores the MacApplication entity in the dbo.MacApplications table: column
 * names, which columns may be null, SQL types and length limits, and two relationships to other
 * entities. As an IEntityTypeConfiguration, its Configure method receives the entity's builder
 * when it is applied to the model.
 */
using System;
using JetBrains.Annotations;
using PrineMex.Domain.Mac;
using PrineMex.Domain.Recognition;
using PrineMex.Domain.Softwares;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings
{
    [UsedImplicitly]
    public class MacApplicationMap : IEntityTypeConfiguration<MacApplication>
    {
        public void Configure(EntityTypeBuilder<MacApplication> builder)
        {
            builder.ToTable("MacApplications", "dbo");
            builder.HasKey(t => t.Id);
            // The key property is stored in a column named MacApplicationId, and EF Core expects
            // its value to be generated on insert rather than supplied by the caller.
            builder.Property(t => t.Id).HasColumnName("MacApplicationId").IsRequired().ValueGeneratedOnAdd();
            builder.Property(t => t.AssetId).IsRequired();
            // The foreign key used on the SoftwareUni relationship below lives in the
            // SoftwareUniMacAppId column, not a column named after the property.
            builder.Property(t => t.SoftwareUniId).HasColumnName("SoftwareUniMacAppId").IsRequired();
            builder.Property(t => t.Version).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(200);
            builder.Property(t => t.InstallDate).IsRequired(false).HasColumnType("datetime2");
            builder.Property(t => t.LastChanged).IsRequired().HasColumnType("datetime2");
            builder.Property(t => t.Description).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(500);
            builder.Property(t => t.Path).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(1000);
            builder.Property(t => t.RuntimeEnvironment).IsRequired(false).HasColumnType("nvarchar").HasMaxLength(100);
            builder.Property(t => t.Has64BitIntelCode).IsRequired(false);
            builder.Property(t => t.CatalogSoftwareId).IsRequired(false).HasColumnType("int");
            builder.Property(t => t.LastNormalizationAttempt).IsRequired(false).HasColumnType("datetime2");
            // WithMany() with no argument means SoftwareUni exposes no collection back to these
            // rows, though many applications can point to the same one.
            builder.HasOne(t => t.SoftwareUni).WithMany().HasForeignKey(t => t.SoftwareUniId);
            // Only the navigation is named, so EF Core's conventions supply the foreign key and
            // the inverse side.
            builder.HasOne(t => t.CatalogSoftware);
        }
    }
}
