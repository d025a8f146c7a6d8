/*
 * Maps WebsiteClick onto T_Assets_table_USP_WebsiteClicks with a database-generated key, and every
 * column is required.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class WebsiteClickMap : IEntityTypeConfiguration<WebsiteClick>
    {
        public void Configure(EntityTypeBuilder<WebsiteClick> builder)
        {
            builder.ToTable("T_Assets_table_USP_WebsiteClicks");
            builder.HasKey(a => a.Id);
            // HasColumnName binds the Id property to the column named ID.
            builder.Property(x => x.Id).HasColumnName("ID").IsRequired().ValueGeneratedOnAdd();
            builder.Property(x => x.WebsiteSection).HasColumnType("nvarchar").IsRequired().HasMaxLength(100);
            builder.Property(x => x.ClickType).HasColumnType("nvarchar").IsRequired().HasMaxLength(50);
            // smalldatetime keeps only minute precision, so SQL Server rounds Added and AddedUtc
            // to the nearest minute.
            builder.Property(x => x.Added).IsRequired().HasColumnType("smalldatetime");
            builder.Property(x => x.AddedUtc).IsRequired().HasColumnType("smalldatetime");
        }
    }
}
