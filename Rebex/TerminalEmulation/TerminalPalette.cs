/*
 * Maps palette indexes 0 to 255 to colors, storing each color as a packed uint with alpha in the
 * top byte, then red, green and blue. Four static 256-entry tables hold the predefined color sets.
 * The four shared read-only instances point straight at those tables, while the public constructor
 * makes a writable private copy of the ANSI table. GetColor unpacks an entry into a
 * System.Drawing.Color, and SetColor packs a Color back into the entry and increments a counter
 * that other code can read to notice edits. GetDefaultColor does not use any table; it turns an
 * index into ANSI SGR color parameter text.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;

namespace Rebex.TerminalEmulation
{
	/// <summary>
	/// Represents a color palette of 256 colors.
	/// </summary>
	[ComVisible(false)]
	public sealed class TerminalPalette
	{
		/// <summary>
		/// Picks which static table the private constructor starts from; any value not named in its
		/// switch falls through to the ANSI table.
		/// </summary>
		private enum TerminalPaletteType { Ansi = 0, Dos = 1, Sco = 2, Pick = 3 };

		#region Hidden

		/// <summary>
		/// Packed ARGB entries laid out as GetColor unpacks them. For read-only instances this is
		/// the shared static table itself, and for writable ones it is a clone, so writes never
		/// reach the static tables.
		/// </summary>
		private uint[] palette;
		/// <summary>
		/// Set only in the constructor. When true, SetColor throws, and the instance keeps
		/// referencing the shared static array without copying it.
		/// </summary>
		private bool readOnly;
		/// <summary>
		/// Raised by one on every successful SetColor, even when the new color equals the old one.
		/// It is never reset, so only a difference between two reads means anything.
		/// </summary>
		private int modificationCount;

		/// <summary>
		/// Entries must stay in the packed layout GetColor expects, with the high byte read as
		/// alpha; every entry here uses 0xFF in that byte, so the colors are fully opaque. Keep
		/// exactly 256 entries, because the index checks allow 0 to 255.
		/// </summary>
		private static uint[] ppAnsi =
			new uint[256]
			{
				0xFF000000, 0xFFBB0000, 0xFF00BB00, 0xFFBBBB00, 0xFF0000BB, 0xFFBB00BB, 0xFF00BBBB, 0xFFBBBBBB, // 00 - 07
				0xFF555555, 0xFFFF5555, 0xFF55FF55, 0xFFFFFF55, 0xFF5555FF, 0xFFFF55FF, 0xFF55FFFF, 0xFFFFFFFF, // 08 - 15

				0xFF000000, 0xFF00005f, 0xFF000087, 0xFF0000af, 0xFF0000d7, 0xFF0000ff, // 16-21
				0xFF005f00, 0xFF005f5f, 0xFF005f87, 0xFF005faf, 0xFF005fd7, 0xFF005fff, // 22-27
				0xFF008700, 0xFF00875f, 0xFF008787, 0xFF0087af, 0xFF0087d7, 0xFF0087ff, // 28-33
				0xFF00af00, 0xFF00af5f, 0xFF00af87, 0xFF00afaf, 0xFF00afd7, 0xFF00afff, // 34-39
				0xFF00d700, 0xFF00d75f, 0xFF00d787, 0xFF00d7af, 0xFF00d7d7, 0xFF00d7ff, // 40-45
				0xFF00ff00, 0xFF00ff5f, 0xFF00ff87, 0xFF00ffaf, 0xFF00ffd7, 0xFF00ffff, // 46-51

				0xFF5f0000, 0xFF5f005f, 0xFF5f0087, 0xFF5f00af, 0xFF5f00d7, 0xFF5f00ff, // 52-57
				0xFF5f5f00, 0xFF5f5f5f, 0xFF5f5f87, 0xFF5f5faf, 0xFF5f5fd7, 0xFF5f5fff, // 58-63
				0xFF5f8700, 0xFF5f875f, 0xFF5f8787, 0xFF5f87af, 0xFF5f87d7, 0xFF5f87ff, // 64-69
				0xFF5faf00, 0xFF5faf5f, 0xFF5faf87, 0xFF5fafaf, 0xFF5fafd7, 0xFF5fafff, // 70-75
				0xFF5fd700, 0xFF5fd75f, 0xFF5fd787, 0xFF5fd7af, 0xFF5fd7d7, 0xFF5fd7ff, // 76-81
				0xFF5fff00, 0xFF5fff5f, 0xFF5fff87, 0xFF5fffaf, 0xFF5fffd7, 0xFF5fffff, // 82-87

				0xFF870000, 0xFF87005f, 0xFF870087, 0xFF8700af, 0xFF8700d7, 0xFF8700ff, // 88-93
				0xFF875f00, 0xFF875f5f, 0xFF875f87, 0xFF875faf, 0xFF875fd7, 0xFF875fff, // 94-99
				0xFF878700, 0xFF87875f, 0xFF878787, 0xFF8787af, 0xFF8787d7, 0xFF8787ff, // 100-105
				0xFF87af00, 0xFF87af5f, 0xFF87af87, 0xFF87afaf, 0xFF87afd7, 0xFF87afff, // 106-111
				0xFF87d700, 0xFF87d75f, 0xFF87d787, 0xFF87d7af, 0xFF87d7d7, 0xFF87d7ff, // 112-117
				0xFF87ff00, 0xFF87ff5f, 0xFF87ff87, 0xFF87ffaf, 0xFF87ffd7, 0xFF87ffff, // 118-123

				0xFFaf0000, 0xFFaf005f, 0xFFaf0087, 0xFFaf00af, 0xFFaf00d7, 0xFFaf00ff, // 124-129
				0xFFaf5f00, 0xFFaf5f5f, 0xFFaf5f87, 0xFFaf5faf, 0xFFaf5fd7, 0xFFaf5fff, // 130-135
				0xFFaf8700, 0xFFaf875f, 0xFFaf8787, 0xFFaf87af, 0xFFaf87d7, 0xFFaf87ff, // 136-141
				0xFFafaf00, 0xFFafaf5f, 0xFFafaf87, 0xFFafafaf, 0xFFafafd7, 0xFFafafff, // 142-147
				0xFFafd700, 0xFFafd75f, 0xFFafd787, 0xFFafd7af, 0xFFafd7d7, 0xFFafd7ff, // 148-153
				0xFFafff00, 0xFFafff5f, 0xFFafff87, 0xFFafffaf, 0xFFafffd7, 0xFFafffff, // 154-159

				0xFFd70000, 0xFFd7005f, 0xFFd70087, 0xFFd700af, 0xFFd700d7, 0xFFd700ff, // 160-165
				0xFFd75f00, 0xFFd75f5f, 0xFFd75f87, 0xFFd75faf, 0xFFd75fd7, 0xFFd75fff, // 166-171
				0xFFd78700, 0xFFd7875f, 0xFFd78787, 0xFFd787af, 0xFFd787d7, 0xFFd787ff, // 172-177
				0xFFd7af00, 0xFFd7af5f, 0xFFd7af87, 0xFFd7afaf, 0xFFd7afd7, 0xFFd7afff, // 178-183
				0xFFd7d700, 0xFFd7d75f, 0xFFd7d787, 0xFFd7d7af, 0xFFd7d7d7, 0xFFd7d7ff, // 184-189
				0xFFd7ff00, 0xFFd7ff5f, 0xFFd7ff87, 0xFFd7ffaf, 0xFFd7ffd7, 0xFFd7ffff, // 190-195

				0xFFff0000, 0xFFff005f, 0xFFff0087, 0xFFff00af, 0xFFff00d7, 0xFFff00ff, // 196-201
				0xFFff5f00, 0xFFff5f5f, 0xFFff5f87, 0xFFff5faf, 0xFFff5fd7, 0xFFff5fff, // 202-207
				0xFFff8700, 0xFFff875f, 0xFFff8787, 0xFFff87af, 0xFFff87d7, 0xFFff87ff, // 208-213
				0xFFffaf00, 0xFFffaf5f, 0xFFffaf87, 0xFFffafaf, 0xFFffafd7, 0xFFffafff, // 214-219
				0xFFffd700, 0xFFffd75f, 0xFFffd787, 0xFFffd7af, 0xFFffd7d7, 0xFFffd7ff, // 220-225
				0xFFffff00, 0xFFffff5f, 0xFFffff87, 0xFFffffaf, 0xFFffffd7, 0xFFffffff, // 226-231

				0xFF080808, 0xFF121212, 0xFF1c1c1c, 0xFF262626, 0xFF303030, 0xFF3a3a3a, // 232-237
				0xFF444444, 0xFF4e4e4e, 0xFF585858, 0xFF626262, 0xFF6c6c6c, 0xFF767676, // 238-243
				0xFF808080, 0xFF8a8a8a, 0xFF949494, 0xFF9e9e9e, 0xFFa8a8a8, 0xFFb2b2b2, // 244-249
				0xFFbcbcbc, 0xFFc6c6c6, 0xFFd0d0d0, 0xFFdadada, 0xFFe4e4e4, 0xFFeeeeee // 250-255

			};

		/// <summary>
		/// Same layout and size rules as the ANSI table. It is selected by TerminalPaletteType.Dos
		/// and exposed through the Dos property.
		/// </summary>
		private static uint[] ppDos =
			new uint[256]
			{
				0xFF000000, 0xFFAA0000, 0xFF00AA00, 0xFFAA5500, 0xFF0000AA, 0xFFAA00AA, 0xFF00AAAA, 0xFFAAAAAA, // 00 - 07
				0xFF555555, 0xFFFF5555, 0xFF55FF55, 0xFFFFFF55, 0xFF5555FF, 0xFFFF55FF, 0xFF55FFFF, 0xFFFFFFFF, // 08 - 15

				0xFF000000, 0xFF00005F, 0xFF000087, 0xFF0000AF, 0xFF0000D7, 0xFF0000FF, // 16-21
				0xFF005F00, 0xFF005F5F, 0xFF005F87, 0xFF005FAF, 0xFF005FD7, 0xFF005FFF, // 22-27
				0xFF008700, 0xFF00875F, 0xFF008787, 0xFF0087AF, 0xFF0087D7, 0xFF0087FF, // 28-33
				0xFF00AF00, 0xFF00AF5F, 0xFF00AF87, 0xFF00AFAF, 0xFF00AFD7, 0xFF00AFFF, // 34-39
				0xFF00D700, 0xFF00D75F, 0xFF00D787, 0xFF00D7AF, 0xFF00D7D7, 0xFF00D7FF, // 40-45
				0xFF00FF00, 0xFF00FF5F, 0xFF00FF87, 0xFF00FFAF, 0xFF00FFD7, 0xFF00FFFF, // 46-51

				0xFF5F0000, 0xFF5F005F, 0xFF5F0087, 0xFF5F00AF, 0xFF5F00D7, 0xFF5F00FF, // 52-57
				0xFF5F5F00, 0xFF5F5F5F, 0xFF5F5F87, 0xFF5F5FAF, 0xFF5F5FD7, 0xFF5F5FFF, // 58-63
				0xFF5F8700, 0xFF5F875F, 0xFF5F8787, 0xFF5F87AF, 0xFF5F87D7, 0xFF5F87FF, // 64-69
				0xFF5FAF00, 0xFF5FAF5F, 0xFF5FAF87, 0xFF5FAFAF, 0xFF5FAFD7, 0xFF5FAFFF, // 70-75
				0xFF5FD700, 0xFF5FD75F, 0xFF5FD787, 0xFF5FD7AF, 0xFF5FD7D7, 0xFF5FD7FF, // 76-81
				0xFF5FFF00, 0xFF5FFF5F, 0xFF5FFF87, 0xFF5FFFAF, 0xFF5FFFD7, 0xFF5FFFFF, // 82-87

				0xFF870000, 0xFF87005F, 0xFF870087, 0xFF8700AF, 0xFF8700D7, 0xFF8700FF, // 88-93
				0xFF875F00, 0xFF875F5F, 0xFF875F87, 0xFF875FAF, 0xFF875FD7, 0xFF875FFF, // 94-99
				0xFF878700, 0xFF87875F, 0xFF878787, 0xFF8787AF, 0xFF8787D7, 0xFF8787FF, // 100-105
				0xFF87AF00, 0xFF87AF5F, 0xFF87AF87, 0xFF87AFAF, 0xFF87AFD7, 0xFF87AFFF, // 106-111
				0xFF87D700, 0xFF87D75F, 0xFF87D787, 0xFF87D7AF, 0xFF87D7D7, 0xFF87D7FF, // 112-117
				0xFF87FF00, 0xFF87FF5F, 0xFF87FF87, 0xFF87FFAF, 0xFF87FFD7, 0xFF87FFFF, // 118-123

				0xFFAF0000, 0xFFAF005F, 0xFFAF0087, 0xFFAF00AF, 0xFFAF00D7, 0xFFAF00FF, // 124-129
				0xFFAF5F00, 0xFFAF5F5F, 0xFFAF5F87, 0xFFAF5FAF, 0xFFAF5FD7, 0xFFAF5FFF, // 130-135
				0xFFAF8700, 0xFFAF875F, 0xFFAF8787, 0xFFAF87AF, 0xFFAF87D7, 0xFFAF87FF, // 136-141
				0xFFAFAF00, 0xFFAFAF5F, 0xFFAFAF87, 0xFFAFAFAF, 0xFFAFAFD7, 0xFFAFAFFF, // 142-147
				0xFFAFD700, 0xFFAFD75F, 0xFFAFD787, 0xFFAFD7AF, 0xFFAFD7D7, 0xFFAFD7FF, // 148-153
				0xFFAFFF00, 0xFFAFFF5F, 0xFFAFFF87, 0xFFAFFFAF, 0xFFAFFFD7, 0xFFAFFFFF, // 154-159

				0xFFD70000, 0xFFD7005F, 0xFFD70087, 0xFFD700AF, 0xFFD700D7, 0xFFD700FF, // 160-165
				0xFFD75F00, 0xFFD75F5F, 0xFFD75F87, 0xFFD75FAF, 0xFFD75FD7, 0xFFD75FFF, // 166-171
				0xFFD78700, 0xFFD7875F, 0xFFD78787, 0xFFD787AF, 0xFFD787D7, 0xFFD787FF, // 172-177
				0xFFD7AF00, 0xFFD7AF5F, 0xFFD7AF87, 0xFFD7AFAF, 0xFFD7AFD7, 0xFFD7AFFF, // 178-183
				0xFFD7D700, 0xFFD7D75F, 0xFFD7D787, 0xFFD7D7AF, 0xFFD7D7D7, 0xFFD7D7FF, // 184-189
				0xFFD7FF00, 0xFFD7FF5F, 0xFFD7FF87, 0xFFD7FFAF, 0xFFD7FFD7, 0xFFD7FFFF, // 190-195

				0xFFFF0000, 0xFFFF005F, 0xFFFF0087, 0xFFFF00AF, 0xFFFF00D7, 0xFFFF00FF, // 196-201
				0xFFFF5F00, 0xFFFF5F5F, 0xFFFF5F87, 0xFFFF5FAF, 0xFFFF5FD7, 0xFFFF5FFF, // 202-207
				0xFFFF8700, 0xFFFF875F, 0xFFFF8787, 0xFFFF87AF, 0xFFFF87D7, 0xFFFF87FF, // 208-213
				0xFFFFAF00, 0xFFFFAF5F, 0xFFFFAF87, 0xFFFFAFAF, 0xFFFFAFD7, 0xFFFFAFFF, // 214-219
				0xFFFFD700, 0xFFFFD75F, 0xFFFFD787, 0xFFFFD7AF, 0xFFFFD7D7, 0xFFFFD7FF, // 220-225
				0xFFFFFF00, 0xFFFFFF5F, 0xFFFFFF87, 0xFFFFFFAF, 0xFFFFFFD7, 0xFFFFFFFF, // 226-231

				0xFF080808, 0xFF121212, 0xFF1C1C1C, 0xFF262626, 0xFF303030, 0xFF3A3A3A, // 232-237
				0xFF444444, 0xFF4E4E4E, 0xFF585858, 0xFF626262, 0xFF6C6C6C, 0xFF767676, // 238-243
				0xFF808080, 0xFF8A8A8A, 0xFF949494, 0xFF9E9E9E, 0xFFA8A8A8, 0xFFB2B2B2, // 244-249
				0xFFBCBCBC, 0xFFC6C6C6, 0xFFD0D0D0, 0xFFDADADA, 0xFFE4E4E4, 0xFFEEEEEE // 250-255
			};

		/// <summary>
		/// Same layout and size rules as the ANSI table. It is selected by TerminalPaletteType.Sco
		/// and exposed through the Sco property.
		/// </summary>
		private static uint[] ppSco =
			new uint[256]
			{
				0xFF000000, 0xFF0000BB, 0xFF00BB00, 0xFF00BBBB, 0xFFBB0000, 0xFFBB00BB, 0xFFBBBB00, 0xFFBBBBBB, // 00 - 07
				0xFF555555, 0xFF5555FF, 0xFF55FF55, 0xFF55FFFF, 0xFFFF5555, 0xFFFF55FF, 0xFFFFFF55, 0xFFFFFFFF, // 08 - 15

				0xFF000000, 0xFF00005F, 0xFF000087, 0xFF0000AF, 0xFF0000D7, 0xFF0000FF, // 16-21
				0xFF005F00, 0xFF005F5F, 0xFF005F87, 0xFF005FAF, 0xFF005FD7, 0xFF005FFF, // 22-27
				0xFF008700, 0xFF00875F, 0xFF008787, 0xFF0087AF, 0xFF0087D7, 0xFF0087FF, // 28-33
				0xFF00AF00, 0xFF00AF5F, 0xFF00AF87, 0xFF00AFAF, 0xFF00AFD7, 0xFF00AFFF, // 34-39
				0xFF00D700, 0xFF00D75F, 0xFF00D787, 0xFF00D7AF, 0xFF00D7D7, 0xFF00D7FF, // 40-45
				0xFF00FF00, 0xFF00FF5F, 0xFF00FF87, 0xFF00FFAF, 0xFF00FFD7, 0xFF00FFFF, // 46-51

				0xFF5F0000, 0xFF5F005F, 0xFF5F0087, 0xFF5F00AF, 0xFF5F00D7, 0xFF5F00FF, // 52-57
				0xFF5F5F00, 0xFF5F5F5F, 0xFF5F5F87, 0xFF5F5FAF, 0xFF5F5FD7, 0xFF5F5FFF, // 58-63
				0xFF5F8700, 0xFF5F875F, 0xFF5F8787, 0xFF5F87AF, 0xFF5F87D7, 0xFF5F87FF, // 64-69
				0xFF5FAF00, 0xFF5FAF5F, 0xFF5FAF87, 0xFF5FAFAF, 0xFF5FAFD7, 0xFF5FAFFF, // 70-75
				0xFF5FD700, 0xFF5FD75F, 0xFF5FD787, 0xFF5FD7AF, 0xFF5FD7D7, 0xFF5FD7FF, // 76-81
				0xFF5FFF00, 0xFF5FFF5F, 0xFF5FFF87, 0xFF5FFFAF, 0xFF5FFFD7, 0xFF5FFFFF, // 82-87

				0xFF870000, 0xFF87005F, 0xFF870087, 0xFF8700AF, 0xFF8700D7, 0xFF8700FF, // 88-93
				0xFF875F00, 0xFF875F5F, 0xFF875F87, 0xFF875FAF, 0xFF875FD7, 0xFF875FFF, // 94-99
				0xFF878700, 0xFF87875F, 0xFF878787, 0xFF8787AF, 0xFF8787D7, 0xFF8787FF, // 100-105
				0xFF87AF00, 0xFF87AF5F, 0xFF87AF87, 0xFF87AFAF, 0xFF87AFD7, 0xFF87AFFF, // 106-111
				0xFF87D700, 0xFF87D75F, 0xFF87D787, 0xFF87D7AF, 0xFF87D7D7, 0xFF87D7FF, // 112-117
				0xFF87FF00, 0xFF87FF5F, 0xFF87FF87, 0xFF87FFAF, 0xFF87FFD7, 0xFF87FFFF, // 118-123

				0xFFAF0000, 0xFFAF005F, 0xFFAF0087, 0xFFAF00AF, 0xFFAF00D7, 0xFFAF00FF, // 124-129
				0xFFAF5F00, 0xFFAF5F5F, 0xFFAF5F87, 0xFFAF5FAF, 0xFFAF5FD7, 0xFFAF5FFF, // 130-135
				0xFFAF8700, 0xFFAF875F, 0xFFAF8787, 0xFFAF87AF, 0xFFAF87D7, 0xFFAF87FF, // 136-141
				0xFFAFAF00, 0xFFAFAF5F, 0xFFAFAF87, 0xFFAFAFAF, 0xFFAFAFD7, 0xFFAFAFFF, // 142-147
				0xFFAFD700, 0xFFAFD75F, 0xFFAFD787, 0xFFAFD7AF, 0xFFAFD7D7, 0xFFAFD7FF, // 148-153
				0xFFAFFF00, 0xFFAFFF5F, 0xFFAFFF87, 0xFFAFFFAF, 0xFFAFFFD7, 0xFFAFFFFF, // 154-159

				0xFFD70000, 0xFFD7005F, 0xFFD70087, 0xFFD700AF, 0xFFD700D7, 0xFFD700FF, // 160-165
				0xFFD75F00, 0xFFD75F5F, 0xFFD75F87, 0xFFD75FAF, 0xFFD75FD7, 0xFFD75FFF, // 166-171
				0xFFD78700, 0xFFD7875F, 0xFFD78787, 0xFFD787AF, 0xFFD787D7, 0xFFD787FF, // 172-177
				0xFFD7AF00, 0xFFD7AF5F, 0xFFD7AF87, 0xFFD7AFAF, 0xFFD7AFD7, 0xFFD7AFFF, // 178-183
				0xFFD7D700, 0xFFD7D75F, 0xFFD7D787, 0xFFD7D7AF, 0xFFD7D7D7, 0xFFD7D7FF, // 184-189
				0xFFD7FF00, 0xFFD7FF5F, 0xFFD7FF87, 0xFFD7FFAF, 0xFFD7FFD7, 0xFFD7FFFF, // 190-195

				0xFFFF0000, 0xFFFF005F, 0xFFFF0087, 0xFFFF00AF, 0xFFFF00D7, 0xFFFF00FF, // 196-201
				0xFFFF5F00, 0xFFFF5F5F, 0xFFFF5F87, 0xFFFF5FAF, 0xFFFF5FD7, 0xFFFF5FFF, // 202-207
				0xFFFF8700, 0xFFFF875F, 0xFFFF8787, 0xFFFF87AF, 0xFFFF87D7, 0xFFFF87FF, // 208-213
				0xFFFFAF00, 0xFFFFAF5F, 0xFFFFAF87, 0xFFFFAFAF, 0xFFFFAFD7, 0xFFFFAFFF, // 214-219
				0xFFFFD700, 0xFFFFD75F, 0xFFFFD787, 0xFFFFD7AF, 0xFFFFD7D7, 0xFFFFD7FF, // 220-225
				0xFFFFFF00, 0xFFFFFF5F, 0xFFFFFF87, 0xFFFFFFAF, 0xFFFFFFD7, 0xFFFFFFFF, // 226-231

				0xFF080808, 0xFF121212, 0xFF1C1C1C, 0xFF262626, 0xFF303030, 0xFF3A3A3A, // 232-237
				0xFF444444, 0xFF4E4E4E, 0xFF585858, 0xFF626262, 0xFF6C6C6C, 0xFF767676, // 238-243
				0xFF808080, 0xFF8A8A8A, 0xFF949494, 0xFF9E9E9E, 0xFFA8A8A8, 0xFFB2B2B2, // 244-249
				0xFFBCBCBC, 0xFFC6C6C6, 0xFFD0D0D0, 0xFFDADADA, 0xFFE4E4E4, 0xFFEEEEEE // 250-255
			};

		/// <summary>
		/// Same layout and size rules as the ANSI table. It is selected by TerminalPaletteType.Pick
		/// and exposed through the Pick property.
		/// </summary>
		private static uint[] ppPick =
			new uint[256]
			{
				0xFF000000, 0xFF0000AA, 0xFF00AA00, 0xFF00AAAA, 0xFFAA0000, 0xFFAA00AA, 0xFFAAAA00, 0xFFAAAAAA, // 00 - 07
				0xFF555555, 0xFF5555FF, 0xFF55FF55, 0xFF55FFFF, 0xFFFF5555, 0xFFFF55FF, 0xFFFFFF55, 0xFFFFFFFF, // 08 - 15

				0xFF000000, 0xFF00005F, 0xFF000087, 0xFF0000AF, 0xFF0000D7, 0xFF0000FF, // 16-21
				0xFF005F00, 0xFF005F5F, 0xFF005F87, 0xFF005FAF, 0xFF005FD7, 0xFF005FFF, // 22-27
				0xFF008700, 0xFF00875F, 0xFF008787, 0xFF0087AF, 0xFF0087D7, 0xFF0087FF, // 28-33
				0xFF00AF00, 0xFF00AF5F, 0xFF00AF87, 0xFF00AFAF, 0xFF00AFD7, 0xFF00AFFF, // 34-39
				0xFF00D700, 0xFF00D75F, 0xFF00D787, 0xFF00D7AF, 0xFF00D7D7, 0xFF00D7FF, // 40-45
				0xFF00FF00, 0xFF00FF5F, 0xFF00FF87, 0xFF00FFAF, 0xFF00FFD7, 0xFF00FFFF, // 46-51

				0xFF5F0000, 0xFF5F005F, 0xFF5F0087, 0xFF5F00AF, 0xFF5F00D7, 0xFF5F00FF, // 52-57
				0xFF5F5F00, 0xFF5F5F5F, 0xFF5F5F87, 0xFF5F5FAF, 0xFF5F5FD7, 0xFF5F5FFF, // 58-63
				0xFF5F8700, 0xFF5F875F, 0xFF5F8787, 0xFF5F87AF, 0xFF5F87D7, 0xFF5F87FF, // 64-69
				0xFF5FAF00, 0xFF5FAF5F, 0xFF5FAF87, 0xFF5FAFAF, 0xFF5FAFD7, 0xFF5FAFFF, // 70-75
				0xFF5FD700, 0xFF5FD75F, 0xFF5FD787, 0xFF5FD7AF, 0xFF5FD7D7, 0xFF5FD7FF, // 76-81
				0xFF5FFF00, 0xFF5FFF5F, 0xFF5FFF87, 0xFF5FFFAF, 0xFF5FFFD7, 0xFF5FFFFF, // 82-87

				0xFF870000, 0xFF87005F, 0xFF870087, 0xFF8700AF, 0xFF8700D7, 0xFF8700FF, // 88-93
				0xFF875F00, 0xFF875F5F, 0xFF875F87, 0xFF875FAF, 0xFF875FD7, 0xFF875FFF, // 94-99
				0xFF878700, 0xFF87875F, 0xFF878787, 0xFF8787AF, 0xFF8787D7, 0xFF8787FF, // 100-105
				0xFF87AF00, 0xFF87AF5F, 0xFF87AF87, 0xFF87AFAF, 0xFF87AFD7, 0xFF87AFFF, // 106-111
				0xFF87D700, 0xFF87D75F, 0xFF87D787, 0xFF87D7AF, 0xFF87D7D7, 0xFF87D7FF, // 112-117
				0xFF87FF00, 0xFF87FF5F, 0xFF87FF87, 0xFF87FFAF, 0xFF87FFD7, 0xFF87FFFF, // 118-123

				0xFFAF0000, 0xFFAF005F, 0xFFAF0087, 0xFFAF00AF, 0xFFAF00D7, 0xFFAF00FF, // 124-129
				0xFFAF5F00, 0xFFAF5F5F, 0xFFAF5F87, 0xFFAF5FAF, 0xFFAF5FD7, 0xFFAF5FFF, // 130-135
				0xFFAF8700, 0xFFAF875F, 0xFFAF8787, 0xFFAF87AF, 0xFFAF87D7, 0xFFAF87FF, // 136-141
				0xFFAFAF00, 0xFFAFAF5F, 0xFFAFAF87, 0xFFAFAFAF, 0xFFAFAFD7, 0xFFAFAFFF, // 142-147
				0xFFAFD700, 0xFFAFD75F, 0xFFAFD787, 0xFFAFD7AF, 0xFFAFD7D7, 0xFFAFD7FF, // 148-153
				0xFFAFFF00, 0xFFAFFF5F, 0xFFAFFF87, 0xFFAFFFAF, 0xFFAFFFD7, 0xFFAFFFFF, // 154-159

				0xFFD70000, 0xFFD7005F, 0xFFD70087, 0xFFD700AF, 0xFFD700D7, 0xFFD700FF, // 160-165
				0xFFD75F00, 0xFFD75F5F, 0xFFD75F87, 0xFFD75FAF, 0xFFD75FD7, 0xFFD75FFF, // 166-171
				0xFFD78700, 0xFFD7875F, 0xFFD78787, 0xFFD787AF, 0xFFD787D7, 0xFFD787FF, // 172-177
				0xFFD7AF00, 0xFFD7AF5F, 0xFFD7AF87, 0xFFD7AFAF, 0xFFD7AFD7, 0xFFD7AFFF, // 178-183
				0xFFD7D700, 0xFFD7D75F, 0xFFD7D787, 0xFFD7D7AF, 0xFFD7D7D7, 0xFFD7D7FF, // 184-189
				0xFFD7FF00, 0xFFD7FF5F, 0xFFD7FF87, 0xFFD7FFAF, 0xFFD7FFD7, 0xFFD7FFFF, // 190-195

				0xFFFF0000, 0xFFFF005F, 0xFFFF0087, 0xFFFF00AF, 0xFFFF00D7, 0xFFFF00FF, // 196-201
				0xFFFF5F00, 0xFFFF5F5F, 0xFFFF5F87, 0xFFFF5FAF, 0xFFFF5FD7, 0xFFFF5FFF, // 202-207
				0xFFFF8700, 0xFFFF875F, 0xFFFF8787, 0xFFFF87AF, 0xFFFF87D7, 0xFFFF87FF, // 208-213
				0xFFFFAF00, 0xFFFFAF5F, 0xFFFFAF87, 0xFFFFAFAF, 0xFFFFAFD7, 0xFFFFAFFF, // 214-219
				0xFFFFD700, 0xFFFFD75F, 0xFFFFD787, 0xFFFFD7AF, 0xFFFFD7D7, 0xFFFFD7FF, // 220-225
				0xFFFFFF00, 0xFFFFFF5F, 0xFFFFFF87, 0xFFFFFFAF, 0xFFFFFFD7, 0xFFFFFFFF, // 226-231

				0xFF080808, 0xFF121212, 0xFF1C1C1C, 0xFF262626, 0xFF303030, 0xFF3A3A3A, // 232-237
				0xFF444444, 0xFF4E4E4E, 0xFF585858, 0xFF626262, 0xFF6C6C6C, 0xFF767676, // 238-243
				0xFF808080, 0xFF8A8A8A, 0xFF949494, 0xFF9E9E9E, 0xFFA8A8A8, 0xFFB2B2B2, // 244-249
				0xFFBCBCBC, 0xFFC6C6C6, 0xFFD0D0D0, 0xFFDADADA, 0xFFE4E4E4, 0xFFEEEEEE // 250-255
			};

		/// <summary>
		/// Static initializers run in textual order, so these instances must stay below the four
		/// table fields. Placed above them, the constructor would read null tables, and the
		/// read-only instances would keep a null palette that fails on the first GetColor.
		/// </summary>
		private static readonly TerminalPalette defaultAnsi = new TerminalPalette(TerminalPaletteType.Ansi, true);
		private static readonly TerminalPalette defaultDos = new TerminalPalette(TerminalPaletteType.Dos, true);
		private static readonly TerminalPalette defaultSco = new TerminalPalette(TerminalPaletteType.Sco, true);
		private static readonly TerminalPalette defaultPick = new TerminalPalette(TerminalPaletteType.Pick, true);

		/// <summary>
		/// The only public way to get an editable palette. It always starts as a private copy of
		/// the ANSI colors, which SetColor can then change one index at a time.
		/// </summary>
		public TerminalPalette() : this(TerminalPaletteType.Ansi, false)
		{
		}

		/// <summary>
		/// Chooses the source table first and copies it only afterwards, and only for writable
		/// instances; read-only instances share the static array with no allocation.
		/// </summary>
		private TerminalPalette(TerminalPaletteType type, bool readOnly)
		{
			this.readOnly = readOnly;
			// Dos, Sco and Pick map to their own tables. Ansi, and any other value, takes the
			// default branch.
			switch (type)
			{
				case TerminalPaletteType.Dos:
					palette = ppDos;
					break;
				case TerminalPaletteType.Sco:
					palette = ppSco;
					break;
				case TerminalPaletteType.Pick:
					palette = ppPick;
					break;
				default:
					palette = ppAnsi;
					break;
			}
			// Cloning here is what keeps SetColor on a writable instance from changing the shared
			// tables, and with them every predefined palette.
			if (!this.readOnly)
			{
				// Array.Clone makes a shallow copy, which for a uint array is a full copy of the
				// values.
				palette = (uint[]) palette.Clone();
			}
		}
		#endregion

		/// <summary>
		/// Gets the predefined ANSI color palette.
		/// </summary>
		/// <value>The ANSI color palette.</value>
		public static TerminalPalette Ansi
		{
			// Every call returns the same shared object. Because it was built read-only, SetColor
			// on it throws; to get editable colors, create a palette with the public constructor.
			get { return defaultAnsi; }
		}

		/// <summary>
		/// Gets the predefined DOS color palette.
		/// </summary>
		/// <value>The DOS color palette.</value>
		public static TerminalPalette Dos
		{
			// Returns the shared read-only DOS instance; SetColor on it throws.
			get { return defaultDos; }
		}

		/// <summary>
		/// Gets the predefined SCO color palette.
		/// </summary>
		/// <value>The SCO color palette.</value>
		public static TerminalPalette Sco
		{
			// Returns the shared read-only SCO instance; SetColor on it throws.
			get { return defaultSco; }
		}

		/// <summary>
		/// Gets the predefined Pick color palette.
		/// </summary>
		/// <value>The Pick color palette.</value>
		public static TerminalPalette Pick
		{
			// Returns the shared read-only Pick instance; SetColor on it throws.
			get { return defaultPick; }
		}

		/// <summary>
		/// Gets color at a specified index.
		/// </summary>
		/// <param name="index">A 0-based index of the color in the palette (0-255). </param>
		/// <returns>Color in the specified index.</returns>
		/// <exception cref="System.ArgumentOutOfRangeException">If the specified index argument is out of range values.</exception>
		public Color this[int index]
		{
			// Read-only indexer that passes straight to GetColor, so it has the same range check.
			// Writes must go through SetColor.
			get { return GetColor(index); }
		}

		/// <summary>
		/// Returns a <see cref="System.Drawing.Color"/> structure that represents the color at the specified palette index.
		/// </summary>
		/// <param name="index">A 0-based index of the color in the palette (0-255). </param>
		/// <returns>Color in the specified index.</returns>
		/// <exception cref="System.ArgumentOutOfRangeException">If the specified index argument is out of range values.</exception>
		public Color GetColor(int index)
		{
			// The check runs before the array access, so an out-of-range index raises the palette
			// range message rather than an array-indexing exception.
			if (index < 0 || index >= 256)
			{
				throw Tools.CreateOutOfRangeException("index", index, TerminalMessages.PaletteIndexOutOfRange);
			}

			// Unpacks by shifting and masking. For example, 0xFF123456 gives A=0xFF, R=0x12,
			// G=0x34 and B=0x56.
			uint u = palette[index];
			byte a = (byte) (u >> 24);
			byte r = (byte) ((u >> 16) & 0xFF);
			byte g = (byte) ((u >> 8) & 0xFF);
			byte b = (byte) (u & 0xFF);

			// A new Color is built from the four bytes on each call; no Color objects are stored.
			var color = Color.FromArgb(a, r, g, b);
			return color;
		}

		/// <summary>
		/// Sets the specified color at the specified palette index.
		/// </summary>
		/// <param name="index">A 0-based index of the color in the palette (0-255). </param>
		/// <param name="color">The new color value.</param>
		/// <exception cref="TerminalException">If trying to set color in the read-only palette.</exception>
		/// <exception cref="System.ArgumentOutOfRangeException">If the specified index argument is out of range values.</exception>
		public void SetColor(int index, Color color)
		{
			// Checked before the read-only flag, so a bad index on a read-only palette reports the
			// range error, not the read-only one.
			if (index < 0 || index >= 256)
			{
				throw Tools.CreateOutOfRangeException("index", index, TerminalMessages.PaletteIndexOutOfRange);
			}
			// Read-only palettes share the static tables, so this check is what protects the
			// predefined colors from being changed.
			if (readOnly)
			{
				throw new TerminalException(
					TerminalExceptionStatus.OperationFailure,
					TerminalMessages.ReadOnlyPalette);
			}
			// The reverse of GetColor's unpacking. The four byte fields do not overlap, so adding
			// them gives the same result as a bitwise OR; for example, A=0xFF, R=0x12, G=0x34,
			// B=0x56 gives 0xFF123456.
			uint u = ((uint) color.R << 16) + ((uint) color.G << 8) + color.B + (((uint) color.A) << 24);
			palette[index] = u;
			// Incremented only after the store succeeds, so a call that throws leaves the counter
			// unchanged.
			modificationCount++;
		}

		/// <summary>
		/// Exposes the edit counter; comparing two reads tells whether any SetColor happened in
		/// between.
		/// </summary>
		internal int ModificationCount
		{
			get { return modificationCount; }
		}

		/// <summary>
		/// Builds SGR color parameter text from the index alone, using a different form for each of
		/// three index ranges; fore chooses foreground codes, and false chooses background codes.
		/// </summary>
		internal static string GetDefaultColor(int color, bool fore)
		{
			// Indexes below 8 use the base codes: 30 plus the index for foreground and 40 plus the
			// index for background. For example, index 3 gives "33" or "43".
			if (color < 8)
			{
				int paletteIndex = color + (fore ? 30 : 40);
				return paletteIndex.ToString(CultureInfo.InvariantCulture);
			}
			// Indexes 8 to 15 use the bright codes: 90 or 100 plus (index - 8). For example, index
			// 9 gives "91" for foreground or "101" for background.
			if (color < 16)
			{
				return (color - 8 + (fore ? 90 : 100)).ToString(CultureInfo.InvariantCulture);
			}
			// Indexes 16 and up use the extended form. For example, index 200 gives "38;5;200" for
			// foreground or "48;5;200" for background.
			return (fore ? "38" : "48") + ";5;" + color;
		}
	}
}
