using System;
using System.Collections.Generic;
using System.IO;

namespace Rebex.IO
{
	/// <summary>
	/// Base class to represent Compound File Storage implementations.
	/// </summary>
	internal abstract class CompoundFileStorage : IDisposable
	{
		#region const

		// Compound file signature.
		internal const long Signature = unchecked((long)0xE11AB1A1E011CFD0);

		// Special sector number 0xFFFFFFFF.
		internal const Int32 FreeSector = -1;
		// Special sector number 0xFFFFFFFE.
		internal const Int32 EndOfChain = -2;
		// Special SAT number that specifies a sector that contain SAT(0XFFFFFFFD).
		internal const Int32 SatSector = -3;
		// Special SAT number that specifies a sector that contain MSAT.
		internal const Int32 MsatSector = -4;
		// File name delimiter
		internal const char PathSeparator = '/';

		#endregion

		// whether the underlying stream is closed on dispose
		private bool closeStream;

		#region Abstract Fields

		// stream that is used to access compound file
		internal abstract Stream BaseStream { get; }
		// compound file header
		internal abstract CompoundFileEntryStream Header { get; }
		// entry table (flat tree)
		internal abstract Dictionary<string, CompoundFileEntry> Entries { get; }
		// root entry
		internal abstract CompoundFileEntry RootEntry { get; }
		// SAT chain
		internal abstract List<int> Sat { get; }
		// MSAT chain
		internal abstract List<int> Msat { get; }
		// SAT indexes(numbers) array
		internal abstract List<int> SatSectors { get; }
		// calculated header size
		internal abstract long HeaderSize { get; }
		// padding after header
		internal abstract int HeaderPadding { get; }
		// number of entries per sector
		internal abstract int EntriesPerSector { get; }
		// shift that converts a sector number into a byte offset
		internal abstract int SectorShift { get; }
		internal abstract int MsatBlockCount { get; }
		// shift that converts a mini sector number into a byte offset
		internal abstract int MiniSectorShift { get; }
		internal abstract int MiniSectorSize { get; }
		// index in the SAT chain of the first MSAT sector
		internal abstract int FirstMsatIndex { get; set; }

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes the storage for a disk file.
		/// </summary>
		/// <param name="filePath">File name.</param>
		/// <exception cref="ArgumentNullException"><paramref name="filePath"/> is null.</exception>
		protected CompoundFileStorage(string filePath)
		{
			if (filePath == null)
				throw new ArgumentNullException("filePath", "Path cannot be null.");

			// A storage opened from a path owns its stream, so Dispose closes it.
			this.closeStream = true;
		}

