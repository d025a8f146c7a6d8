/*
 * Describes to Entity Framework Core how NetworkDiscoveryMigrationHistory rows are stored in a
 * table in the lec schema, with every mapped column required. Each history row is tied to one
 * parent NetworkDiscoveryMigration through the GUID column configured here, which the parent's
 * NetworkDiscoveryMigrationHistories collection exposes.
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
	public class NetworkDiscoveryMigrationHistoryMap : IEntityTypeConfiguration<NetworkDiscoveryMigrationHistory>
	{
		public NetworkDiscoveryMigrationHistoryMap()
		{
		}

		public void Configure(EntityTypeBuilder<NetworkDiscoveryMigrationHistory> builder)
		{
			builder.ToTable(Table.NetworkDiscoveryMigrationHistory.ToString(), Schema.lec.ToString());
			builder.HasKey(p => p.NetworkDiscoveryMigrationHistoryId);
			builder.Property(p => p.NetworkDiscoveryMigrationHistoryId).IsRequired();

			builder.Property(p => p.NetworkDiscoveryMigrationId).HasColumnType(nameof(SqlDbType.UniqueIdentifier)).IsRequired();
			builder.Property(p => p.Description).HasColumnType(nameof(SqlDbType.NVarChar)).IsRequired();
			builder.Property(p => p.HostName).HasColumnType(nameof(SqlDbType.NVarChar)).IsRequired();
			builder.Property(p => p.Timestamp).HasColumnType(nameof(SqlDbType.DateTime)).IsRequired();
			builder.Property(p => p.Status).HasColumnType(nameof(SqlDbType.NVarChar)).IsRequired();
			builder.Property(p => p.Progress).IsRequired();
			builder.Property(p => p.SentToCloud).IsRequired();
			builder.Property(p => p.SentRetryCount).IsRequired();

			// Reuses the required NetworkDiscoveryMigrationId column as the foreign key, so each
			// history row must point at an existing migration; being required, EF Core's default
			// delete behaviour cascades.
			builder.HasOne(p => p.NetworkDiscoveryMigration).WithMany(p=>p.NetworkDiscoveryMigrationHistories).HasForeignKey(p => p.NetworkDiscoveryMigrationId);
		}
	}
}
