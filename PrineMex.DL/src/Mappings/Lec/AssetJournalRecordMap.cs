using PrineMex.Domain.DBProducer;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

namespace PrineMex.DL.Mappings.Lec
{
    /// <summary>
    /// The asset journal the web console writes (tblAssetJournal); columns carry the property names.
    /// </summary>
    public class AssetJournalRecordMap : IEntityTypeConfiguration<AssetJournalRecord>
    {
        public void Configure(EntityTypeBuilder<AssetJournalRecord> builder)
        {
            builder.ToTable("tblAssetJournal");
            builder.HasKey(x => x.Id);
            builder.Property(x => x.Id).ValueGeneratedOnAdd();
        }
    }
}