		/// <summary>
		/// Initializes the storage for a stream.
		/// </summary>
		/// <param name="fileStream">Stream to be opened.</param>
		/// <param name="leaveOpen">Whether or not to leave the stream open on object close.</param>
		/// <exception cref="ArgumentNullException"><paramref name="fileStream"/> is null.</exception>
		/// <exception cref="NotSupportedException"><paramref name="fileStream"/> is not seekable.</exception>
		protected CompoundFileStorage(Stream fileStream, bool leaveOpen)
		{
			if (fileStream == null)
				throw new ArgumentNullException("fileStream", "Stream cannot be null.");
			// Sector reads use computed absolute positions, so a forward-only stream is rejected
			// before any state is set.
			if (!fileStream.CanSeek)
				throw new NotSupportedException("Only seekable streams are supported.");

			// With leaveOpen the caller keeps ownership, and Dispose leaves the stream open.
			this.closeStream = !leaveOpen;
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Get file header(Compound file header).
		/// </summary>
		/// <param name="path">Path to make file object from.</param>
		/// <returns>File header.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="path"/> is null.</exception>
		/// <exception cref="InvalidOperationException">Specified path not found.</exception>
		public CompoundFileEntryStream GetHeader(string path)
		{
			// Passing true turns a missing path into InvalidOperationException instead of a null
			// dereference on the next line.
			var entry = GetEntry(path, true);

			return entry.GetData();
		}

		/// <summary>
		/// List subentries of an entry.
		/// </summary>
		/// <param name="path">Path to make file object from.</param>
		/// <returns>List of subentries.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="path"/> is null.</exception>
		/// <exception cref="InvalidOperationException">Specified path not found.</exception>
		public CompoundFileEntry[] GetEntries(string path)
		{
			var entry = GetEntry(path, true);

			return entry.GetChildren();
		}

		/// <summary>
		/// Fetch directory entry matching <paramref name="path"/>.
		/// </summary>
		/// <param name="path">Path to fetch from.</param>
		/// <returns>Matched directory entry or <c>null</c> if not found.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="path"/> is null.</exception>
		public CompoundFileEntry GetEntry(string path)
		{
			// Unlike GetHeader and GetEntries, a missing path yields null here.
			return GetEntry(path, false);
		}

		#endregion

		#region Indexers

		/// <summary>
		/// Fetch directory entry matching <paramref name="path"/>.
		/// </summary>
		/// <param name="path">Path to fetch from.</param>
		/// <returns>Matched directory entry or <c>null</c> if not found.</returns>
		/// <exception cref="ArgumentNullException"><paramref name="path"/> is null.</exception>
		public CompoundFileEntry this[string path]
		{
			get { return GetEntry(path); }
		}

		#endregion

		#region Internal methods

		/// <summary>
		/// Outer separators are trimmed first, so "/a/b/" and "a/b" find the same key, and "" or
		/// "/" give the root. Inner doubled separators are kept, so "a//b" is a different key.
		/// </summary>
		internal CompoundFileEntry GetEntry(string path, bool throwOnNotFound)
		{
			if (path == null)
				throw new ArgumentNullException("path", "Path cannot be null.");

			// normalize directory path
			path = CompoundFileStorage.NormalizePath(path);

			// request for root entry?
			if (path.Length == 0)
				return this.RootEntry;

			// fetch the entry
			CompoundFileEntry result;
			// Entries must be keyed by the normalized full path.
			if (this.Entries.TryGetValue(path, out result))
				return result;

			// throw not found?
			if (throwOnNotFound)
				throw new InvalidOperationException("Specified path not found.");

			// not found
			return null;
		}

		/// <summary>
		/// Calculate physical reading position of MAIN sectors on stream.
		/// </summary>
		/// <param name="sector">Sector number.</param>
		/// <returns>Stream position.</returns>
		internal long GetSectorPosition(int sector)
		{
			// Example: header 512, padding 0, shift 9, sector 3 gives 512 + 1536 = 2048. The shift
			// is done in int, so it holds only while sector << SectorShift stays below 2^31.
			return this.HeaderSize + this.HeaderPadding + (sector << this.SectorShift);
		}

		/// <summary>
		/// Calculate physical reading position of SECONDARY sectors on stream.
		/// </summary>
		/// <param name="sector">Sector number.</param>
		/// <returns>Stream position.</returns>
		internal long GetMiniSectorPosition(int sector)
		{
			// No header or padding is added, unlike GetSectorPosition. Example: shift 6, sector 5
			// gives 320.
			return sector << this.MiniSectorShift;
		}

		#endregion

		#region Private helpers

		/// <summary>
		/// MSAT management during write.
		/// </summary>
		/// <param name="sector">Specifies an sector's index that contains an SAT</param>
		internal void AddMsatSector(int sector)
		{
			// Order matters: the n-th MSAT entry names the n-th SAT sector.
			this.Msat.Add(sector);
		}

		/// <summary>
		/// SAT management during write: adds <paramref name="sector"/> to <see cref="Sat"/>
		/// and reserves SAT and MSAT sector entries as the chain grows.
		/// </summary>
		/// <param name="sector">Sector number.</param>
		internal void AddSatSector(int sector)
		{
			this.Sat.Add(sector);
			// The mask needs EntriesPerSector to be a power of two. With 128 it fires at Count 1,
			// 129, 257 and so on, and reserves the next slot for the SAT sector that covers the
			// block. The markers count toward Count too.
			if ((this.Sat.Count & this.EntriesPerSector-1)==1)
			{
				SatSectors.Add(this.Sat.Count);
				this.Sat.Add(SatSector);
				
				// The header holds 109 SAT sector numbers. After that, each MSAT sector holds
				// EntriesPerSector - 1 of them, because its last entry links to the next MSAT
				// sector.
				if (this.SatSectors.Count > 109)
				{
					if ((this.SatSectors.Count - 109)%(this.EntriesPerSector - 1) == 1)
					{
						// remember position of the first MSAT sector
						if (this.SatSectors.Count == 110)
						{
							// Records the index where the MSAT marker is about to be added, which
							// is Count before the Add.
							this.FirstMsatIndex = this.Sat.Count;
						}
						this.Sat.Add(MsatSector);
					}
				}
			}
		}

		internal static string NormalizePath(string path)
		{
			// Trim removes every leading and trailing separator, e.g. "//a/b/" becomes "a/b".
			return path.Trim(CompoundFileStorage.PathSeparator);
		}

		/// <summary>
		/// Both arguments must be non-null. The result has exactly one separator at the join.
		/// </summary>
		internal static string CombinePath(string srcDir, string relPath)
		{
			// source directory is empty?
			if (srcDir.Length == 0)
				return relPath;

			// relative path is empty?
			if (relPath.Length == 0)
				return srcDir;

			// Both strings are non-empty at this point, so indexing is in range.
			var dirEndsWithSep = srcDir[srcDir.Length - 1] == CompoundFileStorage.PathSeparator;
			var pathStartsWithSep = relPath[0] == CompoundFileStorage.PathSeparator;

			// dirEndsWithSep pathStartsWithSep | result
			//         0                0            src + / + path
			//         0                1            src + path
			//         1                0            src + path
			//         1                1            src without trailing / + path

			if (pathStartsWithSep && dirEndsWithSep)
				return srcDir.TrimEnd(CompoundFileStorage.PathSeparator) + relPath;

			if (!pathStartsWithSep && !dirEndsWithSep)
				return string.Format("{0}{1}{2}", srcDir, CompoundFileStorage.PathSeparator, relPath);

			return srcDir + relPath;
		}

		// Return the part of path after the separator.
		internal static string GetFileName(string path)
		{
			var pos = StringHelper.LastIndexOf(path, CompoundFileStorage.PathSeparator);
			// A negative position means there is no separator, so the whole path is the name.
			if (pos < 0)
				return path;

			return path.Substring(pos + 1);
		}

		// Return the part of path before the separator.
		internal static string GetDirectoryName(string path)
		{
			var pos = StringHelper.LastIndexOf(path, CompoundFileStorage.PathSeparator);
			if (pos < 0)
				return string.Empty;

			// When the separator is the first character, the directory is "/" rather than an empty
			// string.
			if (pos == 0)
				return path[0].ToString();

			return path.Substring(0, pos);
		}

		#endregion

		#region Virtual overrides

		/// <summary>
		/// Releases the resources used by the storage and optionally closes the underlying stream.
		/// </summary>
		/// <param name="disposing">
		/// true to release both managed and unmanaged resources; false to release only unmanaged
		/// resources.
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			// close file stream?
			if (disposing)
			{
				// Only the managed path closes the stream, and only when this storage owns it.
				if (this.closeStream)
					this.BaseStream.Close();
			}
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// Releases the resources used by the storage.
		/// </summary>
		public void Close()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Explicit so that using blocks dispose through Close.
		/// </summary>
		void IDisposable.Dispose()
		{
			Close();
		}

		#endregion
	}
}
