/*
 * Prints a DataTable to the console as a bordered text grid. WriteTable sets each column's width
 * to the longest of its header and cell texts. From those widths it builds the top, middle and
 * bottom border lines and a composite format string. It then prints the top border, the optional
 * header, the rows and the closing border, in that order. TableBorders supplies the border
 * characters, which are chosen by setting BorderStyle.
 */
using System.Data;
using System.Linq;
using System.Text;
using App.Strings;

internal static class TableWriter
{
    public static void WriteTable( DataTable table, TableDisplayMode style, bool printHeader, string tableDescription )
    {
        // The description is printed even when the table is null or empty, in which case the table
        // itself prints nothing.
        if ( !string.IsNullOrEmpty( tableDescription ) )
        {
            ConsoleOutput.A( tableDescription );
        }

        WriteTable( table, style, printHeader );
    }

    private static void WriteTable( DataTable table, TableDisplayMode style, bool printHeader )
    {
        // A null table, or one without rows, produces no output at all, not even the header.
        if ( table == null || ( table != null && table.Rows.Count == 0 ) )
        {
            return;
        }

        // Widths start at the column-name lengths, so a header longer than every value still fits.
        int[] arLengths = ( from DataColumn cur in table.Columns select cur.ColumnName.Length ).ToArray();

        // Must run before the border lines are built, since every line below is sized from
        // arLengths.
        CalculateColumnWidth( table, arLengths );

        // Setting BorderStyle fills the character fields. Without it they all stay at '\0'.
        TableBorders formater = new TableBorders { BorderStyle = style };

        StringBuilder sbSep = new StringBuilder( formater.TopLeft.ToString() ); //start of the line
        StringBuilder sbSepColumns = new StringBuilder( formater.MiddleLeft.ToString() );
        StringBuilder sbSepDelimiter = new StringBuilder( formater.BottomLeft.ToString() ); //start of the table footer
        StringBuilder sbFormat = new StringBuilder( formater.VerticalLine.ToString() );

        foreach ( DataColumn current in table.Columns )
        {
            // Each column spans its width plus 2 border characters, followed by a junction, or by
            // the right corner for the last column. Example: widths 2 and 5 in Table style give
            // ┌────┬───────┐ as the top line.
            sbSep.Append( formater.HorizontalLine, arLengths[current.Ordinal] + 2 );
            sbSep.Append( current.Ordinal != arLengths.Length - 1 ? formater.TopMiddle : formater.TopRight );

            sbSepColumns.Append( formater.HorizontalLine, arLengths[current.Ordinal] + 2 );
            sbSepColumns.Append( current.Ordinal != arLengths.Length - 1 ? formater.Cross : formater.MiddleRight );

            sbSepDelimiter.Append( formater.HorizontalLine, arLengths[current.Ordinal] + 2 );
            sbSepDelimiter.Append( current.Ordinal != arLengths.Length - 1 ? formater.BottomMiddle : formater.BottomRight );

            // Text10 is appended once per column with the ordinal, the width and the vertical
            // line. The result serves as a composite format string whose arguments are the header
            // names or row.ItemArray, so placeholder i takes column i's value.
            sbFormat.AppendFormat( StringTable.Text10(), current.Ordinal, arLengths[current.Ordinal], formater.VerticalLine );
        }

        ConsoleOutput.A( sbSep.ToString() );

        if ( printHeader )
        {
            ConsoleOutput.A( string.Format( sbFormat.ToString(), table.Columns.Cast<DataColumn>().Select( _ => _.ColumnName ).ToArray() ) );

            ConsoleOutput.A( sbSepColumns.ToString() );
        }

        foreach ( DataRow row in table.Rows )
        {
            // row.ItemArray holds one value per column, in ordinal order, matching the
            // placeholders in the format string.
            ConsoleOutput.A( string.Format( sbFormat.ToString(), row.ItemArray ) );
        }

        ConsoleOutput.A( sbSepDelimiter.ToString() );

        // A blank line follows the table in every style except Transparent.
        if ( style != TableDisplayMode.Transparent )
        {
            ConsoleOutput.A( string.Empty );
        }
    }

