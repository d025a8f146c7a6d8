/*
 * Reads a disk image's leading bytes from a file or a Base64 value and prints to the console what
 * DiscUtils and the backup engine find in them: the MBR table, a GPT table behind a protective
 * MBR, an alternate table, the disk's partitions and dynamic-disk ids, the physical volumes, and
 * the engine's volume list with extents. Run registers the options, parses them, and builds an
 * in-memory sparse disk of the requested size. It then passes that one stream through each parser
 * in turn, printing after each.
 */
using App.Strings;
using TorbeRo.Backup.DiskImage.data;
using DiscUtils;
using DiscUtils.LogicalDiskManager;
using DiscUtils.Partitions;
using DiscUtils.Raw;
using VolumeInfo = TorbeRo.Backup.DiskImage.data.VolumeInfo;

internal class DiskImageRestoreCommand : CommandBase
{
	/// <summary>
	/// Builds the parameter that names and describes this command, with D(false) applied to it
	/// before it is returned.
	/// </summary>
	public override CommandParameter GetParameter()
	{
		CommandParameter parameter = new CommandParameter(StringTable.NO(), StringTable.No());
		parameter.D(false);
		return parameter;
	}

	/// <summary>
	/// Overridden to false, so the base class does not allow a master password for this command.
	/// </summary>
	protected override bool AllowsMasterPassword
	{
		get
		{
			return false;
		}
	}

