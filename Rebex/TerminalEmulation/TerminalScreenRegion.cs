using System;
using System.Runtime.InteropServices;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Screen area.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public class TerminalScreenRegion
	{
		private TerminalCell[] _cells;
		private int _width;
		private int _height;

		internal TerminalScreenRegion(int width, int height)
		{
			_width = width;
			_height = height;
			// Cells are stored row-major in one array of width * height entries; a 0 by anything
			// region has no cells.
			_cells = new TerminalCell[width * height];
		}

		/// <summary>
		/// Exposes the live array, so writes through it change the region and skip the coordinate
		/// check.
		/// </summary>
		internal TerminalCell[] Cells
		{
			get { return _cells; }
		}

		/// <summary>
		/// Gets the width of this region.
		/// </summary>
		public int Width
		{
			get { return _width; }
		}

		/// <summary>
		/// Gets the height of this region.
		/// </summary>
		public int Height
		{
			get { return _height; }
		}

		/// <summary>
		/// Gets the <see cref="TerminalCell"/> at the specified position.	
		/// </summary>
		/// <param name="column">The column.</param>
		/// <param name="row">The row.</param>
		public TerminalCell this[int column, int row]
		{
			get { return GetCell(column, row); }
		}

		/// <summary>
		/// Gets the <see cref="TerminalCell"/> at the specified position.	
		/// </summary>
		/// <param name="column">The column.</param>
		/// <param name="row">The row.</param>
		public TerminalCell GetCell(int column, int row)
		{
			CheckCoordinates(column, row);
			// Row-major index; in an 80-column region, column 5 of row 2 is 2 * 80 + 5 = 165.
			return _cells[row * _width + column];
		}

		private void CheckCoordinates(int column, int row)
		{
			// Both coordinates are checked separately because an out-of-range column could
			// otherwise land in a neighbouring row.
			if (column < 0 || column >= _width)
			{
				throw TerminalConsts.ArgumentOutOfRange("column", column, "Argument is out of range of valid values.");
			}
			if (row < 0 || row >= _height)
			{
				throw TerminalConsts.ArgumentOutOfRange("row", row, "Argument is out of range of valid values.");
			}
		}
	}
}
