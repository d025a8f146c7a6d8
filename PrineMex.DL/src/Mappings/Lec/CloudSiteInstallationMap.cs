/*
 * Describes to Entity Framework Core how CloudSiteInstallation rows are stored in a table in the
 * lec schema. The mapping sets a key generated on insert, two required GUID columns and
 * length-bounded nvarchar text columns, of which only License and Fqdn may be null, plus a
 * datetime change stamp.
 */
#nullable enable
using System;
using System.Data;
using PrineMex.Domain.Apl;
using PrineMex.Domain.Lec;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;


namespace PrineMex.DL.Mappings.Lec
{
	public class CloudSiteInstallationMap:IEntityTypeConfiguration<CloudSiteInstallation>
	{
		public CloudSiteInstallationMap()
		{
		}

		public void Configure(EntityTypeBuilder<CloudSiteInstallation> builder)
		{
			// Table and schema names come from enum member names via ToString, so renaming those
			// members renames the mapped table or schema.
			builder.ToTable(Table.CloudSiteInstallation.ToString(), Schema.lec.ToString());
            builder.HasKey(p => p.CloudSiteInstallationId);
            // ValueGeneratedOnAdd means EF Core expects the store to produce the key on insert and
            // reads it back.
            builder.Property(p => p.CloudSiteInstallationId).IsRequired().ValueGeneratedOnAdd();

            builder.Property(p => p.SiteId).HasColumnType(nameof(SqlDbType.UniqueIdentifier)).IsRequired();
            builder.Property(p => p.InstallKey).HasColumnType(nameof(SqlDbType.UniqueIdentifier)).IsRequired();

            builder.Property(p => p.Status).HasColumnType(nameof(SqlDbType.NVarChar)).HasMaxLength(50).IsRequired();
            builder.Property(p => p.DisplayName).HasColumnType(nameof(SqlDbType.NVarChar)).HasMaxLength(40).IsRequired();
            builder.Property(p => p.Description).HasColumnType(nameof(SqlDbType.NVarChar)).HasMaxLength(1000).IsRequired();
            builder.Property(p => p.Type).HasColumnType(nameof(SqlDbType.NVarChar)).HasMaxLength(50).IsRequired();
            // IsRequired(false) makes License and Fqdn nullable columns.
            builder.Property(p => p.License).HasColumnType(nameof(SqlDbType.NVarChar)).HasMaxLength(2000).IsRequired(false);
            builder.Property(p => p.Fqdn).HasColumnType(nameof(SqlDbType.NVarChar)).HasMaxLength(512).IsRequired(false);

            builder.Property(p => p.LastChangedUtc).HasColumnType(nameof(SqlDbType.DateTime)).IsRequired();

		}
	}
}
