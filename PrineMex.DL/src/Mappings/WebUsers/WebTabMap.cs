/*
 * Configures how Entity Framework Core stores WebTab rows in T_Import_table_WEB_Tabs, keyed by
 * TabId, with every other column required except TabName and Helpdesk.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using PrineMex.Domain.WebUsers;


namespace PrineMex.DL.Mappings.WebUsers
{
    public class WebTabMap : IEntityTypeConfiguration<WebTab>
    {
        public void Configure(EntityTypeBuilder<WebTab> builder)
        {
            builder.ToTable("T_Import_table_WEB_Tabs");
            builder.HasKey(a => a.TabId);
            // ValueGeneratedOnAdd leaves TabId for the database to assign on insert.
            builder.Property(t => t.TabId).IsRequired().ValueGeneratedOnAdd();
            // Stored as nvarchar of at most 255 characters, and null is allowed.
            builder.Property(t => t.TabName).HasColumnType("nvarchar").HasMaxLength(255).IsRequired(false);
            builder.Property(t => t.PageId).IsRequired();
            builder.Property(t => t.TemplateId).IsRequired();
            builder.Property(t => t.Sortorder).IsRequired();
            builder.Property(t => t.GlobalTabs).IsRequired();
            builder.Property(t => t.Helpdesk).IsRequired(false);
        }
    }
}
