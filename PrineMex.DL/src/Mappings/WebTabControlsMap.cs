/*
 * Configures how Entity Framework maps WebTabControl entities to the io_webtabcontrols table: an
 * identity int key, four required int columns, an optional nvarchar state column, and no column
 * for StateAsXElement. The parameterless constructor chains to the schema constructor with a fixed
 * default schema.
 */
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.ModelConfiguration;
using PrineMex.Domain;

namespace PrineMex.DL.Mappings
{
    public class WebTabControlsMap : EntityTypeConfiguration<WebTabControl>
    {
        /// <summary>
        /// Chaining to the schema overload keeps both constructors' mappings identical.
        /// </summary>
        public WebTabControlsMap() : this("com.ls")
        {
            // Nothing here
        }

        public WebTabControlsMap(string schema)
        {
            ToTable("io_webtabcontrols", schema);
            HasKey(table => table.Id);

            // Identity makes the database assign Id on insert, so a value set before saving is not
            // stored.
            Property(table => table.Id)
                .HasColumnName("id")
                .HasColumnType("int")
                .IsRequired()
                .HasDatabaseGeneratedOption(DatabaseGeneratedOption.Identity);

            Property(table => table.TabId)
                .HasColumnName("tabid")
                .HasColumnType("int")
                .IsRequired();

            Property(table => table.ControlId)
                .HasColumnName("controlid")
                .HasColumnType("int")
                .IsRequired();

            Property(table => table.RowId)
                .HasColumnName("rowid")
                .HasColumnType("int")
                .IsRequired();

            Property(table => table.ColumnId)
                .HasColumnName("columnid")
                .HasColumnType("int")
                .IsRequired();

            // Optional, so rows may hold a null state.
            Property(table => table.State)
                .HasColumnName("state")
                .HasColumnType("nvarchar")
                .IsOptional();

            // Ignored so Entity Framework maps no column for this property.
            Ignore(p => p.StateAsXElement);
        }
    }
}
