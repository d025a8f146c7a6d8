using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections;
using System.Collections.Generic;
using System.Threading;
using Rebex.TerminalEmulation.Interop;

namespace Rebex.TerminalEmulation
{	
	// The terminal screen model.
	// Keeps the primary and alternative screen buffers, the scrollback history and the selection,
	// and renders them into a display object and a shadow screen.
	// Access to its state is synchronized by a single lock object.
	
	internal class QDA : RDA, JXO
	{
		#region Fields
		
		// a lock object used for synchronization
		readonly object syncRoot = new object();
		
        #region General
		
		KXO display;				// graphics context
		bool dummyDisplay;			// the display does not render anything
        int totalWidth;				// window width in pixels
        int totalHeight;			// window height in pixels
        readonly RDA owner;			// public interface
		IScreen shadow;				// the shadow screen
        RXO engine;					// terminal option provider
        TerminalOptions options;	// terminal options
        int screenWidth;			// terminal width in characters
        int screenHeight;			// terminal height in characters
        int scrollTop;				// 0-based index of the 1st line of the scroll area
        int scrollBottom;			// 0-based index of the line *after* the last line of the scroll area
        int scrollOffset;			// ~ number of lines the display is scrolled back
        TerminalCell[] cells;		// screen content
        TerminalCell[] cells2;		// alt. screen content
        FDA activeBuffer;			// active screen content type
        readonly List<TerminalCell[]> history;	// scrollback history (entry zero is the most recent)
        int maxHistorySize;			// maximum number of lines stored in the scrollback history
		bool disposed;				// resources have been released
		
		#endregion
		
		#region Cursor
		
		TerminalCell[] matrixTemplate;	// a blank template row
		Point cursorPosition;			// cursor position (0-based)
		bool cursorVisible;				// cursor mode (hidden/visible)
		Point savedCursorPosition;		// cursor position at the time the cursor was locked
		bool forceHide;					// the cursor is locked (hidden)
		bool forceLock;					// the output is locked
		ZDA extendedMode;				// mode value exposed through the LT property

		#endregion
		
		#region Text effects
		
		TextSelectionMode selectionMode;	// selection mode
		Point selectionStart;				// selection start (0-based position relative to the upper left corner of the screen buffer)
		Point selectionEnd;					// selection end (0-based position)
		List<int> tabStops;					// tab stops
		int currentForeColor;				// currently active foreground color (index in the palette)
		int currentBackColor;				// currently active background color (index in the palette)
		Color? currentColor;				// cached current background color
		BMO background;						// block used to erase areas with the current background color
		int savedColorScheme;				// scheme version at the time when color blocks were created
		int savedPaletteVersion;			// palette version at the time when color blocks were created
		ConsoleUnderline currentUnderline;	// underline type
		IDA weight;							// bold/normal
		BDA blink;							// blink mode (none/slow)
		bool slanted;						// italics/roman
		#endregion
		
		#region Fonts
		
		TerminalFont font;			// a font used for rendering
		int fontWidth;				// font cell width
		int fontHeight;				// font cell height
		Rectangle[] updateParts;	// temporary array used when computing area differences
		TerminalPalette palette;	// color palette
		BMO[] blocks;				// standard color blocks
		#endregion
		
		#region Console

		EventHandler beforeResize;	// the BeforeResize event
		EventHandler afterResize;	// the AfterResize event
		
		#endregion
		
		#endregion
		
		#region Initialization
		
		// Creates a new terminal
		public QDA(KXO display, IScreen shadow, RXO engine, int width, int height, TerminalFont font)
		{
			this.font = font;
			if (font != null)
			{
				this.fontWidth = font.Width;
				this.fontHeight = font.Height;
			}
			else
			{
				this.fontWidth = 1;
				this.fontHeight = 1;
			}
			
			// initialize members
			this.display = display;
			// Display size in pixels is characters times the cell size, with a 1x1 cell when there
			// is no font.
			this.totalWidth = width * fontWidth;
			this.totalHeight = height * fontHeight;
			this.display.M(this.totalWidth, this.totalHeight);
			this.dummyDisplay = this.display.IsDummy;
			this.shadow = shadow;
			this.owner = this;
			this.engine = engine;
			
			this.cursorPosition = new Point(0, 0);
			// One cached block per standard color index 0 to 15.
			this.blocks = new BMO[16];
			
			this.currentForeColor = 7;
			this.palette = TerminalPalette.Ansi;
			this.SetPalette();
			
			// -1 is the "no selection" value checked with (int)selectionMode < 0.
			this.selectionMode = (TextSelectionMode)(-1);
			this.updateParts = new Rectangle[4];
			this.tabStops = new List<int>();
			this.cells = new TerminalCell[0];
			this.cells2 = new TerminalCell[0];
			
			// this also sets cells and cells2 sizes
			bool dummy = this.UpdateSize(width, height);
			
			this.history = new List<TerminalCell[]>();
			this.cursorVisible = true;
			// Set after UpdateSize, so the first sizing moves nothing into the history.
			this.maxHistorySize = 256;	// default value
			this.EraseCells(0, 0, screenWidth, screenHeight);
			
			// let the shadow buffer adjust its size as well
			if (shadow != null)
				shadow.Resize(width, height);
		}
		
		// Disposes allocated color blocks.
		void DisposeAllResources()
		{
			for (int i = 0; i < this.blocks.Length; i++)
			{
				BMO block = this.blocks[i];
				if (block != null)
				{
					block.Dispose();
					this.blocks[i] = null;
				}
			}
		}
		
		// Releases the display and the color blocks.
		public void DU()
		{
			lock (this.syncRoot)
			{
				// The background brush is disposed on every call, before the disposed check.
				if (this.background != null)
					this.background.Dispose();
					
				if (this.disposed)
					return;
				
				DisposeAllResources();
				this.display.Dispose();
				this.disposed = true;
			}
			// Called outside the lock. Repeated calls return before releasing anything else.
			GC.SuppressFinalize(this);
		}

		// Call this method when TerminalOptions property is changed
		public void CU(TerminalOptions newOptions)
		{
			lock (this.syncRoot)
			{
				this.options = newOptions;
				this.SetPalette();
			}
		}
		
		// Gets the object used to synchronize access to the terminal.
		public object HR
		{
			get { return this.syncRoot; }
		}
		
		public TerminalFont WU
		{
			get { return this.font; }
			set
			{
				lock (this.syncRoot)
				{
					this.font = value;
					if (value != null)
					{
						this.fontWidth = this.font.Width;
						this.fontHeight = this.font.Height;
					}
					else
					{
						this.fontWidth = 1;
						this.fontHeight = 1;
					}
				}
			}
		}

		public int YU
		{
			get { return this.fontWidth; }
		}

		public int OU
		{
			get { return this.fontHeight; }
		}
		
		public int AU
		{
			get { return this.totalWidth; }
		}
		public int TU
		{
			get { return this.totalHeight; }
		}
		
		// Gets or sets the shadow buffer representing the terminal's state.
		public Rebex.TerminalEmulation.Interop.IScreen JU
		{
			get { return this.shadow; }
			set { this.shadow = value; }
		}
		
		// Gets or sets the terminal options.
		public RXO PR
		{
			get { return this.engine; }
			set { this.engine = value; }
		}
		#endregion
		
		#region Locking and state
		
		FDA JXO.AT
		{
			get { return this.activeBuffer; }
		}

		// Locks (hides) the cursor.
		void RDA.XR()
		{
			lock (this.syncRoot)
			{
				if (this.forceHide) return;
				if (!this.cursorVisible)
					return;
				this.RefreshCursorState();
				this.forceHide = true;
				this.savedCursorPosition = this.cursorPosition;
			}
		}

		// Unlocks the cursor.
		void RDA.MR()
		{
			lock (this.syncRoot)
			{
				if (!this.forceHide)
					return;
				this.forceHide = false;
				if (this.cursorVisible)
					this.NG();
			}
		}
		
		// Locks the output.
		void RDA.DQ()
		{
			lock (this.syncRoot)
			{
				// Output locking is refused while the view is scrolled back.
				if (this.forceLock || this.scrollOffset != 0) return;
				this.forceLock = true;				
			}
		}

		// Unlocks the output.
		void RDA.CQ()
		{
			lock (this.syncRoot)
			{
				if (!this.forceLock) return;
				this.forceLock = false;
				// Unlocking returns the view to the live screen. The engine is always notified
				// afterwards, outside the lock.
				bool unlockDisplayed = this.UpdateScroll(0);
			}
			this.engine.AJ();
		}
		
		// Replaces the current display object.
		// Makes the Terminal to draw into the new display object instead of the old one.
		public void RU(KXO newDisplay)
		{
			this.display = newDisplay;
			this.display.M(this.totalWidth, this.totalHeight);
			this.dummyDisplay = this.display.IsDummy;
		}
		
		static TerminalCell[] CreateCleanRow(int size)
		{
			TerminalCell plainSpace;
			plainSpace = default(TerminalCell);
			plainSpace.Character = ' ';
			// The template row uses default colors, background 0 and foreground 7, independent of
			// the current colors. SnipRow and UpdateSize treat such blanks as empty.
			plainSpace.BackColor = 0;
			plainSpace.ForeColor = 7;
			plainSpace.Italic = false;
			plainSpace.Underline = ConsoleUnderline.None;
			plainSpace.Bold = false;
			plainSpace.Blink = false;
			
			TerminalCell[] row = new TerminalCell[size];
			for (int i = 0; i < size; i++)
			{
				row[i] = plainSpace;
			}
			
			return row;
		}
		#endregion
		
		void JXO.WJ(ActionRequestEventArgs e)
		{
			this.engine.TJ(e);
		}
		
		#region Size management
		
