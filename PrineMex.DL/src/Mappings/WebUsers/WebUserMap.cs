/*
 * Maps WebUser onto T_Import_table_WEB_Users, keyed by PageId, which the database generates on
 * insert; UserName is an optional nvarchar column of at most 150 characters.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.WebUsers;


namespace PrineMex.DL.Mappings.WebUsers
{
    public class WebUserMap : IEntityTypeConfiguration<WebUser>
    {
        public void Configure(EntityTypeBuilder<WebUser> builder)
        {
            builder.ToTable("T_Import_table_WEB_Users");
            builder.HasKey(a => a.PageId);
            builder.Property(t => t.PageId).IsRequired().ValueGeneratedOnAdd();
            builder.Property(t => t.UserName).HasColumnType("nvarchar").HasMaxLength(150).IsRequired(false);
        }
    }
}
