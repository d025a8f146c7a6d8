/*
 * Tells Entity Framework Core how the WebTabControl entity maps to the dbo.WebTabControl table,
 * with required tab, control, row and column ids and an optional xml State column.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;

using PrineMex.Domain.WebUsers;

namespace PrineMex.DL.Mappings.WebUsers
{
    /// <summary>
    /// mapping of WebTabControl
    /// </summary>
    public class WebTabControlsMap : IEntityTypeConfiguration<WebTabControl>
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public WebTabControlsMap()
        {
		}

        public void Configure(EntityTypeBuilder<WebTabControl> builder)
        {
			// Table name
			builder.ToTable("WebTabControl", "dbo");
			// Id is the key, stored in the column webTabControlId and generated on insert.
			builder.HasKey(x => x.Id);

			// Mapping properties
			builder.Property(x => x.Id).HasColumnName("webTabControlId").IsRequired().ValueGeneratedOnAdd();
			builder.Property(x => x.TabId).IsRequired();
			builder.Property(x => x.ControlId).IsRequired();
			builder.Property(x => x.RowId).IsRequired();
			builder.Property(x => x.ColumnId).IsRequired();
			builder.Property(x => x.State).HasColumnType("xml").IsRequired(false);
			// Marks the controls that show an iframe (GetIFrameControls).
			builder.Property(x => x.isIframeReach).IsRequired(false);
			// StateAsXElement is left out of the model, so EF Core creates no column for it and
			// never reads or writes it.
			builder.Ignore(x => x.StateAsXElement);
		}
	}
}
