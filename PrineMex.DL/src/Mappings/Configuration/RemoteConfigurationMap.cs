/*
 * Tells Entity Framework Core how to store RemoteConfiguration rows in the
 * cmdb.Remote_Configurations table, with a generated Id key and required category, environment,
 * key and value columns.
 */
using PrineMex.Domain.Configuration;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using IEntityTypeConfiguration = Microsoft.EntityFrameworkCore.IEntityTypeConfiguration<PrineMex.Domain.Configuration.RemoteConfiguration>;
 
namespace PrineMex.DL.Mappings.Configuration
{
   public class RemoteConfigurationMap : IEntityTypeConfiguration
    {
        public RemoteConfigurationMap()
        {
        }
 
        public void Configure(EntityTypeBuilder<RemoteConfiguration> builder)
        {
            builder.ToTable("Remote_Configurations", "cmdb");
            builder.HasKey(x => x.Id);
 
            builder.Property(x => x.Id).IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.Category).IsRequired();
            builder.Property(x => x.Environment).IsRequired();
            builder.Property(x => x.ConfigurationKey).HasColumnType("nvarchar").IsRequired().HasMaxLength(50);
            // The ConfigurationValue database column is filled from ConfigurationValueInternal,
            // and the public ConfigurationValue property is excluded below so that EF does not map
            // a second column with the same name.
            builder.Property(x => x.ConfigurationValueInternal).HasColumnName("ConfigurationValue").HasColumnType("nvarchar").IsRequired().HasMaxLength(4000);
            builder.Ignore(x => x.ConfigurationValue);
            builder.Property(x => x.LastChanged).HasColumnType("smalldatetime").IsRequired(false);
        }
        
    }
}
