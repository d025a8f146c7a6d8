/*
 * Maps AzureScanningFilter to table dbo.dtsl_AzureScanningFilter, where each row holds a required
 * filter string and type for a scanning target.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.AzureScanning;

namespace PrineMex.DL.Mappings.Azure

{
    public class AzureScanningFilterMap : IEntityTypeConfiguration<Domain.AzureScanning.AzureScanningFilter>
    {
        public AzureScanningFilterMap()
        {
        }

        public void Configure(EntityTypeBuilder<Domain.AzureScanning.AzureScanningFilter> builder)
        {
            builder.ToTable("dtsl_AzureScanningFilter", "dbo");
            builder.HasKey(t => t.Id);
            builder.Property(t => t.Id).IsRequired().ValueGeneratedOnAdd();
            // This is a plain required column; this map sets up no navigation or foreign key for
            // it.
            builder.Property(t => t.ScanningTargetId).IsRequired();
            builder.Property(t => t.Filter).HasColumnType("nvarchar(max)").HasMaxLength(255).IsRequired();
            // Only this property is stored under a column name that differs from its property
            // name.
            builder.Property(t => t.Type).HasColumnName("AsFil_type").IsRequired();
        }
    }
}