	public override void Run(string[] args)
	{
		// Options must be registered on ParameterList before ApplyArguments runs, because parsing
		// fills the registered parameters. The file and Base64 options both feed the same byte
		// array below.
		ParameterList().B(StringTable.NP());
		CommandParameter fileParameter = new CommandParameter(StringTable.LoadString408(), StringTable.Np());
		fileParameter.a().Add(StringTable.LookupString978());
		ParameterList().A(fileParameter);
		CommandParameter base64Parameter = new CommandParameter(StringTable.NQ(), StringTable.Nq());
		ParameterList().A(base64Parameter);
		CommandParameter offsetParameter = new CommandParameter(StringTable.Text337(), StringTable.NR());
		fileParameter.a().Add(StringTable.Nr());
		ParameterList().A(offsetParameter);
		if (!ApplyArguments(args))
		{
			Finish(false);
			return;
		}
		if (HandleEmptyArgs(args))
		{
			return;
		}
		// Parsing needs at least one data source plus the offset; without them only the usage text
		// is printed.
		if ((!fileParameter.g() && !base64Parameter.g()) || !offsetParameter.g())
		{
			WriteRaw(ParameterList().d());
			return;
		}
		// long.Parse throws on a non-numeric value. The number is not a position: it is used as
		// the virtual disk's total length in bytes and as the capacity the geometries are derived
		// from.
		long offset = long.Parse(offsetParameter.F());
		byte[] data = null;
		// The file wins over inline Base64. When both switches are given, the file's bytes are
		// read as ASCII Base64 text and decoded, so the Base64 switch then acts only as a flag.
		if (fileParameter.g())
		{
			data = System.IO.File.ReadAllBytes(fileParameter.F());
			if (base64Parameter.g())
			{
				data = System.Convert.FromBase64String(System.Text.Encoding.ASCII.GetString(data));
			}
		}
		else if (base64Parameter.g())
		{
			data = System.Convert.FromBase64String(base64Parameter.F());
		}
		if (data == null)
		{
			WriteLine2(StringTable.NS());
			return;
		}
		using (System.IO.Stream stream = new System.IO.MemoryStream(data))
		{
			using (SparseMemoryStream sparseMemoryStream = new SparseMemoryStream
			{
				Position = 0
			})
			{
				// The data is written at position 0, and SetLength makes the stream offset bytes
				// long, so the parsers see a disk of that size with only its leading bytes filled.
				// If the data is longer than offset, the write extends the stream past it.
				byte[] buffer = new byte[stream.Length];
				stream.Read(buffer, 0, buffer.Length);
				sparseMemoryStream.SetLength(offset);
				sparseMemoryStream.Write(buffer, 0, buffer.Length);
				// Fixed geometry with 512 bytes per sector, used only for the byte figures printed
				// below; the tables themselves are parsed with geometries derived from offset.
				// Example: FirstSector 2048 prints as 2048 * 512 = 1048576 bytes.
				Geometry geometry = new Geometry(143596, 255, 32, 512);
				WriteLineFormat(StringTable.Ns(), BiosPartitionTable.IsValid(sparseMemoryStream));
				BiosPartitionTable biosPartitionTable = new BiosPartitionTable(sparseMemoryStream, Geometry.FromCapacity(offset));
				WriteLineFormat(StringTable.NT(), biosPartitionTable.Count);
				for (int i = 0; i < biosPartitionTable.Count; i++)
				{
					WriteLineFormat(StringTable.Nt(), i, biosPartitionTable[i].BiosType);
					WriteLineFormat(StringTable.NU(), i, biosPartitionTable[i].FirstSector);
					WriteLineFormat(StringTable.Nu(), i, biosPartitionTable[i].LastSector);
					WriteLineFormat(StringTable.NV(), i, biosPartitionTable[i].SectorCount);
					WriteLineFormat(StringTable.Nv(), i, biosPartitionTable[i].SectorCount * geometry.BytesPerSector);
					WriteLineFormat(StringTable.NW(), i, biosPartitionTable[i].FirstSector * geometry.BytesPerSector);
					WriteLineFormat(StringTable.Nw(), i, biosPartitionTable[i].LastSector * geometry.BytesPerSector);
					WriteLineFormat(StringTable.mK(), geometry.Capacity);
					// Space left after the partition is measured against this fixed geometry's
					// Capacity, not against offset.
					WriteLineFormat(StringTable.NX(), i, geometry.Capacity - biosPartitionTable[i].LastSector * geometry.BytesPerSector);
					WriteLine2(StringTable.Text200());
				}
				// A single MBR entry of type 238 (0xEE) is the protective MBR that marks a GPT
				// disk, so only then is the GUID table read from the same stream.
				if (biosPartitionTable.Count == 1 && biosPartitionTable[0].BiosType == 238)
				{
					WriteLine2(StringTable.Nx());
					// The casts below rely on every entry of a GuidPartitionTable being a
					// GuidPartitionInfo; any other entry type would throw InvalidCastException.
					GuidPartitionTable guidPartitionTable = new GuidPartitionTable(sparseMemoryStream, Geometry.FromCapacity(offset));
					WriteLineFormat(StringTable.NY(), guidPartitionTable.Count);
					for (int j = 0; j < guidPartitionTable.Count; j++)
					{
						WriteLineFormat(StringTable.Ny(), j, ((GuidPartitionInfo)guidPartitionTable[j]).Identity);
						WriteLineFormat(StringTable.NZ(), j, ((GuidPartitionInfo)guidPartitionTable[j]).Name);
						WriteLineFormat(StringTable.Nz(), j, guidPartitionTable[j].BiosType);
						WriteLineFormat(StringTable.nA(), j, guidPartitionTable[j].TypeAsString);
						WriteLineFormat(StringTable.na(), j, guidPartitionTable[j].FirstSector);
						WriteLineFormat(StringTable.nB(), j, guidPartitionTable[j].LastSector);
						WriteLineFormat(StringTable.nb(), j, guidPartitionTable[j].SectorCount);
						WriteLineFormat(StringTable.nC(), j, guidPartitionTable[j].SectorCount * geometry.BytesPerSector);
						WriteLineFormat(StringTable.NW(), j, guidPartitionTable[j].FirstSector * geometry.BytesPerSector);
						WriteLineFormat(StringTable.Nw(), j, guidPartitionTable[j].LastSector * geometry.BytesPerSector);
						WriteLineFormat(StringTable.mK(), geometry.Capacity);
						WriteLineFormat(StringTable.nc(), j, geometry.Capacity - guidPartitionTable[j].LastSector * geometry.BytesPerSector);
						WriteLine2(StringTable.Text200());
					}
				}
				// AlternatePartitionTable.A runs twice on the same stream: once for the printed
				// value and once to decide whether to parse the alternate table.
				WriteLineFormat(StringTable.nD(), AlternatePartitionTable.A(sparseMemoryStream));
				if (AlternatePartitionTable.A(sparseMemoryStream))
				{
					AlternatePartitionTable alternatePartitionTable = new AlternatePartitionTable(sparseMemoryStream, Geometry.FromCapacity(offset));
					WriteLineFormat(StringTable.NT(), alternatePartitionTable.Count);
					for (int k = 0; k < alternatePartitionTable.Count; k++)
					{
						WriteLineFormat(StringTable.nd(), k, alternatePartitionTable[k].BiosType);
						WriteLineFormat(StringTable.nE(), k, alternatePartitionTable[k].FirstSector);
						WriteLineFormat(StringTable.ne(), k, alternatePartitionTable[k].LastSector);
						WriteLineFormat(StringTable.nF(), k, alternatePartitionTable[k].SectorCount);
						WriteLineFormat(StringTable.nf(), k, alternatePartitionTable[k].SectorCount * geometry.BytesPerSector);
						WriteLineFormat(StringTable.NW(), k, alternatePartitionTable[k].FirstSector * geometry.BytesPerSector);
						WriteLineFormat(StringTable.Nw(), k, alternatePartitionTable[k].LastSector * geometry.BytesPerSector);
						WriteLineFormat(StringTable.mK(), geometry.Capacity);
						WriteLineFormat(StringTable.nG(), k, geometry.Capacity - alternatePartitionTable[k].LastSector * geometry.BytesPerSector);
						WriteLine2(StringTable.Text200());
					}
				}
				// The Disk gets its own geometry from offset with 512-byte sectors. Ownership.None
				// leaves disposal of the sparse stream to the enclosing using block.
				Geometry diskGeometry = Geometry.FromCapacity(offset, 512, true);
				Disk disk = new Disk(sparseMemoryStream, Ownership.None, diskGeometry);
				WriteLineFormat(StringTable.ng(), disk.IsPartitioned);
				if (disk.IsPartitioned)
				{
					WriteLine2(StringTable.nH());
					WriteLineFormat(StringTable.my(), disk.Partitions.DiskGuid);
					WriteLineFormat(StringTable.mZ(), disk.Partitions.ToString());
					// Each partition prints the common fields first. It then prints the MBR-only
					// or GPT-only fields according to its runtime type, and a partition of neither
					// type prints only the common set.
					foreach (PartitionInfo current in disk.Partitions.Partitions)
					{
						WriteLineFormat(StringTable.NA(), current.TypeAsString);
						WriteLineFormat(StringTable.Na(), current.BiosType);
						WriteLineFormat(StringTable.NB(), current.GuidType);
						WriteLineFormat(StringTable.Nb(), current.FirstSector);
						WriteLineFormat(StringTable.NC(), current.LastSector);
						WriteLineFormat(StringTable.Nc(), current.SectorCount);
						BiosPartitionInfo biosPartitionInfo = current as BiosPartitionInfo;
						if (biosPartitionInfo != null)
						{
							WriteLineFormat(StringTable.ND(), biosPartitionInfo.IsActive);
							WriteLineFormat(StringTable.Nd(), biosPartitionInfo.IsPrimary);
							WriteLineFormat(StringTable.NE(), biosPartitionInfo.PrimaryIndex);
						}
						GuidPartitionInfo guidPartitionInfo = current as GuidPartitionInfo;
						if (guidPartitionInfo != null)
						{
							WriteLineFormat(StringTable.Ne(), guidPartitionInfo.Identity);
							WriteLineFormat(StringTable.NF(), guidPartitionInfo.Attributes);
						}
						WriteLine2(StringTable.Nf());
					}
					// Dynamic-disk ids are printed only for disks that report IsPartitioned.
					if (DynamicDiskManager.IsDynamicDisk(disk))
					{
						DynamicDisk dynamicDisk = new DynamicDisk(disk);
						WriteLine2(StringTable.NG());
						WriteLineFormat(StringTable.Ng(), dynamicDisk.Id);
						WriteLineFormat(StringTable.NH(), dynamicDisk.GroupId);
					}
				}
				WriteLine2(StringTable.nh());
				WriteLine2(StringTable.Text200());
				// index is only an output counter, and it is reset to 0 before the second volume
				// list.
				VolumeManager volumeManager = new VolumeManager(disk);
				int index = 0;
				foreach (PhysicalVolumeInfo physicalVolumeInfo in volumeManager.GetPhysicalVolumes())
				{
					WriteLineFormat(StringTable.nI(), new object[]
					{
						index,
						physicalVolumeInfo.Identity
					});
					WriteLineFormat(StringTable.ni(), new object[]
					{
						index,
						physicalVolumeInfo.PartitionName
					});
					WriteLineFormat(StringTable.nJ(), new object[]
					{
						index,
						physicalVolumeInfo.PartitionIdentity
					});
					WriteLineFormat(StringTable.nj(), new object[]
					{
						index,
						physicalVolumeInfo.PartitionTypeAsString
					});
					WriteLineFormat(StringTable.nK(), new object[]
					{
						index,
						VolumeNameHelper.A(physicalVolumeInfo)
					});
					WriteLine2(StringTable.Text200());
					index++;
				}
				WriteLine2(StringTable.nh());
				// The result of CodePageLookup.A(disk) is typed DiskImageHandle. Its YZ() yields
				// the engine's VolumeInfo entries, which are printed below.
				DiskImageHandle diskImage = CodePageLookup.A(disk);
				WriteLine2(StringTable.Text200());
				WriteLineFormat(StringTable.nk(), diskImage.yC());
				index = 0;
				foreach (VolumeInfo volumeInfo in diskImage.YZ())
				{
					WriteLineFormat(StringTable.nL(), new object[]
					{
						index,
						volumeInfo.BiosIsActive
					});
					WriteLineFormat(StringTable.nl(), new object[]
					{
						index,
						volumeInfo.BiosType
					});
					WriteLineFormat(StringTable.nM(), new object[]
					{
						index,
						volumeInfo.TypeAsString
					});
					WriteLineFormat(StringTable.nm(), new object[]
					{
						index,
						volumeInfo.Label
					});
					WriteLineFormat(StringTable.nN(), new object[]
					{
						index,
						volumeInfo.FileSystemType
					});
					WriteLineFormat(StringTable.nn(), new object[]
					{
						index,
						volumeInfo.MBRPartitionIndex
					});
					// One line per extent: disk number, start offset and length.
					foreach (Extent extent in volumeInfo.Extent)
					{
						WriteLineFormat(StringTable.mS(), extent.DiskNumber, extent.StartOffset, extent.Length);
					}
					WriteLine2(StringTable.Text200());
					index++;
				}
				WriteLine2(StringTable.nO());
				// IsDynamicDisk is asked again here, outside the IsPartitioned branch, so the
				// answer is printed for every disk.
				bool isDynamicDisk = DynamicDiskManager.IsDynamicDisk(disk);
				WriteLineFormat(StringTable.no(), isDynamicDisk);
			}
		}
	}
}
