using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Rebex.IO
{
	/// <summary>
	/// Compound file reader (MS-CFB, version 3 and 4): reads the header, the MSAT/SAT and the
	/// mini SAT, and the directory, and gives each stream entry's data (CompoundFileEntry.GetData).
	/// Ole2MessageExtractor reads the .msg streams through it.
	/// </summary>
	internal class CompoundFileReader : CompoundFileStorage
	{
		private const int DirectoryEntrySize = 128;
		private const int NoStream = -1;

		private readonly Stream stream;
		private readonly Dictionary<string, CompoundFileEntry> entries = new Dictionary<string, CompoundFileEntry>(StringComparer.OrdinalIgnoreCase);
		private readonly List<int> sat = new List<int>();
		private readonly List<int> msat = new List<int>();
		private readonly List<int> satSectors = new List<int>();
		private readonly List<int> miniSat = new List<int>();
		private CompoundFileEntryStream header;
		private CompoundFileEntry root;
		private int sectorShift;
		private int miniSectorShift;
		private int msatBlockCount;
		private int firstMsatIndex;
		private long miniStreamCutoff;
		private byte[] miniStream;

		public CompoundFileReader(string filePath) : base(filePath)
		{
			this.stream = File.OpenRead(filePath);
			this.Load();
		}

		public CompoundFileReader(Stream fileStream, bool leaveOpen) : base(fileStream, leaveOpen)
		{
			this.stream = fileStream;
			this.Load();
		}

		internal override Stream BaseStream { get { return this.stream; } }
		internal override CompoundFileEntryStream Header { get { return this.header; } }
		internal override Dictionary<string, CompoundFileEntry> Entries { get { return this.entries; } }
		internal override CompoundFileEntry RootEntry { get { return this.root; } }
		internal override List<int> Sat { get { return this.sat; } }
		internal override List<int> Msat { get { return this.msat; } }
		internal override List<int> SatSectors { get { return this.satSectors; } }
		internal override long HeaderSize { get { return 512; } }
		internal override int HeaderPadding { get { return (1 << this.sectorShift) - 512; } }
		internal override int EntriesPerSector { get { return (1 << this.sectorShift) / 4; } }
		internal override int SectorShift { get { return this.sectorShift; } }
		internal override int MsatBlockCount { get { return this.msatBlockCount; } }
		internal override int MiniSectorShift { get { return this.miniSectorShift; } }
		internal override int MiniSectorSize { get { return 1 << this.miniSectorShift; } }
		internal override int FirstMsatIndex { get { return this.firstMsatIndex; } set { this.firstMsatIndex = value; } }

		// The stream's position when the reader was made is where the compound file starts.
		private long origin;

		private void Load()
		{
			this.origin = this.stream.Position;
			byte[] head = this.ReadAt(0, 512);
			if (BitConverter.ToInt64(head, 0) != Signature)
				throw new CompoundFileException("Not a compound file.");
			this.header = new CompoundFileEntryStream(head);
			this.sectorShift = BitConverter.ToUInt16(head, 30);
			this.miniSectorShift = BitConverter.ToUInt16(head, 32);
			if (this.sectorShift != 9 && this.sectorShift != 12)
				throw new CompoundFileException("Unsupported sector size (shift {0}).", this.sectorShift);
			int satCount = BitConverter.ToInt32(head, 44);
			int firstDirectorySector = BitConverter.ToInt32(head, 48);
			this.miniStreamCutoff = BitConverter.ToUInt32(head, 56);
			int firstMiniSatSector = BitConverter.ToInt32(head, 60);
			this.firstMsatIndex = BitConverter.ToInt32(head, 68);
			this.msatBlockCount = BitConverter.ToInt32(head, 72);

			// SAT sector numbers: 109 in the header, the rest in the MSAT chain (the last entry of each
			// MSAT sector links to the next one).
			for (int i = 0; i < 109 && this.satSectors.Count < satCount; i++)
				this.satSectors.Add(BitConverter.ToInt32(head, 76 + i * 4));
			int msatSector = this.firstMsatIndex;
			for (int n = 0; n < this.msatBlockCount && msatSector >= 0; n++)
			{
				this.msat.Add(msatSector);
				byte[] data = this.ReadSector(msatSector);
				for (int i = 0; i < this.EntriesPerSector - 1 && this.satSectors.Count < satCount; i++)
					this.satSectors.Add(BitConverter.ToInt32(data, i * 4));
				msatSector = BitConverter.ToInt32(data, (this.EntriesPerSector - 1) * 4);
			}
			foreach (int sector in this.satSectors)
			{
				byte[] data = this.ReadSector(sector);
				for (int i = 0; i < this.EntriesPerSector; i++)
					this.sat.Add(BitConverter.ToInt32(data, i * 4));
			}

			byte[] directory = this.ReadChain(firstDirectorySector, -1);
			List<CompoundFileEntry> list = new List<CompoundFileEntry>();
			for (int offset = 0; offset + DirectoryEntrySize <= directory.Length; offset += DirectoryEntrySize)
				list.Add(new CompoundFileEntry(this, directory, offset));
			if (list.Count == 0 || list[0].Type != 5)
				throw new CompoundFileException("Compound file has no root entry.");
			this.root = list[0];
			this.root.Path = string.Empty;

			byte[] miniSatData = this.ReadChain(firstMiniSatSector, -1);
			for (int i = 0; i + 4 <= miniSatData.Length; i += 4)
				this.miniSat.Add(BitConverter.ToInt32(miniSatData, i));

			this.AddChildren(this.root, list, new HashSet<int>());
		}

		// Walks the red-black sibling tree below the parent's child and registers each entry under its
		// full path.
		private void AddChildren(CompoundFileEntry parent, List<CompoundFileEntry> list, HashSet<int> seen)
		{
			Stack<EntryTreeNode> pending = new Stack<EntryTreeNode>();
			if (parent.Child != NoStream)
				pending.Push(new EntryTreeNode(list[parent.Child], parent.Child));
			while (pending.Count > 0)
			{
				EntryTreeNode node = pending.Pop();
				if (node.Id < 0 || node.Id >= list.Count || !seen.Add(node.Id))
					throw new CompoundFileException("Corrupted compound file directory.");
				CompoundFileEntry entry = node.Entry;
				entry.Path = CombinePath(parent.Path, entry.Name);
				this.entries[entry.Path] = entry;
				parent.Children.Add(entry);
				if (entry.Left != NoStream)
					pending.Push(new EntryTreeNode(list[entry.Left], entry.Left) { Parent = node });
				if (entry.Right != NoStream)
					pending.Push(new EntryTreeNode(list[entry.Right], entry.Right) { Parent = node });
				if (entry.Type == 1)
					this.AddChildren(entry, list, seen);
			}
			parent.Children.Sort(DirectoryEntryComparer.Instance);
		}

		internal byte[] ReadData(CompoundFileEntry entry)
		{
			if (entry.Type == 5 || entry.Size >= this.miniStreamCutoff)
				return this.ReadChain(entry.StartSector, entry.Size);
			if (this.miniStream == null)
				this.miniStream = this.ReadChain(this.root.StartSector, this.root.Size);
			byte[] result = new byte[entry.Size];
			int done = 0;
			int sector = entry.StartSector;
			while (done < result.Length)
			{
				if (sector < 0 || sector >= this.miniSat.Count)
					throw new CompoundFileException("Corrupted compound file mini sector chain.");
				int count = Math.Min(this.MiniSectorSize, result.Length - done);
				Buffer.BlockCopy(this.miniStream, (int)this.GetMiniSectorPosition(sector), result, done, count);
				done += count;
				sector = this.miniSat[sector];
			}
			return result;
		}

		// Reads a SAT chain; a negative length reads it to its end.
		private byte[] ReadChain(int sector, long length)
		{
			MemoryStream result = new MemoryStream();
			int guard = 0;
			while (sector != EndOfChain && sector != FreeSector && (length < 0 || result.Length < length))
			{
				if (sector < 0 || sector >= this.sat.Count || guard++ > this.sat.Count)
					throw new CompoundFileException("Corrupted compound file sector chain.");
				byte[] data = this.ReadSector(sector);
				int count = length < 0 ? data.Length : (int)Math.Min(data.Length, length - result.Length);
				result.Write(data, 0, count);
				sector = this.sat[sector];
			}
			if (length >= 0 && result.Length < length)
				throw new CompoundFileException("Compound file stream is truncated.");
			return result.ToArray();
		}

		private byte[] ReadSector(int sector)
		{
			return this.ReadAt(this.GetSectorPosition(sector), 1 << this.sectorShift);
		}

		private byte[] ReadAt(long position, int count)
		{
			byte[] data = new byte[count];
			this.stream.Position = this.origin + position;
			int done = 0;
			while (done < count)
			{
				int n = this.stream.Read(data, done, count - done);
				if (n <= 0)
					throw new CompoundFileException("Unexpected end of compound file.");
				done += n;
			}
			return data;
		}
	}

	/// <summary>
	/// Compound file directory entry: storage (1), stream (2) or root (5).
	/// </summary>
	internal class CompoundFileEntry
	{
		private readonly CompoundFileReader storage;
		internal readonly List<CompoundFileEntry> Children = new List<CompoundFileEntry>();

		internal CompoundFileEntry(CompoundFileReader storage, byte[] data, int offset)
		{
			this.storage = storage;
			int nameLength = BitConverter.ToUInt16(data, offset + 64);
			this.Name = nameLength >= 2 ? Encoding.Unicode.GetString(data, offset, Math.Min(nameLength, 64) - 2) : string.Empty;
			this.Type = data[offset + 66];
			this.Left = BitConverter.ToInt32(data, offset + 68);
			this.Right = BitConverter.ToInt32(data, offset + 72);
			this.Child = BitConverter.ToInt32(data, offset + 76);
			this.StartSector = BitConverter.ToInt32(data, offset + 116);
			// version 3 files may leave garbage in the high 32 bits of the size
			this.Size = storage.SectorShift == 9 ? BitConverter.ToUInt32(data, offset + 120) : BitConverter.ToInt64(data, offset + 120);
		}

		// entry name
		public string Name { get; private set; }
		internal string Path { get; set; }
		internal byte Type { get; private set; }
		internal int Left { get; private set; }
		internal int Right { get; private set; }
		internal int Child { get; private set; }
		internal int StartSector { get; private set; }
		internal long Size { get; private set; }

		// the entry's data
		public CompoundFileEntryStream GetData()
		{
			if (this.Type == 1)
				throw new InvalidOperationException("A storage has no data.");
			return new CompoundFileEntryStream(this.storage.ReadData(this));
		}

		// the entries below a storage
		public CompoundFileEntry[] GetChildren()
		{
			return this.Children.ToArray();
		}

		public override string ToString()
		{
			return this.Path ?? this.Name;
		}
	}

	/// <summary>
	/// Read-only data of a compound file entry (or of its header).
	/// </summary>
	internal class CompoundFileEntryStream : MemoryStream
	{
		public CompoundFileEntryStream(byte[] data) : base(data, 0, data.Length, false, false)
		{
		}
	}
}
