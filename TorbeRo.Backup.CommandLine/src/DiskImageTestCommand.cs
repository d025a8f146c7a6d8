/*
 * Offers a diagnostic command with three modes: dump the NTFS master file table of a virtual disk
 * file, dump it for one volume of a registered disk image, or time sequential reads from that
 * volume. Run parses the options and picks a mode. The image-file mode needs nothing else, while
 * the volume modes need a disk id, a volume id, administrator rights and either an output path or
 * the speed-test switch. In the volume modes the chosen volume is the only one enabled, YT is
 * called, the stream comes from Yu, and YV runs in a finally block. Each NTFS dump mounts a
 * SnapshotStream so that writes made while mounting are discarded by RevertToSnapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Strings;
using TorbeRo.Backup.DiskImage.data;
using DiscUtils;
using DiscUtils.Ntfs;
using VolumeInfo = TorbeRo.Backup.DiskImage.data.VolumeInfo;

internal class DiskImageTestCommand : CommandBase
{
	public override CommandParameter GetParameter()
	{
		CommandParameter parameter = new CommandParameter(StringTable.nP(), StringTable.np());
		parameter.D(false);
		return parameter;
	}

	protected override bool AllowsMasterPassword
	{
		get
		{
			return false;
		}
	}

	public override void Run(string[] args)
	{
		ParameterList().B(StringTable.nS());
		CommandParameter outputParameter = new CommandParameter(StringTable.LoadString408(), StringTable.ns());
		outputParameter.a().Add(StringTable.LookupString978());
		ParameterList().A(outputParameter);
		CommandParameter imageParameter = new CommandParameter(StringTable.nT(), StringTable.nt());
		ParameterList().A(imageParameter);
		CommandParameter diskOption = new CommandParameter(StringTable.LoadString637(), StringTable.nU());
		ParameterList().A(diskOption);
		CommandParameter volumeOption = new CommandParameter(StringTable.nu(), StringTable.nV());
		ParameterList().A(volumeOption);
		CommandParameter speedTestParameter = new CommandParameter(StringTable.nv(), StringTable.nW());
		ParameterList().A(speedTestParameter);
		if (!ApplyArguments(args))
		{
			Finish(false);
			return;
		}
		if (HandleEmptyArgs(args))
		{
			return;
		}
		// The image option short-circuits every other option, including the administrator check.
		if (imageParameter.g())
		{
			DumpImageFile(imageParameter.F());
			return;
		}
		// Disk and volume are both required, plus either an output path or the speed-test switch.
		if (!diskOption.g() || !volumeOption.g() || (!outputParameter.g() && !speedTestParameter.g()))
		{
			System.Console.Write(ParameterList().d());
			return;
		}
		RecoveryCommand recoveryCommand = new RecoveryCommand();
		if (!recoveryCommand.IsAdministrator())
		{
			WriteLine2(StringTable.mJ());
			return;
		}
		// Images are matched by YX() against the disk option's l() value, and volumes by Identity.
		// The first match wins; a miss prints the unmatched value and stops.
		DiskImageHandle diskImage = DiskImageCatalog.d().FirstOrDefault(image => image.YX() == diskOption.l());
		if (diskImage == null)
		{
			WriteLineFormat(StringTable.nw(), new object[]
			{
				diskOption.l()
			});
			return;
		}
		VolumeInfo volumeInfo = diskImage.YZ().FirstOrDefault(volume => volume.Identity == volumeOption.l());
		if (volumeInfo == null)
		{
			WriteLineFormat(StringTable.nX(), new object[]
			{
				volumeOption.l()
			});
			return;
		}
		// Every volume is disabled first, so only the chosen one is enabled, with fresh default
		// backup options, when YT is called.
		diskImage.Yw(true);
		foreach (VolumeInfo volume in diskImage.YZ())
		{
			volume.Enabled = false;
		}
		volumeInfo.Enabled = true;
		volumeInfo.BackupOptions = new VolumeInfoBackupOptions();
		// The log path is the output value plus a fixed suffix, overwritten on each run as UTF-8.
		// Progress markers go to both the console and this log.
		using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(outputParameter.F() + StringTable.nx(), false, System.Text.Encoding.UTF8))
		{
			try
			{
				WriteLine2(StringTable.nY());
				streamWriter.WriteLine(StringTable.nY());
				// The client id is parsed from a fixed string, so every run passes the same Guid
				// to YT.
				System.Guid clientId = new System.Guid(StringTable.ny());
				diskImage.YT(true, false, clientId, false);
				try
				{
					WriteLine2(StringTable.nZ());
					streamWriter.WriteLine(StringTable.nZ());
					SparseStream sparseStream = diskImage.Yu(volumeInfo);
					if (speedTestParameter.g())
					{
						RunSpeedTests(sparseStream);
					}
					else
					{
						DumpVolume(outputParameter, sparseStream, streamWriter);
					}
					streamWriter.WriteLine(StringTable.nz());
					WriteLine2(StringTable.nz());
				}
				finally
				{
					// Runs even when Yu, the dump or the speed tests throw, so YV is always
					// reached once YT has returned.
					streamWriter.WriteLine(StringTable.OA());
					WriteLine2(StringTable.OA());
					diskImage.YV();
				}
			}
			catch (System.Exception ex)
			{
				// Walks the whole InnerException chain, recording type, message and stack trace
				// for each, and writes the result to the log after five separator lines. The
				// exception is not rethrown, so it appears only in the log file.
				System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
				while (ex != null)
				{
					stringBuilder.AppendLine(ex.GetType().ToString());
					stringBuilder.AppendLine(ex.Message);
					stringBuilder.AppendLine(ex.StackTrace);
					ex = ex.InnerException;
				}
				streamWriter.WriteLine(StringTable.Oa());
				streamWriter.WriteLine(StringTable.Oa());
				streamWriter.WriteLine(StringTable.Oa());
				streamWriter.WriteLine(StringTable.Oa());
				streamWriter.WriteLine(StringTable.Oa());
				streamWriter.Write(stringBuilder.ToString());
			}
		}
	}

	private void DumpImageFile(string filePath)
	{
		// Ownership.None keeps the virtual disk's content open when the snapshot is disposed. The
		// snapshot is taken before mounting, so any writes the NTFS mount makes are dropped by
		// RevertToSnapshot.
		using (SnapshotStream snapshotStream = new SnapshotStream(VirtualDisk.OpenDisk(filePath, System.IO.FileAccess.Read).Content, Ownership.None))
		{
			// The MFT dump is written next to the image file, using the same suffix as the volume
			// mode's log.
			using (System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(filePath + StringTable.nx(), false, System.Text.Encoding.UTF8))
			{
				snapshotStream.Snapshot(null);
				SparseStream sparseStream = SparseStream.FromStream(snapshotStream, Ownership.None);
				BlockCacheStream blockCacheStream = new BlockCacheStream(sparseStream, Ownership.None);
				WriteLine2(StringTable.OB());
				NtfsFileSystem fileSystem = new NtfsFileSystem(blockCacheStream, true);
				WriteLine2(StringTable.Ob());
				List<StreamExtent> list = NtfsExtentCollector.a(fileSystem);
				WriteLineFormat(StringTable.LoadString420(), list.Count);
				// Hidden, system and metafiles are unhidden before DumpMFT so the dump lists those
				// records too.
				fileSystem.NtfsOptions.HideHiddenFiles = false;
				fileSystem.NtfsOptions.HideSystemFiles = false;
				fileSystem.NtfsOptions.HideMetafiles = false;
				fileSystem.DumpMFT(streamWriter, StringTable.OC());
				WriteLine2(StringTable.Oc());
				snapshotStream.RevertToSnapshot();
			}
		}
	}

	private void DumpVolume(CommandParameter outputParameter, SparseStream volumeStream, System.IO.StreamWriter logWriter)
	{
		// The volume stream is backed by the output path, then snapshotted and block-cached in the
		// same way as in the image-file mode.
		using (FileBackedStream fileBackedStream = new FileBackedStream(outputParameter.F(), volumeStream))
		{
			using (SnapshotStream snapshotStream = new SnapshotStream(fileBackedStream, Ownership.None))
			{
				snapshotStream.Snapshot(null);
				SparseStream sparseStream = SparseStream.FromStream(snapshotStream, Ownership.None);
				sparseStream = new BlockCacheStream(sparseStream, Ownership.None);
				byte[] buffer = new byte[4096];
				StreamHelper.A(sparseStream, buffer, buffer.Length);
				// The first 4096 bytes are parsed as the boot sector, and the MFT and its mirror
				// are read only if IsValidBPB accepts it.
				BiosParameterBlock biosParameterBlock = BiosParameterBlock.FromBytes(buffer, 0);
				logWriter.WriteLine(StringTable.OD());
				if (NtfsFileSystem.IsValidBPB(biosParameterBlock, sparseStream.Length))
				{
					logWriter.WriteLine(StringTable.Od());
					// Cluster numbers are widened to long before multiplying, so large offsets
					// don't overflow int: MftCluster 786432 with 4096-byte clusters gives
					// 3221225472. Each read covers 24 records, e.g. 24 * 1024 = 24576 bytes, and
					// the mirror read reuses the same buffer.
					long mftPosition = biosParameterBlock.MftCluster * (long)biosParameterBlock.BytesPerCluster;
					long mftMirrorPosition = biosParameterBlock.MftMirrorCluster * (long)biosParameterBlock.BytesPerCluster;
					int recordsSize = biosParameterBlock.MftRecordSize * 24;
					byte[] records = new byte[recordsSize];
					sparseStream.Position = mftPosition;
					StreamHelper.A(sparseStream, records, recordsSize);
					sparseStream.Position = mftMirrorPosition;
					StreamHelper.A(sparseStream, records, recordsSize);
				}
				WriteLine2(StringTable.OB());
				logWriter.WriteLine(StringTable.OB());
				NtfsFileSystem ntfsFileSystem = new NtfsFileSystem(sparseStream, true);
				WriteLine2(StringTable.Ob());
				List<StreamExtent> list = NtfsExtentCollector.a(ntfsFileSystem);
				WriteLineFormat(StringTable.OE(), list.Count);
				ntfsFileSystem.NtfsOptions.HideHiddenFiles = false;
				ntfsFileSystem.NtfsOptions.HideSystemFiles = false;
				ntfsFileSystem.NtfsOptions.HideMetafiles = false;
				// Flushing here writes the preceding log lines to the file before the long DumpMFT
				// call starts.
				logWriter.WriteLine(StringTable.Oc());
				logWriter.Flush();
				WriteLine2(StringTable.Oc());
				ntfsFileSystem.DumpMFT(logWriter, StringTable.Text200());
				logWriter.WriteLine(StringTable.nz());
				snapshotStream.RevertToSnapshot();
			}
		}
	}

	private void RunSpeedTests(SparseStream volumeStream)
	{
		// Block sizes go 512 KB, 1 MB, 10 MB and 64 KB, then back up. Each pass re-reads from
		// offset 0, because MeasureReadSpeed resets Position.
		TestRead512Kb(volumeStream);
		TestRead1Mb(volumeStream);
		TestRead10Mb(volumeStream);
		TestRead64Kb(volumeStream);
		TestRead10Mb(volumeStream);
		TestRead1Mb(volumeStream);
		TestRead512Kb(volumeStream);
	}

	private void TestRead10Mb(SparseStream volumeStream)
	{
		int blockSize = 10485760;
		MeasureReadSpeed(volumeStream, blockSize);
	}

	private void TestRead64Kb(SparseStream volumeStream)
	{
		int blockSize = 65536;
		MeasureReadSpeed(volumeStream, blockSize);
	}

	private void TestRead1Mb(SparseStream volumeStream)
	{
		int blockSize = 1048576;
		MeasureReadSpeed(volumeStream, blockSize);
	}

	private void TestRead512Kb(SparseStream volumeStream)
	{
		int blockSize = 524288;
		MeasureReadSpeed(volumeStream, blockSize);
	}

	/// <summary>
	/// Reads up to 1 GiB from the start of the stream in blockCount blocks. Integer division drops
	/// the remainder: 1073741824 / 10485760 = 102 blocks (about 1020 MiB), while 65536 gives 16384
	/// blocks. A zero-byte read ends the loop early.
	/// </summary>
	private void MeasureReadSpeed(SparseStream volumeStream, int blockSize)
	{
		volumeStream.Position = 0L;
		int blockCount = 1073741824 / blockSize;
		WriteLineFormat(StringTable.Oe(), blockSize, blockCount);
		int startTicks = System.Environment.TickCount;
		byte[] buffer = new byte[blockSize];
		byte[] secondBuffer = new byte[blockSize];
		long totalRead = 0L;
		for (int i = 0; i < blockCount; i++)
		{
			// Successive reads alternate between the two buffers.
			int bytesRead = volumeStream.Read((i % 2 == 0) ? buffer : secondBuffer, 0, blockSize);
			totalRead += (long)bytesRead;
			if (bytesRead == 0)
			{
				break;
			}
		}
		int endTicks = System.Environment.TickCount;
		// Throughput assumes a full 1 GiB was read: 1073741824 / seconds / 1048576, so 2000 ms
		// prints 512 MiB/s. Blocks per millisecond use blockCount, and totalRead shows the bytes
		// actually read. Both divisions are in double, so 0 ms elapsed gives infinity rather than
		// an exception.
		WriteLineFormat(StringTable.OF(), endTicks - startTicks, System.TimeSpan.FromMilliseconds((double)(endTicks - startTicks)), (double)blockCount / (double)(endTicks - startTicks), 1073741824.0 / System.TimeSpan.FromMilliseconds((double)(endTicks - startTicks)).TotalSeconds / 1048576.0, SizeFormatter2.C(totalRead));
	}
}
