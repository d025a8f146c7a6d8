using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.AirWatch;

namespace PrineMex.DL.Mappings.AirWatch
{
    // The AirWatch scan's entities on the tblAirWatch* tables of Ralvorix.sql: the AirWatch save stores organization
    // groups with their devices (each with its applications and asset) and users. The tables' existing text columns
    // keep their type: a date, flag or size is stored as its text.

    public class AirWatchOrganizationGroupMap : IEntityTypeConfiguration<AirWatchOrganizationGroup>
    {
        public void Configure(EntityTypeBuilder<AirWatchOrganizationGroup> builder)
        {
            builder.ToTable("tblAirWatchOrganizationGroup", "dbo");
            builder.HasKey(t => t.Id);
            builder.Property(t => t.Id).HasColumnName("AirWatchOrganizationGroupId").ValueGeneratedOnAdd();
            builder.Property(t => t.LastChanged).HasConversion<string>();
            builder.HasMany(t => t.AirWatchDevices).WithOne().HasForeignKey(d => d.AirWatchOrganizationGroupId);
            builder.HasMany(t => t.AirWatchUsers).WithOne().HasForeignKey("AirWatchOrganizationGroupId");
        }
    }

    public class AirWatchDeviceMap : IEntityTypeConfiguration<AirWatchDevice>
    {
        public void Configure(EntityTypeBuilder<AirWatchDevice> builder)
        {
            builder.ToTable("tblAirWatchDevice", "dbo");
            builder.HasKey(t => t.Id);
            builder.Property(t => t.Id).HasColumnName("AirWatchDeviceId").ValueGeneratedOnAdd();
            builder.HasOne(t => t.Asset).WithMany().HasForeignKey(t => t.AssetId);
            builder.HasMany(t => t.AirWatchApplications).WithOne().HasForeignKey(a => a.AirWatchDeviceId);
        }
    }

    public class AirWatchApplicationMap : IEntityTypeConfiguration<AirWatchApplication>
    {
        public void Configure(EntityTypeBuilder<AirWatchApplication> builder)
        {
            builder.ToTable("tblAirWatchApplication", "dbo");
            builder.HasKey(t => t.Id);
            builder.Property(t => t.Id).HasColumnName("AirWatchApplicationId").ValueGeneratedOnAdd();
            builder.Property(t => t.Size).HasConversion<string>();
            builder.Property(t => t.IsManaged).HasConversion<string>();
            builder.Property(t => t.LastChanged).HasConversion<string>();
        }
    }

    public class AirWatchUserMap : IEntityTypeConfiguration<AirWatchUser>
    {
        public void Configure(EntityTypeBuilder<AirWatchUser> builder)
        {
            builder.ToTable("tblAirWatchUser", "dbo");
            builder.HasKey(t => t.Id);
            builder.Property(t => t.Id).HasColumnName("AirWatchUserId").ValueGeneratedOnAdd();
            builder.Property(t => t.LastChanged).HasConversion<string>();
            builder.HasMany(t => t.AirWatchDevices).WithOne().HasForeignKey(d => d.AirWatchUserId);
        }
    }
}