    /// <summary>
    /// Widens arLengths in place to the longest ToString() of each column's cells. An empty text,
    /// including DBNull, whose ToString() is empty, is measured as the length of
    /// StringTable.Text11().
    /// </summary>
    private static void CalculateColumnWidth( DataTable table, int[] arLengths )
    {
        foreach ( DataRow dataRow in table.Rows )
        {
            foreach ( DataColumn dataCell in table.Columns )
            {
                string s = dataRow[dataCell].ToString();
                s = string.IsNullOrEmpty( s ) ? StringTable.Text11() : s;
                if ( arLengths[dataCell.Ordinal] < s.Length )
                    arLengths[dataCell.Ordinal] = s.Length;
            }
        }
    }
}

/// <summary>
/// Creates styles for tables
/// </summary>
internal class TableBorders
{
    /// <summary>
    /// Filled by the BorderStyle setter and read by TableWriter. Until BorderStyle is set, these
    /// fields hold '\0'.
    /// </summary>
    public char HorizontalLine;
    public char VerticalLine;
    public char TopLeft;
    public char TopMiddle;
    public char TopRight;
    public char MiddleLeft;
    public char Cross;
    public char MiddleRight;
    public char BottomLeft;
    public char BottomMiddle;
    public char BottomRight;

    private const char MinusChar = '-';
    private const char PlusChar = '+';
    private const char BoxHorizontal = '─';
    private const char BoxVertical = '│';
    private const char BoxTopLeft = '┌';
    private const char BoxTopMiddle = '┬';
    private const char BoxTopRight = '┐';
    private const char BoxMiddleLeft = '├';
    private const char BoxCross = '┼';
    private const char BoxMiddleRight = '┤';
    private const char BoxBottomLeft = '└';
    private const char BoxBottomMiddle = '┴';
    private const char BoxBottomRight = '┘';

    /// <summary>
    /// Backing value for BorderStyle. Assigning it directly does not change the characters.
    /// </summary>
    protected TableDisplayMode BorderStyleValue;

    public TableDisplayMode BorderStyle
    {
        get
        {
            return this.BorderStyleValue;
        }
        // Stores the style, then fills all eleven characters. Minus and Table get their own sets,
        // and any other value, Transparent included, gets spaces.
        set
        {
            this.BorderStyleValue = value;
            switch ( value )
            {
                case TableDisplayMode.Minus:
                    SetSimple();
                    break;
                case TableDisplayMode.Table:
                    SetTable();
                    break;
                default:
                    SetTransparent();
                    break;
            }
        }
    }

    /// <summary>
    /// Every character becomes a space, so columns stay aligned while the borders are invisible.
    /// </summary>
    private void SetTransparent()
    {
        this.HorizontalLine = this.VerticalLine = this.TopLeft = this.TopMiddle = this.TopRight = this.MiddleLeft = this.Cross = this.MiddleRight = this.BottomLeft = this.BottomMiddle = this.BottomRight = ' ';
    }

    /// <summary>
    /// Uses dashes for horizontal lines, the box-drawing bar for vertical lines, and a plus at
    /// every corner and junction.
    /// </summary>
    private void SetSimple()
    {
        this.HorizontalLine = MinusChar;
        this.VerticalLine = BoxVertical;
        this.TopLeft = this.TopMiddle = this.TopRight = this.MiddleLeft = this.Cross = this.MiddleRight = this.BottomLeft = this.BottomMiddle = this.BottomRight = PlusChar;
    }

    /// <summary>
    /// Each position gets its own box-drawing character.
    /// </summary>
    private void SetTable()
    {
        this.HorizontalLine = BoxHorizontal;
        this.VerticalLine = BoxVertical;
        this.TopLeft = BoxTopLeft;
        this.TopMiddle = BoxTopMiddle;
        this.TopRight = BoxTopRight;
        this.MiddleLeft = BoxMiddleLeft;
        this.Cross = BoxCross;
        this.MiddleRight = BoxMiddleRight;
        this.BottomLeft = BoxBottomLeft;
        this.BottomMiddle = BoxBottomMiddle;
        this.BottomRight = BoxBottomRight;
    }
}