		// Occurs before the terminal is resized.
		public event EventHandler TY
		{
			add
			{
				// Lock-free add: the combined delegate is stored only if the field has not changed
				// since it was read. Otherwise the loop retries with the newer value.
				EventHandler current = this.beforeResize;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref this.beforeResize, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				// Lock-free remove with the same retry loop as add.
				EventHandler current = this.beforeResize;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref this.beforeResize, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}
		
		// Occurs after the terminal is resized.
		public event EventHandler JY
		{
			add
			{
				EventHandler current = this.afterResize;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
					current = Interlocked.CompareExchange(ref this.afterResize, combined, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
			remove
			{
				EventHandler current = this.afterResize;
				EventHandler previous;
				do
				{
					previous = current;
					EventHandler reduced = (EventHandler)Delegate.Remove(previous, value);
					current = Interlocked.CompareExchange(ref this.afterResize, reduced, previous);
				}
				while (!ReferenceEquals(current, previous));
			}
		}
		
		// Resizes the Terminal.
		public void KU(int width, int height)
		{
			// notify subscribers
			EventHandler before = this.beforeResize;
			EventHandler after = this.afterResize;
				
			if (before != null)
				before(this, EventArgs.Empty);
			
			bool indicateOutput;
			lock (this.syncRoot)
			{
				this.FinishSelecting();
				indicateOutput = this.UpdateSize(width, height);
				
				this.totalWidth = width * this.fontWidth;
				this.totalHeight = height * this.fontHeight;
				this.display.M(this.totalWidth, this.totalHeight);
				
				if (this.shadow != null)
				{
					this.shadow.Resize(width, height);
				}
			}
			
			// Output is announced to the engine after the lock is released.
			if (indicateOutput)
				this.engine.AJ();
			
			if (after != null)
				after(this, EventArgs.Empty);
		}
		
		// Updates the cells array, sets scrollTop and scrollBottom values.
		// width - the new terminal width
		// height - the new terminal height
		// returns true, if the change should be indicated in the output
		bool UpdateSize(int width, int height)
		{
			if (this.screenWidth == width && this.screenHeight == height)
				return false;
			
			// reset the scroll area
			this.scrollTop = 0;
			this.scrollBottom = height;
			
			TerminalCell[] newCells = new TerminalCell[width * height];
			TerminalCell[] newCells2 = new TerminalCell[width * height];
			this.matrixTemplate = CreateCleanRow(width);

			// size of the area to copy
			int xMin = Math.Min(width, this.screenWidth), yMin = Math.Min(height, this.screenHeight);
			
			// find the last line containing text
			int histCount = 0;
			// Scans backwards for the last cell that is not a blank space on the default
			// background; its row index decides how many rows must leave the screen when it gets
			// shorter. With an empty cells array the loop never runs and histCount stays 0.
			int k;
			for (k = this.cells.Length - 1; k >= 0; k--)
			{
				if (this.cells[k].Character != ' ' || this.cells[k].BackColor != 0)
				{
					histCount = k / this.screenWidth;
					break;
				}
			}
			bool indicateOutput = false;
			// Number of top rows that do not fit into the new height. Example: old height 24, new
			// height 20, last text on row 22 gives 22 - 20 + 1 = 3, so rows 0 to 2 go to the
			// history and copying starts at row 3. If the text ends above the new bottom, the
			// result is clamped to 0 and nothing moves.
			int overflow = Math.Max((histCount - yMin + 1), 0);
			
			// Rows only go to the history when the screen shrinks and a history exists. Otherwise
			// the copy below still starts at the overflow row, and the rows above it are dropped.
			if (yMin < this.screenHeight && this.maxHistorySize > 0)
			{
				// move lines that don't fit into the history
				for (int i = 0; i < overflow; i++)
				{
					this.PutIntoHistory(this.SnipRow(i));
					indicateOutput = true;
				}
			}
			
			// copy remaining lines containing important content
			int newOffset = 0;
			// The copy starts after the rows moved to the history, so the last text row ends up on
			// the bottom line of the shorter screen.
			int offset = overflow;
			for (int line = 0; line < yMin; line++)
			{
				// Only the overlapping xMin columns are copied. Each new row is filled to full
				// width from the blank template below.
				Array.Copy(this.cells, offset * this.screenWidth, newCells, newOffset, xMin);
				Array.Copy(this.cells2, offset * this.screenWidth, newCells2, newOffset, xMin);
				
				if (width > xMin)
				{
					Array.Copy(this.matrixTemplate, 0, newCells, (newOffset + xMin), (width - xMin));
					Array.Copy(this.matrixTemplate, 0, newCells2, (newOffset + xMin), (width - xMin));
				}
				newOffset += width;
				offset++;
			}
			
			// clean-up new empty lines (if any)
			if (height > yMin)
			{
				offset = yMin;
				for (; offset < height; offset++)
				{
					Array.Copy(this.matrixTemplate, 0, newCells, newOffset, width);
					Array.Copy(this.matrixTemplate, 0, newCells2, newOffset, width);
					newOffset += width;

					if (this.activeBuffer == FDA.C)
					{
						this.PutIntoHistory(CreateCleanRow(0));
						indicateOutput = true;
					}
				}
			}
			
			// Must run before screenWidth is updated, because HandleTabStopScreenResize compares
			// the new width with the old one.
			this.HandleTabStopScreenResize(width);
			
			// clean-up interactive states
			this.cursorPosition.X = Math.Min(this.cursorPosition.X, width - 1);
			this.cursorPosition.Y = Math.Min(this.cursorPosition.Y, height - 1);
			
			// replace the primary and alternative buffer
			this.cells = newCells;
			this.cells2 = newCells2;
			
			this.screenWidth = width;
			this.screenHeight = height;
			
			return indicateOutput;
		}
		
		// Puts a line into history. When the history capacity is exceeded, removes oldest history items.
		void PutIntoHistory(TerminalCell[] line)
		{
			if (this.maxHistorySize <= 0)
				return;

			this.history.Insert(0, line);
			// Keeps at most maxHistorySize entries. Entry zero is the newest, so the oldest
			// entries are removed from the end.
			if (this.history.Count >= this.maxHistorySize)
				this.history.RemoveRange(this.maxHistorySize, this.history.Count - this.maxHistorySize);
		}
		
		// Puts lines into history. When the history capacity is exceeded, removes oldest history items.
		void PutIntoHistory(IEnumerable<TerminalCell[]> lines)
		{
			if (this.maxHistorySize <= 0)
				return;

			this.history.InsertRange(0, lines);
			if (this.history.Count >= this.maxHistorySize)
				this.history.RemoveRange(this.maxHistorySize, this.history.Count - this.maxHistorySize);
		}
		#endregion
		
		// Resizes the tab stop array.
		void HandleTabStopScreenResize(int newWidth)
		{
			if (newWidth > this.screenWidth)
			{
				// add fields for missing tab positions
				int nextTabPos;
				// Default tab stops are every 8 columns. When the screen widens, the stops
				// continue from the last existing stop. Example: last stop 72, new width 100 adds
				// 80 and 88 and 96.
				if (this.tabStops.Count == 0)
					nextTabPos = 8;
				else
					nextTabPos = this.tabStops[this.tabStops.Count - 1] + 8;
				
				while (nextTabPos < newWidth)
				{
					this.tabStops.Add(nextTabPos);
					nextTabPos += 8;
				}
			}
			else if (newWidth < this.screenWidth && this.tabStops.Count > 0)
			{
				// remove tab stops that are out of the display
				int rangeStart = this.tabStops.BinarySearch(newWidth);
				if (rangeStart < 0)
					rangeStart = ~rangeStart;
				if (rangeStart == 0)
				{
					this.tabStops.Clear();
					return;
				}
				
				for (int i = this.tabStops.Count - 1; i >= rangeStart; i--)
				{
					this.tabStops.RemoveAt(i);
				}
			}
		}
		
		// Gets the next tab stop from the current cursor position.
		int GetNextTab()
		{
			// A cursor in the pending-wrap column (X == screenWidth), or an empty stop list, sends
			// the tab to the right edge.
			if (this.cursorPosition.X >= this.screenWidth || this.tabStops.Count == 0)
			{
				return this.screenWidth;
			}
			
			// When the cursor column is not a stop, ~index - 1 is the last stop left of the
			// cursor. The stop after it is the next one. Example: stops 8, 16, 24 and X = 10 give
			// insertion point 1, index 0, so the result is 16. Past the last stop the result is
			// the screen width.
			int index = this.tabStops.BinarySearch(this.cursorPosition.X);
			if (index < 0)
			{
				index = ~index - 1;
			}
			
			if (index + 1 < this.tabStops.Count)
			{
				return this.tabStops[index + 1];
			}
			else
			{
				return this.screenWidth;
			}
		}
		
		// Gets or sets the color palette.
		public TerminalPalette EU
		{
			get { return this.palette; }
			
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				
				lock (this.syncRoot)
				{
					if (ReferenceEquals(this.palette, value))
						return;
					
					this.palette = value;
					SetPalette();
				}
			}
		}
		
		// Rebuilds the color blocks for the current palette.
		void SetPalette()
		{
			this.savedPaletteVersion = this.palette.V;
			
			// free old blocks
			this.DisposeAllResources();
			
			// Only the default background block is created here. The other palette entries below
			// 16 are created on demand during rendering.
			this.blocks[0] = new BMO(this.palette.GetColor(0));
			
			if (this.options != null)
				this.savedColorScheme = this.options.SchemeVersion;
			
			// Clearing the cache makes VU resolve the background color again with the new palette
			// or scheme.
			this.currentColor = null;
		}
		
		#region Text effects

		// Gets or sets foreground color.
		int JXO.TT
		{
			get { return this.currentForeColor; }
			set { this.currentForeColor = value; }
		}
		
		// Gets or sets background color.
		int JXO.JT
		{
			get { return this.currentBackColor; }
			set
			{
				lock (this.syncRoot)
				{
					if (this.currentBackColor == value)
						return;
					
					this.currentBackColor = value;
					// Changing the background index invalidates the cached Color used by
					// FillBackground.
					this.currentColor = null;	// ensure resolving the actual colors later
				}
			}
		}
		
		// Gets the current background color.
		internal Color VU
		{
			get
			{
				if (this.currentColor == null)
				{
					// Without a color scheme, the palette entry for the index is used directly.
					// With a scheme, KC may map the indices according to the current attributes
					// before the palette lookup.
					if (this.options == null || this.options.ColorScheme == default(ColorScheme))
					{
						// we need to resolve the background color using the color palette.
						this.currentColor = this.palette.GetColor(this.currentBackColor);
					}
					else
					{
						// just resolve the actual colors
						int foreColor = this.currentForeColor;
						int backColor = this.currentBackColor;
						FontStyle dummyStyle;
						this.options.KC(
							this.palette, this.slanted, this.currentUnderline,
							this.weight == IDA.C, this.blink != BDA.D,
							ref foreColor, ref backColor, out dummyStyle);
						
						this.currentColor = this.palette.GetColor(backColor);
					}
				}
				
				return this.currentColor.Value;
			}
		}
		
		// Gets or sets underline type.
		ConsoleUnderline JXO.RT
		{
			get { return this.currentUnderline; }
			set { this.currentUnderline = value; }
		}
		
		// Gets or sets text weight.
		IDA JXO.QT
		{
			get { return this.weight; }
			set { this.weight = value; }
		}
		
		// Gets or sets blink mode.
		BDA JXO.KT
		{
			get { return this.blink; }
			set { this.blink = value; }
		}
		
		// Gets or sets italic/roman setting.
		bool JXO.UT
		{
			get { return this.slanted; }
			set { this.slanted = value; }
		}
		#endregion
		
		#region Selection
		
		// Gets a value indicating whether the mode value is set.
		public bool ZU
		{
			get { return this.extendedMode != default(ZDA); }
		}
		
		// Gets the mode value.
		public ZDA LT
		{
			get { return this.extendedMode; }
		}
		
		// Gets or sets the mode value.
		ZDA JXO.LT
		{
			get { return this.extendedMode; }
			set { this.extendedMode = value; }
		}
		
		// Gets the first line of the scroll area.
		int JXO.HT
		{
			get { return this.scrollTop; }
		}
		
		// Gets the last line of the scroll area.
		int JXO.PT
		{
			// scrollBottom is exclusive, so the last line of the area is one less.
			get { return this.scrollBottom - 1; }
		}
		
		// Sets the scroll area.
		// -1 can be used for end position if the screen height is unknown
		void JXO.IT(int topRow, int bottomRow)
		{
			lock (this.syncRoot)
			{
				// bottomRow == -1 means "up to the bottom of the screen". Any other bottom row
				// must lie below the top row and inside the screen, otherwise processing fails.
				if (bottomRow <= topRow && bottomRow != -1)
					throw new TerminalException(TerminalExceptionStatus.ProcessingError, "Invalid scroll area.");
				
				if (bottomRow >= this.screenHeight)
					throw new TerminalException(TerminalExceptionStatus.ProcessingError, "Invalid scroll area.");
				
				if (topRow < 0)
					this.scrollTop = 0;
				else
					this.scrollTop = topRow;
				
				if (bottomRow < 0)
					this.scrollBottom = this.screenHeight;
				else
					this.scrollBottom = bottomRow + 1;
			}
		}
		
		// Gets the number of lines the display is scrolled back.
		public int HU
		{
			get { return this.scrollOffset; }
		}
		
		// Gets the number of lines available in the scrollback history.
		public int VR
		{
			get
			{
				lock (this.syncRoot)
				{
					// While the alternative buffer is active the history also holds the saved main
					// screen, so the count can exceed maxHistorySize. Only maxHistorySize lines
					// are reported as scrollable.
					return Math.Min(this.history.Count, this.maxHistorySize);
				}
			}
		}
		
		// Gets or sets the capacity of the scrollback history.
		public int ZR
		{
			get { return this.maxHistorySize; }
			set
			{
				bool indicateOutput = false;
				lock (this.syncRoot)
				{
					// reset scrolling
					indicateOutput = this.UpdateScroll(0);

					if (this.maxHistorySize != value)
					{
						this.maxHistorySize = value;
						// With the alternative buffer active, the saved main-screen rows sit at
						// the front of the history and must not be trimmed. Example: capacity 100
						// on a 24-line screen keeps up to 124 entries.
						int offBarrier = value;
						if (this.activeBuffer == FDA.C)
							offBarrier += this.screenHeight;
						if (this.history.Count > offBarrier)
						{
							// The selection may refer to history rows that are about to be
							// removed, so it is cancelled first.
							this.FinishSelecting();
							this.history.RemoveRange(offBarrier, this.history.Count - offBarrier);
							indicateOutput = true;
						}
					}
				}
				if (indicateOutput)
					this.engine.AJ();
			}
		}
		
		// Adds display rectangles covering the selection between two points.
		void AddSelectionRectangles(Point start, Point end, List<Rectangle> output)
		{
			// Rows use buffer coordinates, where negative Y means history, and are shifted by
			// scrollOffset into display rows. In stream mode the first row starts at start.X and
			// the last ends at end.X inclusive, while middle rows span the full width. In block
			// mode every row uses the same column range.
			if (start.Y > end.Y || (start.Y == end.Y && start.X > end.X))
				return;
			
			for (int row = start.Y; row <= end.Y; row++)
			{
				int left;
				if (row == start.Y || this.selectionMode == TextSelectionMode.Block)
					left = start.X;
				else
					left = 0;
				
				int right;
				if (row == end.Y || this.selectionMode == TextSelectionMode.Block)
					right = end.X + 1;
				else
					right = this.screenWidth;
				
				output.Add(new Rectangle(left, row + this.scrollOffset, right - left, 1));
			}
		}
		
		// Adds display rectangles covering the part of a block selection outside of the overlapping area.
		void AddSelectionDifference(Rectangle area, Rectangle overlap, List<Rectangle> output)
		{
			if (overlap.Width == 0 || overlap.Height == 0)
			{
				this.AddSelectionRectangles(area.Location, TCA.D(area.Location, area.Size), output);
				return;
			}
			
			// Splits the screen into four parts around the overlap: above, below, left and right
			// of it. The upper part starts at -maxHistorySize so it also covers selected history
			// rows. Only the parts of the area outside the overlap get redrawn.
			this.updateParts[0] = new Rectangle(0, -this.maxHistorySize, this.screenWidth, overlap.Top + this.maxHistorySize);
			this.updateParts[1] = new Rectangle(0, overlap.Bottom, this.screenWidth, this.screenHeight - overlap.Bottom);
			this.updateParts[2] = new Rectangle(0, overlap.Top, overlap.Left, overlap.Height);
			this.updateParts[3] = new Rectangle(overlap.Right, overlap.Top, this.screenWidth - overlap.Right, overlap.Height + this.maxHistorySize);
			
			for (int i = 0; i < 4; i++)
			{
				Rectangle part = Rectangle.Intersect(this.updateParts[i], area);
				if (part.Width != 0 && part.Height != 0)
				{
					this.AddSelectionRectangles(part.Location, TCA.D(part.Location, part.Size), output);
				}
			}
		}
		
		// Moves the selection up by the specified number of lines.
		void MoveSelection(int lines)
		{
			if ((int)this.selectionMode < 0)
				return;
			
			// Selection points may not move further up than the oldest history line.
			int minStart = -this.history.Count;
			int minEnd = minStart;
			// Outside the main buffer, points that were on the screen stay on the screen instead
			// of scrolling into the history.
			if (this.activeBuffer != FDA.D)
			{
				if (this.selectionStart.Y >= 0)
					minStart = 0;
				if (this.selectionEnd.Y >= 0)
					minEnd = 0;
			}
			
			this.selectionStart.Y -= lines;
			this.selectionEnd.Y -= lines;
			
			if (this.selectionStart.Y < minStart)
			{
				this.selectionStart.Y = minStart;
				// In stream mode (the default mode) a point clamped to the top also moves to
				// column 0, so the selection still starts at a line start.
				if (this.selectionMode == default(TextSelectionMode))
					this.selectionStart.X = 0;
			}
			
			if (this.selectionEnd.Y < minEnd)
			{
				this.selectionEnd.Y = minEnd;
				if (this.selectionMode == default(TextSelectionMode))
					this.selectionEnd.X = 0;
			}
			
			// A selection that collapses to nothing after clamping is dropped. Mode -1 is the "no
			// selection" state used throughout.
			if (this.selectionStart.Y > this.selectionEnd.Y ||
			    (this.selectionStart.Y == this.selectionEnd.Y && this.selectionStart.X >= this.selectionEnd.X))
			{
				this.selectionMode = (TextSelectionMode)(-1);
			}
		}
		
		// Cancels the selection and redraws the selected area.
		void FinishSelecting()
		{
			if ((int)this.selectionMode < 0)
				return;
			
			// The mode is reset before redrawing so that ZG paints the old area without selection
			// colors.
			this.selectionMode = (TextSelectionMode)(-1);
			List<Rectangle> areas = new List<Rectangle>();
			this.AddSelectionRectangles(this.selectionStart, this.selectionEnd, areas);
			this.ZG(areas);
		}
		
		// Gets the selection mode.
		public TextSelectionMode XU
		{
			get { return this.selectionMode; }
		}
		
		// Gets the selected text (null if nothing is selected).
		public string MU()
		{
			lock (this.syncRoot)
			{
				if ((int)this.selectionMode < 0)
					return null;
				
				StringBuilder text = new StringBuilder();
				// Negative rows are history lines: row -1 is history entry 0, the newest.
				int row = this.selectionStart.Y;
				bool wrapped = false;
				
				while (row <= this.selectionEnd.Y && row < this.screenHeight)
				{
					int first;
					if (row == this.selectionStart.Y || this.selectionMode == TextSelectionMode.Block)
						first = this.selectionStart.X;
					else
						first = 0;
					
					int last;
					if (row == this.selectionEnd.Y || this.selectionMode == TextSelectionMode.Block)
						last = this.selectionEnd.X;
					else
						last = this.screenWidth - 1;
					
					// History lines are stored without trailing blanks, so the loop also stops at
					// the line length.
					if (row < 0)
					{
						int index = -row - 1;
						if (index < this.history.Count)
						{
							TerminalCell[] line = this.history[index];
							for (int x = first; x < line.Length && x <= last; x++)
							{
								TerminalCell cell = line[x];
								text.Append(cell.Character);
								wrapped = cell.IgnoreEndOfLine;
							}
						}
					}
					else
					{
						int start = row * this.screenWidth;
						
						// skip trailing spaces
						int end = this.screenWidth - 1;
						for (; end >= 0; end--)
						{
							if (this.cells[start + end].Character != ' ')
								break;
						}
						
						for (int x = first; x <= end && x <= last; x++)
						{
							TerminalCell cell = this.cells[start + x];
							text.Append(cell.Character);
							wrapped = cell.IgnoreEndOfLine;
						}
					}
					
					row++;
					if (row <= this.selectionEnd.Y)
					{
						// A row that ended by wrapping (its last copied cell has IgnoreEndOfLine
						// set) joins the next row without a line break. Block selections always
						// break.
						if (this.selectionMode == TextSelectionMode.Block || !wrapped)
							text.Append('\n');
					}
				}
				
				if (text.Length == 0)
					return null;
				
				// collapse trailing line breaks into one
				bool endsWithNewLine = text[text.Length - 1] == '\n';
				while (text.Length > 0 && text[text.Length - 1] == '\n')
				{
					text.Length -= 1;
				}
				if (endsWithNewLine)
					text.Append('\n');
				
				return text.ToString().Replace("\n", "\r\n");
			}
		}
		
		// Gets the character class used for word selection (0 - blank, 1 - other, 2 - word character).
		static int GetCharacterClass(TerminalCell[] line, int index)
		{
			if (index >= line.Length)
				return 0;
			
			char character = line[index].Character;
			// Character classes: 0 for blanks, control characters and DEL; 2 for word characters,
			// which include all non-ASCII characters and '-', '.', '/', '_'; 1 for other
			// punctuation. Word expansion stops where the class changes.
			if (character <= ' ' || character == 127)
				return 0;
			
			if (character >= 128)
				return 2;
			
			if (char.IsLetterOrDigit(character))
				return 2;
			
			switch (character)
			{
				case '-':
				case '.':
				case '/':
				case '_':
					return 2;
			}
			
			return 1;
		}
		
		// Expands a selection point according to the expansion mode.
		// backward - whether to expand towards the beginning
		public Point CG(Point point, XDA expansion, bool backward)
		{
			lock (this.syncRoot)
			{
				switch (expansion)
				{
					case XDA.D:
						return point;
						
					case XDA.O:
						// whole line
						int column;
						if (!backward)
							column = this.screenWidth - 1;
						else
							column = 0;
						return new Point(column, point.Y);
						
					case XDA.C:
					default:
						// word
						if (point.Y < -this.history.Count || point.Y >= this.screenHeight || point.X < 0 || point.X >= this.screenWidth)
							return point;
						
						TerminalCell[] line;
						int offset;
						if (point.Y < 0)
						{
							line = this.history[-point.Y - 1];
							offset = 0;
						}
						else
						{
							line = this.cells;
							offset = point.Y * this.screenWidth;
						}
						
						int charClass = GetCharacterClass(line, offset + point.X);
						
						if (backward)
						{
							Point start = point;
							for (int x = point.X; x >= 0; x--)
							{
								if (GetCharacterClass(line, offset + x) != charClass)
									break;
								
								start.X = x;
								
								if (x == 0)
								{
									// continue on the previous line if it was wrapped
									if (start.Y <= 0 && -start.Y < this.history.Count)
									{
										line = this.history[-start.Y];
										int last = line.Length - 1;
										if (line.Length < this.screenWidth)
											break;
										if (!line[last].IgnoreEndOfLine)
											break;
										if (GetCharacterClass(line, last) != charClass)
											break;
										
										// Setting x to the last column continues the loop on the
										// previous line after the for-decrement... the decrement
										// then applies, so scanning resumes one column left of the
										// last cell, whose class was already checked.
										x = this.screenWidth - 1;
										start.Y -= 1;
										start.X = x;
									}
									else if (start.Y > 0)
									{
										// On a screen row the previous row's last cell is at
										// offset - 1 in the cells array.
										if (line[offset - 1].IgnoreEndOfLine && GetCharacterClass(line, offset - 1) == charClass)
										{
											x = this.screenWidth - 1;
											offset -= this.screenWidth;
											start.Y -= 1;
											start.X = x;
										}
									}
								}
							}
							return start;
						}
						
						Point end = point;
						for (int x = point.X; x < this.screenWidth; x++)
						{
							if (GetCharacterClass(line, offset + x) != charClass)
								break;
							
							end.X = x;
							
							if (x == this.screenWidth - 1)
							{
								// continue on the next line if this one was wrapped
								if (end.Y < 0)
								{
									if (line.Length < this.screenWidth)
										break;
									if (!line[line.Length - 1].IgnoreEndOfLine)
										break;
									
									// Forward from history row -1 the next line is screen row 0.
									// From a deeper history row -n it is entry n - 2.
									if (end.Y == -1)
										line = this.cells;
									else
										line = this.history[-end.Y - 2];
									
									if (GetCharacterClass(line, 0) != charClass)
										break;
									
									x = 0;
									end.Y += 1;
									end.X = x;
								}
								else if (end.Y < this.screenHeight - 1)
								{
									// On the screen, the next row is joined when this row's last
									// cell is marked as wrapped and the next row starts with the
									// same class.
									if (line[offset + x].IgnoreEndOfLine && GetCharacterClass(line, offset + x + 1) == charClass)
									{
										offset += this.screenWidth;
										x = 0;
										end.Y += 1;
										end.X = x;
									}
								}
							}
						}
						return end;
				}
			}
		}
		
		// Sets the selection and redraws the changed areas.
		public void WG(Point start, Point end, TextSelectionMode mode, XDA expansion)
		{
			lock (this.syncRoot)
			{
				bool swap = false;
				// Block selections only need the columns ordered here. Rows are ordered later when
				// the corners are normalized. Stream selections order the points by row, then
				// column.
				if (mode == TextSelectionMode.Block)
				{
					if (start.X > end.X)
						swap = true;
				}
				else if (start.Y > end.Y || (start.Y == end.Y && start.X > end.X))
				{
					swap = true;
				}
				
				if (swap)
				{
					Point temp = start;
					start = end;
					end = temp;
				}
				
				// Points are clamped to the screen width and height, and upwards to the oldest
				// reachable history line (-VR).
				start = new Point(Math.Max(Math.Min(start.X, this.screenWidth), 0), Math.Max(Math.Min(start.Y, this.screenHeight), -this.VR));
				end = new Point(Math.Max(Math.Min(end.X, this.screenWidth), 0), Math.Max(Math.Min(end.Y, this.screenHeight), -this.VR));
				
				if (expansion != default(XDA))
				{
					start = this.CG(start, expansion, true);
					end = this.CG(end, expansion, false);
				}
				else if (mode == default(TextSelectionMode))
				{
					// A stream selection of zero length without expansion means "no selection".
					if (start == end)
						mode = (TextSelectionMode)(-1);
				}
				
				if (mode == TextSelectionMode.Block)
				{
					Point topLeft = new Point(Math.Min(end.X, start.X), Math.Min(end.Y, start.Y));
					Point bottomRight = new Point(Math.Max(end.X, start.X), Math.Max(end.Y, start.Y));
					start = topLeft;
					end = bottomRight;
				}
				
				if (start == this.selectionStart && end == this.selectionEnd && mode == this.selectionMode)
					return;
				
				List<Rectangle> areas = new List<Rectangle>();
				// On a mode change both the new and the old areas are redrawn in full.
				if (this.selectionMode != mode)
				{
					if (mode != (TextSelectionMode)(-1))
						this.AddSelectionRectangles(start, end, areas);
					if (this.selectionMode != (TextSelectionMode)(-1))
						this.AddSelectionRectangles(this.selectionStart, this.selectionEnd, areas);
				}
				else if (this.selectionMode == default(TextSelectionMode))
				{
					// Stream selections redraw only the parts that differ: the whole of both if
					// they do not overlap, otherwise just the grown or shrunk ends.
					if (start.Y > this.selectionEnd.Y || (start.Y == this.selectionEnd.Y && start.X >= this.selectionEnd.X) ||
					    end.Y < this.selectionStart.Y || (end.Y == this.selectionStart.Y && end.X <= this.selectionStart.X))
					{
						// the old and the new selection don't overlap
						this.AddSelectionRectangles(this.selectionStart, this.selectionEnd, areas);
						this.AddSelectionRectangles(start, end, areas);
					}
					else
					{
						if (start.Y < this.selectionStart.Y || (start.Y == this.selectionStart.Y && start.X < this.selectionStart.X))
							this.AddSelectionRectangles(start, this.selectionStart, areas);
						if (end.Y > this.selectionEnd.Y || (end.Y == this.selectionEnd.Y && end.X > this.selectionEnd.X))
							this.AddSelectionRectangles(this.selectionEnd, end, areas);
						if (end.Y < this.selectionEnd.Y || (end.Y == this.selectionEnd.Y && end.X < this.selectionEnd.X))
							this.AddSelectionRectangles(end, this.selectionEnd, areas);
						if (start.Y > this.selectionStart.Y || (start.Y == this.selectionStart.Y && start.X > this.selectionStart.X))
							this.AddSelectionRectangles(this.selectionStart, start, areas);
					}
				}
				else if (this.selectionMode == TextSelectionMode.Block)
				{
					// Block selections redraw the symmetric difference of the old and new
					// rectangles around their intersection.
					Rectangle oldArea = new Rectangle(this.selectionStart.X, this.selectionStart.Y, this.selectionEnd.X - this.selectionStart.X, this.selectionEnd.Y - this.selectionStart.Y);
					Rectangle newArea = new Rectangle(start.X, start.Y, end.X - start.X, end.Y - start.Y);
					Rectangle overlap = Rectangle.Intersect(oldArea, newArea);
					this.AddSelectionDifference(oldArea, overlap, areas);
					this.AddSelectionDifference(newArea, overlap, areas);
				}
				
				this.selectionMode = mode;
				this.selectionStart = start;
				this.selectionEnd = end;
				this.ZG(areas);
			}
		}
		
		// Scrolls the display back by the specified number of lines.
		public void YG(int offset)
		{
			bool indicateOutput;
			lock (this.syncRoot)
			{
				indicateOutput = this.UpdateScroll(offset);
			}
			if (indicateOutput)
				this.engine.AJ();
		}
		
		// Sets the scroll offset and updates the display.
		// returns true, if the scroll offset has changed
		bool UpdateScroll(int offset)
		{
			lock (this.syncRoot)
			{
				// The offset is clamped between 0 (live screen) and the number of history lines.
				offset = Math.Min(Math.Max(offset, 0), this.history.Count);
				if (this.scrollOffset == offset)
					return false;
				
				// distance > 0 means moving towards the live screen. Example: screen height 24,
				// offset from 5 to 2 gives distance 3; the image moves up 3 rows and the bottom 3
				// rows are redrawn. A jump of a full screen or more redraws everything.
				int distance = this.scrollOffset - offset;
				this.scrollOffset = offset;
				
				if (Math.Abs(distance) >= this.screenHeight)
				{
					this.ZG(0, 0, this.screenWidth, this.screenHeight);
				}
				else if (distance > 0)
				{
					this.ScrollImage(0, distance, this.screenWidth, this.screenHeight - distance, 0, 0);
					this.ZG(0, this.screenHeight - distance, this.screenWidth, distance);
				}
				else
				{
					this.ScrollImage(0, 0, this.screenWidth, this.screenHeight + distance, 0, -distance);
					this.ZG(0, 0, this.screenWidth, -distance);
				}
				
				return true;
			}
		}
		#endregion
		
		#region Screen editing
		
		// Moves a part of the display image and redraws the invalidated areas.
		void ScrollImage(int x, int y, int width, int height, int toX, int toY)
		{
			if (this.dummyDisplay)
				return;
			if (this.disposed)
				return;
			
			x *= this.fontWidth;
			y *= this.fontHeight;
			width *= this.fontWidth;
			height *= this.fontHeight;
			toX *= this.fontWidth;
			toY *= this.fontHeight;
			
			foreach (Rectangle invalid in this.display.Z(x, y, width, height, toX, toY))
			{
				// Converts the invalidated pixel rectangle to whole cells, rounding outwards.
				// Example: cell width 8, pixels 5 to 21 (Right 21) gives left 0 and columns 20 / 8
				// + 1 - 0 = 3.
				int left = invalid.Left / this.fontWidth;
				int top = invalid.Top / this.fontHeight;
				int columns = (invalid.Right - 1) / this.fontWidth + 1 - left;
				int rows = (invalid.Bottom - 1) / this.fontHeight + 1 - top;
				this.ZG(this.display, this.font, left, top, columns, rows);
			}
		}
		
		// Fills an area of the display with the current background color.
		void FillBackground(int x, int y, int width, int height)
		{
			if (this.dummyDisplay)
				return;
			if (this.disposed)
				return;
			
			Color color = this.VU;
			// The brush is rebuilt only when the resolved background color has changed.
			if (this.background == null)
			{
				this.background = new BMO(color);
			}
			else if (this.background.Z != color)
			{
				this.background.Dispose();
				this.background = new BMO(color);
			}
			
			x *= this.fontWidth;
			y *= this.fontHeight;
			width *= this.fontWidth;
			height *= this.fontHeight;
			this.display.I(this.background, x, y, width, height);
		}
		
		// Moves a block of cells within the screen buffer.
		void MoveCells(int x, int y, int width, int height, int toX, int toY)
		{
			// Copies through a temporary array so that overlapping source and target areas are
			// moved correctly.
			TerminalCell[] temp = new TerminalCell[width * height];
			for (int row = 0; row < height; row++)
			{
				Array.Copy(this.cells, (row + y) * this.screenWidth + x, temp, row * width, width);
			}
			for (int row = 0; row < height; row++)
			{
				Array.Copy(temp, row * width, this.cells, (row + toY) * this.screenWidth + toX, width);
			}
		}
		
		// Fills a block of cells with blanks in the current colors.
		void EraseCells(int x, int y, int width, int height)
		{
			TerminalCell blank;
			blank = default(TerminalCell);
			blank.Character = ' ';
			// Erased cells take the current colors, which matches what FillBackground paints on
			// the display.
			blank.BackColor = this.currentBackColor;
			blank.ForeColor = this.currentForeColor;
			blank.Italic = false;
			blank.Underline = ConsoleUnderline.None;
			blank.Bold = false;
			blank.Blink = false;
			
			int offset = y * this.screenWidth + x;
			for (int row = 0; row < height; offset += this.screenWidth, row++)
			{
				for (int column = 0; column < width; column++)
				{
					this.cells[offset + column] = blank;
				}
			}
		}
		
		// Checks whether the area lies within the screen.
		bool IsValidArea(int x, int y, int width, int height)
		{
			if (x < 0 || y < 0 || width <= 0 || height <= 0)
				return false;
			
			if (x + width > this.screenWidth)
				return false;
			
			if (y + height > this.screenHeight)
				return false;
			
			return true;
		}
		
		// Clears an area of the screen.
		void JXO.XT(int x, int y, int width, int height)
		{
			if (this.shadow != null)
			{
				this.shadow.SetColor(this.currentForeColor, this.currentBackColor);
				this.shadow.Clear(x, y, width, height);
			}
			// The shadow is cleared outside the lock, before the buffer and the display.
			this.ClearArea(x, y, width, height);
		}
		
		// Clears an area of the screen buffer and the display.
		void ClearArea(int x, int y, int width, int height)
		{
			lock (this.syncRoot)
			{
				if (!this.IsValidArea(x, y, width, height))
					return;
				
				this.FinishSelecting();
				this.EraseCells(x, y, width, height);
				// Screen rows are shown scrollOffset rows lower on the display while scrolled
				// back.
				this.FillBackground(x, y + this.scrollOffset, width, height);
				this.NG();
			}
		}
		
		// Clears the part of an area that lies outside of the area to keep.
		void ClearDifference(Rectangle area, Rectangle keep, List<Rectangle> cleared)
		{
			if (keep.Width == 0 || keep.Height == 0)
			{
				this.ClearArea(area.X, area.Y, area.Width, area.Height);
				return;
			}
			
			// Splits the screen into four parts around keep. Only the parts of area outside keep
			// are cleared, and they are recorded so the shadow can be cleared the same way.
			this.updateParts[0] = new Rectangle(0, 0, this.screenWidth, keep.Top);
			this.updateParts[1] = new Rectangle(0, keep.Bottom, this.screenWidth, this.screenHeight - keep.Bottom);
			this.updateParts[2] = new Rectangle(0, keep.Top, keep.Left, keep.Height);
			this.updateParts[3] = new Rectangle(keep.Right, keep.Top, this.screenWidth - keep.Right, keep.Height);
			
			for (int i = 0; i < 4; i++)
			{
				Rectangle part = Rectangle.Intersect(this.updateParts[i], area);
				if (part.Width != 0 && part.Height != 0)
				{
					if (cleared != null)
						cleared.Add(part);
					this.ClearArea(part.X, part.Y, part.Width, part.Height);
				}
			}
		}
		
		// Copies a block of characters to another position and clears the vacated area.
		void JXO.MT(int x, int y, int width, int height, int toX, int toY)
		{
			List<Rectangle> cleared;
			if (this.shadow != null)
				cleared = new List<Rectangle>();
			else
				cleared = null;
			
			lock (this.syncRoot)
			{
				if (!this.IsValidArea(x, y, width, height))
					return;
				if (!this.IsValidArea(toX, toY, width, height))
					return;
				
				this.FinishSelecting();
				
				Rectangle source = new Rectangle(x, y, width, height);
				Rectangle target = new Rectangle(toX, toY, width, height);
				Rectangle overlap = Rectangle.Intersect(source, target);
				
				// The cursor is erased before the cells move so that it does not get copied along
				// with the image.
				this.RefreshCursorState();
				this.MoveCells(x, y, width, height, toX, toY);
				
				if (this.scrollOffset > 0)
				{
					// While scrolled back, screen rows are shown scrollOffset rows lower and the
					// bottom ones may be off the display. Rows that would land beyond the visible
					// part are redrawn instead of moved. Example: height 24, offset 4 leaves 20
					// visible rows; a move whose lower bottom is 22 hides 2 rows.
					int visible = this.screenHeight - this.scrollOffset;
					if (visible > 0)
					{
						int hidden = Math.Min(Math.Max(0, Math.Max(source.Bottom, target.Bottom) - visible), height);
						if (hidden < height)
							this.ScrollImage(x, y + this.scrollOffset, width, height - hidden, toX, toY + this.scrollOffset);
						if (hidden > 0)
							this.ZG(toX, toY + this.scrollOffset + height - hidden, width, hidden);
					}
				}
				else
				{
					this.ScrollImage(x, y + this.scrollOffset, width, height, toX, toY + this.scrollOffset);
				}
				
				// Only the part of the source not covered by the target is cleared, leaving the
				// moved content intact.
				this.ClearDifference(source, overlap, cleared);
				this.NG();
			}
			
			if (this.shadow != null)
			{
				this.shadow.SetColor(this.currentForeColor, this.currentBackColor);
				this.shadow.Copy(x, y, toX, toY, width, height);
				foreach (Rectangle area in cleared)
				{
					this.shadow.Clear(area.X, area.Y, area.Width, area.Height);
				}
			}
		}

		// Performs tab stop and screen alignment operations.
		void JXO.YJ(MDA feature)
		{
			lock (this.syncRoot)
			{
				switch (feature)
				{
					case MDA.D:
						this.FillAlignmentPattern(feature);
						break;
						
					case MDA.A:
						// Tab stops are kept sorted so that the BinarySearch calls stay valid. A
						// duplicate stop is never inserted.
						if (this.tabStops.Count == 0)
						{
							this.tabStops.Add(this.cursorPosition.X);
							break;
						}
						
						int position = this.tabStops.BinarySearch(this.cursorPosition.X);
						if (position < 0)
						{
							this.tabStops.Insert(~position, this.cursorPosition.X);
						}
						break;
						
					case MDA.C:
						if (this.tabStops.Count > 0)
						{
							int index = this.tabStops.BinarySearch(this.cursorPosition.X);
							if (index >= 0)
							{
								this.tabStops.RemoveAt(index);
							}
						}
						break;
						
					case MDA.O:
						this.tabStops.Clear();
						break;
						
					default:
						throw ArgumentExceptionHelper.CY("feature", feature, "Argument is out of range of valid values.");
				}
			}
		}
		
		// Fills the screen with the 'E' character (screen alignment test).
		void FillAlignmentPattern(MDA operation)
		{
			lock (this.syncRoot)
			{
				this.FinishSelecting();
				switch (operation)
				{
					case MDA.D:
						TerminalCell plainE;
						plainE = default(TerminalCell);
						plainE.Character = 'E';
						// Only the character and foreground index are set. Background index 0 and
						// no attributes come from default(TerminalCell).
						plainE.ForeColor = 7;
						for (int i = 0; i < this.cells.Length; i++)
						{
							this.cells[i] = plainE;
						}
						
						this.ZG(0, 0, this.screenWidth, this.screenHeight);
						this.RefreshShadow(0, 0, this.screenWidth, this.screenHeight);
						break;
						
					default:
						throw ArgumentExceptionHelper.CY("feature", operation, "Argument is out of range of valid values.");
				}
			}
		}
		
		// Gets a row of the cells array without trailing blanks.
		TerminalCell[] SnipRow(int rowNumber)
		{
			int start = rowNumber * this.screenWidth;
			
			for (int i = this.screenWidth - 1; i >= 0; i--)
			{
				// A trailing cell counts as content if it is not a space or has a non-default
				// background. A fully blank row becomes an empty array.
				if (this.cells[start + i].Character != ' ' || this.cells[start + i].BackColor != 0)
				{
					TerminalCell[] result = new TerminalCell[i + 1];
					Array.Copy(this.cells, start, result, 0, i + 1);
					return result;
				}
			}
			return new TerminalCell[0];
		}

		// Gets a line of the scrollback history.
		TerminalCell[] RDA.BR(int index)
		{
			if (index < 0 || index >= this.history.Count)
				return null;
			
			return this.history[index];
		}
		
		// Appends text of a screen row to the output.
		void RDA.FR(int row, int firstColumn, int length, StringBuilder output)
		{
			lock (this.syncRoot)
			{
				int start = row * this.screenWidth + firstColumn;
				// Copies up to length cells from firstColumn and pads with spaces when the
				// requested length is longer than the remaining columns.
				int columnCount = Math.Min(this.screenWidth - firstColumn, length);
				for (int i = 0; i < columnCount; i++)
				{
					output.Append(this.cells[start + i].Character);
				}
				if (length > columnCount)
					output.Append("".PadRight(length - columnCount, ' '));
			}
		}

		// Scrolls the screen (or the scroll area) by one line.
		// returns true, if the change should be indicated in the output
		bool ScrollScreen()
		{
			// With a restricted scroll area only that area moves up one line, through MT. Nothing
			// enters the history.
			if (this.scrollTop != 0 || this.scrollBottom != this.screenHeight)
			{
				// scroll the scroll area only
				this.owner.MT(0, this.scrollTop + 1, this.screenWidth, this.scrollBottom - this.scrollTop - 1, 0, this.scrollTop);
				return false;
			}
			
			bool indicateOutput = false;
			// Only the main buffer feeds the history. The count comparison detects whether a line
			// was actually stored, which is not the case with a capacity of 0.
			if (this.activeBuffer == FDA.D)
			{
				int count = history.Count;
				this.PutIntoHistory(SnipRow(0));
				if (count != history.Count)
					indicateOutput = true;
			}
			
			this.MoveCells(0, 1, this.screenWidth, this.screenHeight - 1, 0, 0);
			this.EraseCells(0, this.screenHeight - 1, this.screenWidth, 1);
			if (shadow != null)
			{
				this.shadow.SetColor(this.currentForeColor, this.currentBackColor);
				this.shadow.Scroll(1);
			}
			
			// With the output locked, the view stays on the same content: scrollOffset grows with
			// each scrolled line instead of moving the image.
			if (this.forceLock)
			{
				this.scrollOffset++;
				this.MoveSelection(1);
				indicateOutput = false;
			}
			else if (this.scrollOffset == 0)
			{
				this.MoveSelection(1);
				this.ScrollImage(0, 1, this.screenWidth, this.screenHeight - 1, 0, 0);
				this.FillBackground(0, this.screenHeight - 1, this.screenWidth, 1);
				this.NG();
			}
			else
			{
				if (activeBuffer == FDA.D)
				{
					// While scrolled back in the main buffer, the view keeps its content by
					// increasing the offset until it reaches the history capacity. From then on
					// the image scrolls.
					if (this.scrollOffset < this.maxHistorySize)
					{
						this.scrollOffset++;
						indicateOutput = true;
					}
					else
					{
						this.ScrollImage(0, 1, this.screenWidth, this.screenHeight - 1, 0, 0);
					}
				}
				this.MoveSelection(1);
			}
			
			return indicateOutput;
		}
		
		// Clears the screen, optionally saving it into the history or clearing the history.
		void JXO.DJ(DCA flag)
		{
			bool indicateOutput = false;
			lock (this.syncRoot)
			{
				int historyCount = this.history.Count;
				
				// save screen into the history
				if (flag == DCA.O)
				{
					List<TerminalCell[]> tempHistory = new List<TerminalCell[]>();
					// Rows are inserted in reverse so that the bottom row ends up first, matching
					// the history order where entry zero is the newest. Leading empty entries,
					// which are trailing blank rows of the screen, are dropped.
					for (int i = 0; i < this.screenHeight; i++)
						tempHistory.Insert(0, SnipRow(i));
					
					int k = 0;
					while (k < tempHistory.Count && tempHistory[k].Length == 0)
						k++;
					
					tempHistory.RemoveRange(0, k);
					this.PutIntoHistory(tempHistory);
				}

				// move the cursor home and clear the screen
				this.owner.BT(0, 0);
				this.owner.XT(0, 0, this.screenWidth, this.screenHeight);
				
				// clear history
				if (flag == DCA.C)
				{
					this.FinishSelecting();
					this.history.Clear();
					indicateOutput = this.UpdateScroll(0);
				}

				// Any change of the history length is reported as new output.
				indicateOutput |= (historyCount != history.Count);
			}
			
			if (indicateOutput && !this.forceLock)
				this.engine.AJ();
		}
		
		// Switches between the main and alternative screen buffers.
		void JXO.CJ(FDA buffer, bool clearContent)
		{
			bool indicateOutput = false;
			lock (this.syncRoot)
			{
				if (this.activeBuffer == buffer)
					return;
					
				switch (buffer)
				{
					case FDA.D:
					case FDA.C:
						
						this.FinishSelecting();
						
						if (this.scrollOffset != 0)
						{
							this.scrollOffset = 0;
							indicateOutput = true;
						}
						
						if (buffer == FDA.C)
						{
							// Entering the alternative buffer saves the main screen rows on top of
							// the history. Leaving it removes up to screenHeight entries again.
							// This relies on the history keeping those rows in between (see ZR and
							// UpdateSize).
							if (this.history.Count < this.maxHistorySize - 1)
							{
								indicateOutput = true;
							}
							for (int i = 0; i < this.screenHeight; i++)
							{
								this.history.Insert(0, SnipRow(i));
							}
						}
						else
						{
							this.history.RemoveRange(0, Math.Min(this.screenHeight, this.history.Count));
							if (this.history.Count < this.maxHistorySize - 1)
							{
								indicateOutput = true;
							}
						}
						
						// swap buffers
						TerminalCell[] tempCells = this.cells;
						this.cells = this.cells2;
						this.cells2 = tempCells;
						
						this.activeBuffer = buffer;
						
						if (clearContent)
						{
							this.EraseCells(0, 0, this.screenWidth, this.screenHeight);
						}
						
						this.ZG(0, 0, this.screenWidth, this.screenHeight);
						
						if (shadow != null)
						{
							if (clearContent)
							{
								this.shadow.SetColor(this.currentForeColor, this.currentBackColor);
								this.shadow.Clear(0, 0, this.screenWidth, this.screenHeight);
							}
							else
							{
								this.RefreshShadow(0, 0, this.screenWidth, this.screenHeight);
							}
						}
						
						break;
						
					default:
						return;
				}
			}
			if (indicateOutput)
				this.engine.AJ();
		}

		// Gets the x-coordinate of the cursor (0-based)
		int JXO.ST
		{
			get { return this.cursorPosition.X; }
		}
		
		// Gets the x-coordinate of the cursor limited to the last column (0-based)
		int JXO.VT
		{
			get
			{
				lock (this.syncRoot)
				{
					// The X coordinate may equal screenWidth in the pending-wrap state. This
					// property clamps it to the last column.
					return Math.Min(this.cursorPosition.X, this.screenWidth - 1);
				}
			}
		}
		
		// Gets the y-coordinate of the cursor (0-based)
		int JXO.ZT
		{
			get { return this.cursorPosition.Y; }
		}
		
		// Gets or sets whether the cursor is visible.
		bool JXO.GT
		{
			get { return this.cursorVisible; }
			set
			{
				lock (this.syncRoot)
				{
					// A locked cursor is not drawn, so a change while locked only records the new
					// state.
					bool toggle = (this.cursorVisible != value) && !this.forceHide;
					this.cursorVisible = value;
					
					if (toggle)
					{
						this.ZG(this.cursorPosition.X, this.cursorPosition.Y + this.scrollOffset, 1, 1);
					}
				}
			}
		}
		
		// Hides the cursor by redrawing its cell without it.
		void RefreshCursorState()
		{
			if (this.cursorVisible && !this.forceHide)
			{
				if (this.cursorPosition.X < this.screenWidth)
				{
					// Sets forceHide for the duration of one redraw so that ZG paints the cell
					// without the cursor. The cursor is skipped in the pending-wrap column, which
					// has no cell.
					this.forceHide = true;
					this.ZG(this.cursorPosition.X, this.cursorPosition.Y + this.scrollOffset, 1, 1);
					this.forceHide = false;
				}
			}
		}
		
		// Draws the cursor by redrawing its cell.
		public void NG()
		{
			if (this.cursorVisible && !this.forceHide)
				this.ZG(
					this.cursorPosition.X,
					this.cursorPosition.Y + this.scrollOffset,
					1, 1);
		}
		
		// Gets the number of rows.
		public int ET
		{
			get { return this.screenHeight; }
		}

		// Gets the number of columns
		public int NT
		{
			get { return this.screenWidth; }
		}
		
		TerminalCell[] RDA.IR
		{
			get { return this.cells; }
		}

		// Sets the cursor position.
		void JXO.BT(int x, int y)
		{
			lock (this.syncRoot)
			{
				int lastPosX = this.cursorPosition.X, lastPosY = this.cursorPosition.Y;
				// The cursor is clamped into the screen, which also clears any pending-wrap state.
				this.cursorPosition.X = Math.Max(Math.Min(x, this.screenWidth - 1), 0);
				this.cursorPosition.Y = Math.Max(Math.Min(y, this.screenHeight - 1), 0);
				
				if (this.cursorVisible && !this.forceHide)
				{
					this.ZG(lastPosX, lastPosY + scrollOffset, 1, 1);
					this.ZG(this.cursorPosition.X, this.cursorPosition.Y + scrollOffset, 1, 1);
				}
			}
		}

		// Writes a character to output.
		void JXO.FT(char toWrite)
		{
			this.owner.FT(toWrite.ToString());
		}

		// Writes characters to output according to settings in the options object.
		void RDA.FT(string sourceData)
		{
			bool indicateOutput = false;
			lock (this.syncRoot)
			{
				bool autoLockCursor = false;
				
				if (this.cursorVisible)
				{
					// temporarily hide cursor + eliminate excessive updates
					autoLockCursor = !this.forceHide;
				}
				
				int collectionStart = cursorPosition.X;	// start of invalidated area
				int collectionEnd = collectionStart;
				if (!autoLockCursor)
				{
					// Without the cursor, the range starts empty (end below start) and only
					// written cells extend it.
					collectionEnd--;
				}
				
				// cache current settings
				TerminalCell newCell;
				newCell = default(TerminalCell);
				newCell.BackColor = this.currentBackColor;
				newCell.ForeColor = this.currentForeColor;
				newCell.Italic = this.slanted;
				newCell.Underline = this.currentUnderline;
				newCell.Bold = this.weight == IDA.C;
				newCell.Blink = (this.blink != BDA.D);
				
				// write cells
				for (int i = 0; i < sourceData.Length; i++)
				{
					char current = sourceData[i];
					bool lineBreak = false;
					
					// resolve special characters first
					switch (current)
					{
						// backspace and delete
						case '\b':
						case '\u007f':
							
							if (this.cursorPosition.X > 0)
							{
								this.cursorPosition.X--;
								if (current == '\u007f')
								{
									newCell.Character = ' ';
									newCell.IgnoreEndOfLine = false;
									this.cells[this.cursorPosition.Y * this.screenWidth + this.cursorPosition.X] = newCell;
								}

								// The range grows left as backspace moves the cursor back.
								collectionStart = Math.Min(collectionStart, this.cursorPosition.X);
							}
							else if (this.cursorPosition.Y > 0 && this.options.IsBackspaceWrap)
							{
								// Wrapping back to the previous line first redraws what was
								// collected on the current line, since the range only covers one
								// row.
								if (collectionEnd >= collectionStart)
								{
									this.RefreshRow(collectionStart, this.cursorPosition.Y,
									                collectionEnd - collectionStart + 1);
								}
								
								// continue at the end of the prior line
								collectionStart = collectionEnd = this.screenWidth - 1;
								if (!autoLockCursor)
									collectionEnd--;
								
								this.cursorPosition.Y--;
								this.cursorPosition.X = this.screenWidth - 1;
								
								if (current == '\u007f')
								{
									// delete the last character at the end of the line
									newCell.Character = ' ';
									newCell.IgnoreEndOfLine = false;
									this.cells[this.cursorPosition.Y * this.screenWidth +
									           this.cursorPosition.X] = newCell;
								}
							}
							
							continue;
						
						// line feed and carriage return
						case '\n':
						case '\r':
							lineBreak = true;
							break;
						
						// tabulator
						case '\t':
							// X >= screenWidth means the last column was written and a wrap is
							// pending.
							bool pendingWrap = this.cursorPosition.X >= this.screenWidth;
							this.cursorPosition.X = this.GetNextTab();
							if (this.cursorPosition.X >= this.screenWidth)
							{
								if (this.options.IsDosWrap)
								{
									lineBreak = true;
									break;
								}
								
								// Without a pending wrap or without auto-wrap, a tab stops at the
								// last column. With a pending wrap and auto-wrap, a tab that lands
								// exactly on the width is skipped.
								if (!pendingWrap || !this.options.IsAutoWrap)
								{
									this.cursorPosition.X = this.screenWidth - 1;
								}
								else if (this.cursorPosition.X <= this.screenWidth)
								{
									continue;
								}
								else
								{
									lineBreak = true;
									break;
								}
							}
							
							collectionEnd = Math.Max(collectionEnd, this.cursorPosition.X);
							continue;
						
						// ordinary characters
						default:
							
							// other control characters are written as spaces
							if (current < ' ')
							{
								current = ' ';
							}
							
							// Pending wrap: i-- makes the loop handle this character again after
							// the line break.
							if (this.cursorPosition.X >= this.screenWidth)
							{
								// wrap to a new line and write the character again
								i--;
								lineBreak = true;
								break;
							}
							
							newCell.Character = current;
							newCell.IgnoreEndOfLine = false;
							int offset = this.cursorPosition.Y * this.screenWidth + this.cursorPosition.X;
							int oldCollectionEnd = this.cursorPosition.X;
                            // With the cursor visible, the range extends one column past the
                            // written cell to cover the cursor's new cell.
                            if (autoLockCursor)
                            {
                                collectionEnd = Math.Max(collectionEnd, this.cursorPosition.X + 1);
                            }
                            else
                            {
                                // if our character is blank, preserve the original collectionEnd, if its background
                                // color is the same as our, this won't require a refresh
                                if (collectionEnd < oldCollectionEnd)
                                {
                                    // A space written over a space with the same background looks
                                    // the same, so it does not extend the redraw range.
                                    if (current == ' ')
                                    {
                                        TerminalCell matchCell = this.cells[offset];

                                        if (matchCell.Character == current)
                                        {
                                            if (newCell.BackColor == matchCell.BackColor)
                                            {
                                                oldCollectionEnd = collectionEnd;
                                            }
                                        }
                                    }

                                    collectionEnd = oldCollectionEnd;
                                }
                            }

							this.cells[offset] = newCell;
							// X may reach screenWidth here, which is the pending-wrap state. The
							// wrap happens only when the next character arrives, unless DOS wrap
							// is enabled.
							this.cursorPosition.X++;
							
							// resolve end of line (wrap to a new line)
							if (this.cursorPosition.X >= this.screenWidth)
							{
								if (!this.options.IsAutoWrap)
								{
									this.cursorPosition.X = this.screenWidth - 1;
								}
								else if (this.cursorPosition.X > this.screenWidth || this.options.IsDosWrap)
								{
									lineBreak = true;
								}
							}
							
							break;
					}
					
					if (!lineBreak)
						continue;
					
					// a line feed at the end of the line is handled as a wrap
					if (this.cursorPosition.X >= this.screenWidth && current == '\n')
					{
						current = '\0';
					}
					
					// Carriage returns and wraps go to column 0, but only wraps mark the row's
					// last cell as continued. MU and CG rely on that mark.
					if (current != '\n')
					{
						// mark wrapped lines
						if (current != '\r')
						{
							this.cells[this.cursorPosition.Y * this.screenWidth + this.screenWidth - 1].IgnoreEndOfLine = true;
						}
						
						this.cursorPosition.X = 0;
					}
					
					int line = this.cursorPosition.Y;
					
					// A carriage return stays on the same line. Everything else advances one line.
					if (current != '\r')
					{
						int nextLine = line + 1;
						
						// test for scrolling
						if (nextLine == this.scrollBottom)
						{
							if (collectionEnd >= collectionStart)
							{
								this.RefreshRow(collectionStart, line, collectionEnd - collectionStart + 1);
							}
							this.RefreshCursorState();
							
							indicateOutput |= this.ScrollScreen();
							
							// check and tune position
							collectionEnd = collectionStart = this.cursorPosition.X;
							if (!autoLockCursor)
								collectionEnd--;
							
							continue;
						}
						
						// Below a restricted scroll area the cursor stops at the last line instead
						// of scrolling.
						if (nextLine >= this.screenHeight)
						{
							this.cursorPosition.Y = this.screenHeight - 1;
						}
						else
						{
							this.cursorPosition.Y = nextLine;
						}
					}
					
					if (collectionEnd >= collectionStart)
					{
						this.RefreshRow(collectionStart, line, collectionEnd - collectionStart + 1);
					}
					
					collectionEnd = collectionStart = this.cursorPosition.X;
					if (!autoLockCursor)
						collectionEnd--;
				}
				
				if (collectionEnd >= collectionStart)
				{
					this.RefreshRow(collectionStart, this.cursorPosition.Y, collectionEnd - collectionStart + 1);
				}
			}
			
			if (indicateOutput && !this.forceLock)
				this.engine.AJ();
		}
		#endregion
		
		#region Screen rendering
		
		// Renders the current screen into a new image.
		// font - the font to use
		[System.Security.SecuritySafeCritical]
		public Bitmap EG(TerminalFont font)
		{
			lock (this.syncRoot)
			{
				// capture screen
				Bitmap image = new Bitmap(this.screenWidth * font.Width, this.screenHeight * font.Height);
				KXO graphics = KXO.AC(image);
				
				try
				{
					this.ZG(graphics, font, 0, 0, this.screenWidth, this.screenHeight);
				}
				finally
				{
					if (graphics != null)
						graphics.Dispose();
				}
				
				return image;
			}
		}
		
		// Renders a rectangle into the shadow buffer.
		void RefreshShadow(int x, int y, int width, int height)
		{
			if(this.shadow == null)
				return;
			
			// sanity
			if (y < 0 || y >= this.screenHeight || width <= 0 || height <= 0)
				return;
			
			// render line by line
			for (int i = 0; i < height; i++)
				this.RefreshShadow(x, y + i, width);
		}
		
		// Renders a part of a line into the shadow buffer.
		void RefreshShadow(int x, int y, int width)
		{
			if(this.shadow == null)
				return;
			
			// sanity
			if (y < 0 || y >= this.screenHeight || width <= 0)
				return;
			
			if (x + width > this.screenWidth)
				width = this.screenWidth - x;
			
			int fore = -1;
			int back = -1;
			
			StringBuilder accum = new StringBuilder();
			
			int startOffset = y * screenWidth + x;
			for (int i = 0; i < width; i++)
			{
				TerminalCell scratch = this.cells[startOffset];
				
				// flush the buffer when the color changes
				if (fore != scratch.ForeColor || back != scratch.BackColor)
				{
					if (i > 0)
					{
						this.shadow.SetColor(fore, back);
						this.shadow.Write(x, y, accum.ToString());
						x += accum.Length;
						accum.Length = 0;
					}
					
					fore = scratch.ForeColor;
					back = scratch.BackColor;
				}
				
				accum.Append(scratch.Character);
				startOffset++;
			}
			
			this.shadow.SetColor(fore, back);
			this.shadow.Write(x, y, accum.ToString());
		}
		
		// Renders a part of a line into the shadow buffer and the display.
		void RefreshRow(int x, int y, int width)
		{
			if (this.shadow != null)
			{
				this.RefreshShadow(x, y, width);
			}

			if (this.dummyDisplay)
				return;
			
			this.ZG(this.display, this.font, x, y + scrollOffset, width, 1);
		}

		// Renders a block of the display.
		public void ZG(int x, int y, int width, int height)
		{
			if (this.dummyDisplay)
				return;
			
			this.ZG(this.display, this.font, x, y, width, height);
		}
		
		// Renders blocks of the display.
		public void ZG(IEnumerable<Rectangle> rectangles)
		{
			if (this.dummyDisplay)
				return;
			
			foreach (Rectangle rectangle in rectangles)
			{
				this.ZG(this.display, this.font, rectangle.Left, rectangle.Top, rectangle.Width, rectangle.Height);
			}
		}
		
		// Renders a block of the screen into the specified graphics context.
		[System.Security.SecuritySafeCritical]
		public void ZG(KXO graphics, TerminalFont font, int x, int y, int width, int height)
		{
			// sanity checks
			if (graphics.IsDummy)
				return;

			if (font == null)
				throw new InvalidOperationException("Font not specified.");

			lock (this.syncRoot)
			{
				if (this.disposed)
				{
					return;
				}
				
				// Color blocks are rebuilt when the palette or the color scheme has changed since
				// they were created.
				if (this.palette.V != this.savedPaletteVersion || this.options.SchemeVersion != this.savedColorScheme)
				{
					// update palette images
					SetPalette();
				}
				
				// select back color block
				BMO backBlock = this.blocks[0];
				// With a color scheme, the background for empty areas comes from mapping index 0
				// through KC. Only indices below 16 are cached.
				if (this.options.ColorScheme != default(ColorScheme))
				{
					int fontColor = 0;
					int backgroundColor = 0;
					FontStyle thisIsNotFont;
					this.options.KC(this.palette, false, ConsoleUnderline.None, false, false, ref fontColor, ref backgroundColor, out thisIsNotFont);
					
					if (backgroundColor < 16)
					{
						if (this.blocks[backgroundColor] == null)
						{
							this.blocks[backgroundColor] = new BMO(this.palette.GetColor(backgroundColor));
						}
						
						backBlock = this.blocks[backgroundColor];
					}
				}
				
				int lastText = 0;
				BMO textBlockCopy = this.blocks[0];
				int lastBack = 0;
				BMO backBlockCopy = this.blocks[0];

				try
				{
					font.ZC();
					int cellWidth = font.Width, cellHeight = font.Height;

					// Index into the cells array for the first drawn cell. Display row y shows
					// buffer row y - scrollOffset, and a negative index falls into the history.
					// Example: width 80, offset 3, y 0 gives -240, which is history entry (240 -
					// 1) / 80 = 2. Row y 2 gives -80, which is entry 0.
					int cursor = (y - this.scrollOffset) * screenWidth + x;
					int lineScrolled = y;
					for (int i = 0; i < height; i++)
					{
						int columnScrolled = x;
						
						// Rows outside the screen are painted with the background only.
						if (lineScrolled < 0 || lineScrolled >= screenHeight)
						{
							int startPixelY = lineScrolled * cellHeight;

							if (startPixelY >= this.totalHeight) break;
							int endPixelY = startPixelY + cellHeight;

							if (endPixelY >= 0)
							{
								graphics.I(backBlock, columnScrolled * cellWidth, startPixelY, width * cellWidth, cellHeight);
							}
						}
						else
						{
							TerminalCell[] histOut = null;
							if (cursor < 0)
							{
								// the line is in the history
								int histIndex = (-cursor - 1) / screenWidth;
								if (histIndex < this.history.Count)
								{
									histOut = this.history[histIndex];
								}
								else
								{
									// History rows beyond the stored lines are drawn as blanks.
									histOut = new TerminalCell[0];
								}
							}

							// The cursor is drawn only on its display row, shifted by
							// scrollOffset.
							bool relocateCursor = (this.cursorVisible && !this.forceHide)
										&& lineScrolled == this.cursorPosition.Y + this.scrollOffset;

							// selected columns on this line
							int selBegin = screenWidth;
							int selEnd = -1;
							int oldTextRow = lineScrolled - scrollOffset;

							if ((int)this.selectionMode >= 0
							    && this.selectionStart.Y <= oldTextRow
							    && oldTextRow <= this.selectionEnd.Y)
							{
								if (oldTextRow == this.selectionStart.Y || this.selectionMode == TextSelectionMode.Block)
								{
									selBegin = this.selectionStart.X;
								}
								else
								{
									selBegin = 0;
								}
								
								if (oldTextRow == this.selectionEnd.Y || this.selectionMode == TextSelectionMode.Block)
								{
									selEnd = this.selectionEnd.X + 1;
								}
								else
								{
									selEnd = this.screenWidth;
								}
							}
							
							for (int j = 0; j < width; j++)
							{
								// left-of-screen conditions
								if (columnScrolled < 0)
								{
									// erase area on the left
									graphics.I(backBlock, columnScrolled * cellWidth, lineScrolled * cellHeight,
									           Math.Min(width, -columnScrolled) * cellWidth, cellHeight);
									// Skips the columns left of the screen after painting them.
									j = -columnScrolled;
									if (j >= width)
										continue;
								}
								
								// prepare attributes
								FontStyle weightBits = FontStyle.Regular;
								TerminalCell cell;

								if (cursor >= 0)
								{
									// Columns beyond the screen width, including the pending-wrap
									// column, are filled with the background up to the end of the
									// requested width.
									if (columnScrolled >= this.screenWidth)
									{
										graphics.I(backBlock, columnScrolled * cellWidth, lineScrolled * cellHeight, (width - j) * cellWidth, cellHeight);
										continue;
									}
									
									// normal buffer
									cell = this.cells[cursor + j];
									
								}
								else if (columnScrolled >= histOut.Length)
								{
									// history out of bounds
									cell = this.matrixTemplate[0];
								}
								else
								{
									// history
									cell = histOut[columnScrolled];
								}
							
								int foreColor = cell.ForeColor;
								int backColor = cell.BackColor;

								if (this.options.ColorScheme == default(ColorScheme))
								{
									// set effects
									weightBits = this.options.QC(cell.Italic, cell.Underline, cell.Bold, cell.Blink);
								}
								else
								{
									// set complex color & effect sets
									this.options.KC(
										this.palette, cell.Italic, cell.Underline, cell.Bold, cell.Blink,
										ref foreColor, ref backColor, out weightBits);
								}

								// cursor/selection handling
								bool showCursor = false;
								bool showSelection = false;
								if (relocateCursor && columnScrolled == this.cursorPosition.X)
								{
									showCursor = true;
									// The cursor cell gets its colors from the engine.
									this.engine.RJ(ref foreColor, ref backColor);
								}
								else if (columnScrolled >= selBegin && columnScrolled < selEnd)
								{
									// Selected cells swap colors. If the swap still gives equal
									// colors, or a foreground of 7, the background is forced so
									// the selection stays visible.
									int temp = foreColor;
									foreColor = backColor;
									backColor = temp;
									if ((foreColor == backColor))
									{
										backColor = 7;
									}
									else if ((foreColor == 7))
									{
										backColor = 0;
									}
									showSelection = true;
								}
								
								if (lastBack != backColor)
								{
									// Blocks for indices 16 and up are not cached. The previous
									// one is disposed when the color changes, and the last one is
									// disposed in finally.
									if (lastBack >= 16)
									{
										backBlockCopy.Dispose();
									}
									
									if (backColor >= 16)
									{
										backBlockCopy = new BMO(this.palette.GetColor(backColor));
									}
									else
									{
										if (this.blocks[backColor] == null)
										{
											this.blocks[backColor] = new BMO(this.palette.GetColor(backColor));
										}
										
										backBlockCopy = this.blocks[backColor];
									}
									lastBack = backColor;
								}
								
								char text = cell.Character;
								
								// draw runs of spaces as blocks to save time
								// do not draw spaces with underline, etc...
								if (!showCursor && text == ' ' && (weightBits & (FontStyle.Underline | FontStyle.Strikeout)) == 0)
								{
									// Runs of equal spaces are painted as one filled rectangle. A
									// run stops at the screen edge, the end of the requested
									// width, the cursor cell, a selection boundary, or any change
									// of character, underline, blink or background.
									int k = 1;
									for (; (columnScrolled + k < this.screenWidth); k++)
									{
										if (j + k >= width)
											break;
										if (lineScrolled == this.cursorPosition.Y + this.scrollOffset)
										{
											if (columnScrolled + k == this.cursorPosition.X)
												break;
										}
										
										if (showSelection)
										{
											if (columnScrolled + k >= selEnd)
												break;
										}
										else 
										{
											if (columnScrolled + k < selEnd && columnScrolled + k >= selBegin)
												break;
										}

										TerminalCell next;
										if (cursor >= 0)
										{
											next = this.cells[cursor + j + k];
										}
										else if (columnScrolled + k >= histOut.Length)
										{
											next = this.matrixTemplate[0];
										}
										else
										{
											next = histOut[columnScrolled + k];
										}
										
										if (next.Character != text)
											break;
										if (next.Underline != cell.Underline)
											break;
										if (next.Blink != cell.Blink)
											break;
										if (next.BackColor != cell.BackColor)
											break;
									}
									
									graphics.I(backBlockCopy, columnScrolled * cellWidth, lineScrolled * cellHeight, k * cellWidth, cellHeight);

									columnScrolled += k;
									// Together with the loop increment this skips the k cells just
									// painted.
									j += k - 1;
								}
								else
								{
									if (lastText != foreColor)
									{
										if (lastText >= 16)
										{
											textBlockCopy.Dispose();
										}
										
										if (foreColor >= 16)
										{
											textBlockCopy = new BMO(this.palette.GetColor(foreColor));
										}
										else
										{
											if (this.blocks[foreColor] == null)
											{
												this.blocks[foreColor] = new BMO(this.palette.GetColor(foreColor));
											}
											
											textBlockCopy = this.blocks[foreColor];
										}
										lastText = foreColor;
									}
									
									// Disposal may happen while drawing, since the lock is
									// re-entrant for the owning thread only. Drawing stops before
									// touching released brushes.
									if (this.disposed) return;
									
									graphics.B(text, columnScrolled * cellWidth, lineScrolled * cellHeight, font, weightBits, textBlockCopy, backBlockCopy);
									columnScrolled++;
								}			
							}
						}
						
						cursor += screenWidth;
						lineScrolled++;
					}
				} 
				finally
				{
					// Restores the font/graphics state. Uncached color blocks are disposed
					// whatever path left the loop.
					graphics.DC();
					
					if (lastText >= 16)
						textBlockCopy.Dispose();
					if (lastBack >= 16)
						backBlockCopy.Dispose();
				}
			}
		}
		#endregion

		#region Exporting
		
		// Writes a cell array into a stream as plain text.
		void DumpOutput(Stream output, TerminalCell[] sourceBuffer, bool incorporateHistory)
		{
			lock (this.syncRoot)
			{
				if (output == null)
					throw new ArgumentNullException("output");
				
				if (sourceBuffer == null)
					throw new ArgumentNullException("cells");

				StreamWriter writer = new StreamWriter(output);

				// The list is built newest first: history entries, then screen rows inserted in
				// front. It is written from the end, so output runs from the oldest history line
				// down to the last screen row.
				ArrayList lines = new ArrayList();
				if (incorporateHistory)
					lines.AddRange(this.history);

				int charIndex = 0;
				TerminalCell[] currentLine = new TerminalCell[this.screenWidth];

				// fill in lines
				for (int i = 0; i < sourceBuffer.Length; i++)
				{
					if (charIndex >= this.screenWidth)
					{
						// add a line at the end
						lines.Insert(0, currentLine);
						// move to the first column
						charIndex = 0;
						currentLine = new TerminalCell[this.screenWidth];
					}

					// copy one character
					currentLine[charIndex] = sourceBuffer[i];
					charIndex++;
				}
				
				// make sure the last line is written too
				lines.Insert(0, currentLine);

				for (int lineNumber = lines.Count - 1; lineNumber >= 0; lineNumber--)
				{
					TerminalCell[] line = (TerminalCell[])lines[lineNumber];

					// write cells (sanitize control characters first)
					for (int charNumber = 0; charNumber < line.Length; charNumber++)
					{
						char character = line[charNumber].Character;

						// Control characters are written as spaces.
						writer.Write((character < 32) ? ' ' : character);
					}

					// newline
					writer.WriteLine();
				}

				writer.Flush();
			}
		}
		
		// Writes a cell array into a stream as ASCII escape-sequence text.
		void DumpEscaped(Stream output, TerminalCell[] sourceBuffer, bool incorporateHistory, bool isXterm)
		{
			lock (this.syncRoot)
			{
				// check arguments
				if (output == null)
					throw new ArgumentNullException("output");
				
				if (sourceBuffer == null)
					throw new ArgumentNullException("cells");
				
				StreamWriter writer = new StreamWriter(output);
				
				if (isXterm)
				{
					// terminal resolution
					writer.Write("\x001B[{0}$|\x001B[{1}*|", screenWidth, screenHeight);
				}
				
				ArrayList lines = new ArrayList();
				if (incorporateHistory)
					lines.AddRange(this.history);

				// fill in lines
				int charIndex = 0;
				TerminalCell[] currentLine = new TerminalCell[this.screenWidth];
				for (int i = 0; i < sourceBuffer.Length; i++)
				{
					if (charIndex >= this.screenWidth)
					{
						// add a line at the end
						lines.Insert(0, currentLine);
						// move to the first column
						charIndex = 0;
						currentLine = new TerminalCell[this.screenWidth];
					}

					// copy one character
					currentLine[charIndex] = sourceBuffer[i];
					charIndex++;
				}

				// make sure the last line is written too
				lines.Insert(0, currentLine);
				ArrayList parameters = new ArrayList();
				
				// reset color attributes
				int lastBackColor = -1;
				int lastForeColor = -1;
				ConsoleUnderline lastUnderline = ConsoleUnderline.None;

				for (int lineNumber = lines.Count - 1; lineNumber >= 0; lineNumber--)
				{
					TerminalCell[] line = (TerminalCell[])lines[lineNumber];
					
					for (int charNumber = 0; charNumber < line.Length; charNumber++)
					{
						// set color
						if (lastBackColor != line[charNumber].BackColor)
						{
							lastBackColor = line[charNumber].BackColor;
							parameters.Add(TerminalPalette.Z(lastBackColor, false));
						}
						if (lastForeColor != line[charNumber].ForeColor)
						{
							lastForeColor = line[charNumber].ForeColor;
							parameters.Add(TerminalPalette.Z(lastForeColor, true));
						}
						
						// modify underline
						if (lastUnderline != line[charNumber].Underline)
						{
							lastUnderline = line[charNumber].Underline;
							
							switch (lastUnderline)
							{
								case ConsoleUnderline.None:
									parameters.Add(24);
									break;
									
								case ConsoleUnderline.Single:
									parameters.Add(4);
									break;
									
								case ConsoleUnderline.Double:
									parameters.Add(21);
									break;
							}
						}
						
						// output to stream
						if (parameters.Count > 0)
						{
							writer.Write("\x001B[{0}", parameters[0]);

							for (int i = 1; i < parameters.Count; i++)
							{
								writer.Write(";{0}", parameters[i]);
							}

							writer.Write('m');
							parameters.Clear();
						}

						// write character (sanitize control characters)
						char character = line[charNumber].Character;
						writer.Write((character < 32) ? ' ' : character);
					}
					
					// reset colors at the end of line
					if (lineNumber == 0)
					{
						writer.Write("\x001B[m");
					}
					else
					{
						// Every line but the last ends with a reset and CR LF. A non-empty line
						// also gets a backspace before the line break.
						writer.Write("\x001B[m{0}\r\n", line.Length != 0 ? "\x08" : "");
					}
					
					lastBackColor = lastForeColor = -1;
				}

				writer.Flush();
			}
		}
		
		// Writes a cell array into a stream as an HTML document.
		void DumpHtml(Stream output, TerminalCell[] sourceBuffer, bool incorporateHistory)
		{
			lock (this.syncRoot)
			{
				if (output == null)
					throw new ArgumentNullException("output");
				
				if (sourceBuffer == null)
					throw new ArgumentNullException("cells");

				StreamWriter writer = new StreamWriter(output);

				// fill header
				writer.WriteLine(@"<?xml version=""1.0"" encoding=""UTF-8""?>");
				writer.WriteLine(@"<!DOCTYPE html PUBLIC ""-//W3C//DTD XHTML 1.0 Transitional//EN"" ""http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd"">");
				writer.WriteLine(@"<html xmlns=""http://www.w3.org/1999/xhtml"">");
				writer.WriteLine(@"<head>");
				writer.WriteLine(@"<title>Terminal</title>");
				writer.WriteLine(@"</head>");
				writer.WriteLine(@"<body style=""font-family: courier new; font-size: 11pt"">");
				writer.WriteLine();

				ArrayList lines = new ArrayList();
				if (incorporateHistory)
					lines.AddRange(this.history);

				int charIndex = 0;
				TerminalCell[] currentLine = new TerminalCell[this.screenWidth];

				// fill in lines
				for (int i = 0; i < sourceBuffer.Length; i++)
				{
					if (charIndex >= this.screenWidth)
					{
						// add a line at the end
						lines.Insert(0, currentLine);
						// move to the first column
						charIndex = 0;
						currentLine = new TerminalCell[this.screenWidth];
					}

					// copy one character
					currentLine[charIndex] = sourceBuffer[i];
					charIndex++;
				}

				// make sure the last line is written too
				lines.Insert(0, currentLine);

				// set up attributes tracking
				bool firstElement = true;
				// firstElement forces the first cell to open a span and apply its underline. After
				// that, a new span starts only when a color changes.
				int lastBackColor = 0;
				int lastForeColor = 0;
				ConsoleUnderline lastUnderline = ConsoleUnderline.None;

				for (int lineNumber = lines.Count - 1; lineNumber >= 0; lineNumber--)
				{
					TerminalCell[] line = (TerminalCell[])lines[lineNumber];

					for (int charNumber = 0; charNumber < line.Length; charNumber++)
					{
						// set color
						if (lastBackColor != line[charNumber].BackColor ||
						    lastForeColor != line[charNumber].ForeColor ||
						    firstElement)
						{
							lastBackColor = line[charNumber].BackColor;
							lastForeColor = line[charNumber].ForeColor;
							
							// close last style if needed
							if (!firstElement)
							{
								// An open underline is closed before its span, keeping the
								// elements nested.
								if (lastUnderline != ConsoleUnderline.None)
								{
									lastUnderline = ConsoleUnderline.None;
									writer.Write("</u>");
								}

								writer.Write("</span>");
							}
							
							Color foreColor = this.palette.GetColor(lastForeColor);
							Color backColor = this.palette.GetColor(lastBackColor);
							
							writer.Write("<span style=\"background-color: #{0:x2}{1:x2}{2:x2}; color: #{3:x2}{4:x2}{5:x2}\">",
							             backColor.R, backColor.G, backColor.B,
							             foreColor.R, foreColor.G, foreColor.B);
						}

						// modify underline
						if (lastUnderline != line[charNumber].Underline || firstElement)
						{
							// close the last element if needed
							if (!firstElement && lastUnderline != ConsoleUnderline.None)
							{
								writer.Write("</u>");
							}
							
							lastUnderline = line[charNumber].Underline;
							
							if (lastUnderline != ConsoleUnderline.None)
							{
								writer.Write("<u>");
							}
						}
						
						// write character
						char character = line[charNumber].Character;

						// Spaces and control characters become non-breaking spaces, so runs of
						// blanks keep their width. Markup characters are written as numeric
						// references.
						if (character <= ' ')
						{
							writer.Write("&nbsp;");
						}
						else if (character != '<' && character != '>' && character != '&' &&
						    character != '"')
						{
							writer.Write(character);
						}
						else
						{
							// escape the character
							writer.Write("&#{0};", (int)character);
						}

						// remember the first cell was written
						if (firstElement)
							firstElement = false;
					}

					// line break
					writer.WriteLine(@"<br />");
				}

				// fix unclosed span
				writer.WriteLine("</span>");
				
				// end of document
				writer.WriteLine();
				writer.WriteLine(@"</body>");
				writer.WriteLine(@"</html>");

				writer.Flush();
			}
		}

		// Renders the current state into an image and saves it to the specified stream.
		[System.Security.SecuritySafeCritical]
		void DumpImage(Stream output, TerminalFont font, ImageFormat format)
		{
			Bitmap captured = this.EG(font);

			try
			{
				captured.Save(output, format);
			}
			finally
			{
				if (captured != null)
					captured.Dispose();
			}
		}
		
		// Captures the terminal content in the specified format.
		[System.Security.SecuritySafeCritical]
		public void FG(Stream output, TerminalCaptureFormat format, TerminalCaptureOptions options, TerminalFont font, PDA capture)
		{
			lock (this.syncRoot)
			{
				if (output == null)
					throw new ArgumentNullException("output");
				
				TerminalCell[] buffer;
				switch (capture)
				{
					case PDA.D:
						// PDA selects which array to dump, not which buffer is active; cells
						// always holds the active screen.
						buffer = this.cells;
						break;

					case PDA.C:
						buffer = this.cells2;
						break;

					default:
						throw ArgumentExceptionHelper.CY("buffer", capture, "Argument is out of range of valid values.");
				}

				// The cursor is hidden for the capture unless DoNotHideCursor is set. The previous
				// state is restored in finally even if writing fails.
				bool reallyHide = this.forceHide;

				try
				{
					if ((options & TerminalCaptureOptions.DoNotHideCursor) == 0)
					{
						this.forceHide = true;
					}

					bool includeHistory = (options & TerminalCaptureOptions.SaveHistory) != 0;

					switch (format)
					{
						case TerminalCaptureFormat.Html:
							this.DumpHtml(output, buffer, includeHistory);
							break;

						case TerminalCaptureFormat.Text:
							DumpOutput(output, buffer, includeHistory);
							break;

						case TerminalCaptureFormat.Ansi:
							this.DumpEscaped(output, buffer, includeHistory,
							                 (options & TerminalCaptureOptions.SaveTerminalResolution) != 0);
							break;

						case TerminalCaptureFormat.Png:
							this.DumpImage(output, font, ImageFormat.Png);
							break;

						case TerminalCaptureFormat.Jpeg:
							this.DumpImage(output, font, ImageFormat.Jpeg);
							break;

						case TerminalCaptureFormat.Gif:
							this.DumpImage(output, font, ImageFormat.Gif);
							break;

						case TerminalCaptureFormat.Bmp:
							this.DumpImage(output, font, ImageFormat.Bmp);
							break;

						case TerminalCaptureFormat.Tiff:
							this.DumpImage(output, font, ImageFormat.Tiff);
							break;

						default:
							throw ArgumentExceptionHelper.CY("format", format, "Unknown capture format.");
					}
				}
				finally
				{
					this.forceHide = reallyHide;
				}
			}
		}
		#endregion

		void RDA.WQ()
		{
			this.display.WC();
			if (this.shadow != null)
			{
				this.shadow.SetCursorPosition(0, 0, false);
			}
		}

		void RDA.YQ()
		{
			if (this.shadow != null)
			{
				int x = this.cursorPosition.X;
				int y = this.cursorPosition.Y;
				bool visible = this.cursorVisible;
				// In the pending-wrap column there is no cell, so the shadow is given a hidden
				// cursor at the origin.
				if (x >= this.screenWidth)
					visible = false;
				if (!visible)
				{
					x = 0;
					y = 0;
				}
				this.shadow.SetCursorPosition(x, y, visible);
			}
			this.display.YC();
		}
	}
}
