/*
 * Reads and writes the sectors of one virtual disk of a VmMachine through its own
 * VixDiskLibWrapper instance. Open has to run before Read or Write: it fetches a thumbprint for
 * the host, initialises the library, connects for the owning machine and opens the disk. Close
 * closes the disk and then disconnects. Read turns a changed area into a lazy sequence of
 * caller-sized blocks, and Write sends blocks back in pieces of at most 4096 sectors.
 */
namespace GarraLia.VMwareLib
{
    using System;
    using System.Collections.Generic;

    using NLog;

    using GarraLia.ServiceCommon.SystemIO;
    using GarraLia.ServiceCommon.VMWare;
    using GarraLia.VDDK;

    public class VmWareDisk : IVmWareDisk
    {
	    private readonly string _diskPath;
	    private readonly VmMachine _machine;
        private readonly ConnectionParams _connectionParams;
        /// <summary>
        /// Created together with the disk, so each disk holds its own connection state between Open
        /// and Close.
        /// </summary>
        private readonly VixDiskLibWrapper _vixDiskLib;

	    internal VmWareDisk(string diskId, string diskPath, int key, long capacityInBytes, DateTime modificationDate, VmMachine machine, ConnectionParams connectionParams)
	    {
            DiskId = diskId;
		    Key = key;
		    CapacityInBytes = capacityInBytes;
		    ModificationDate = modificationDate;
	        _diskPath = diskPath;
		    _machine = machine;
	        _connectionParams = connectionParams;
            _vixDiskLib = new VixDiskLibWrapper();
        }

        public string DiskId { get; }
        public int Key { get; }
        public long CapacityInBytes { get; }
        public DateTime ModificationDate { get; }

        public string FilePath => _diskPath;

        public string FileName
        {
            get
            {
                string[] folders;
                string file;
                string datastore;
                // The parse result is ignored, so an unparsable FilePath yields null.
                VMWarePath.TryParse(FilePath, out folders, out file, out datastore);
                return file;
            }
        }

        public void Open(bool bIsReadOnly)
        {
            var thumbprint = new Thumbprint().Get(_connectionParams.Host, _connectionParams.Port);

            _vixDiskLib.InitEx();
            // Connect must follow InitEx, and OpenDisk needs the connection. The moRef= string
            // names the owning machine by its MoRef value.
            _vixDiskLib.Connect(_connectionParams.Host,
                _connectionParams.UserName,
                _connectionParams.Password,
                "moRef=" + _machine.MoRefValue,
                thumbprint,
                _connectionParams.Port,
                _connectionParams.NfcPort);

            _vixDiskLib.OpenDisk(bIsReadOnly, _diskPath);
        }

        public void Close()
        {
            _vixDiskLib.CloseDisk();
            _vixDiskLib.Disconnect();
        }

        public IEnumerable<VmBlockItem> Read(DiskChangeInfo changeInfo, int nRetBlockLengthInByte)
        {
	        var nRetBlockLength = nRetBlockLengthInByte;

            // Offset and length are converted to whole sectors, dropping any partial sector.
            // Example with 512-byte sectors: Offset 1048576 and Length 5242880 give start sector
            // 2048 and 10240 sectors, so two full 4096-sector chunks (count 2) and a 2048-sector
            // tail (reste).
            var nStartSector = changeInfo.Offset / _vixDiskLib.SectorSize;
            var numOfSectors = changeInfo.Length / _vixDiskLib.SectorSize;

            var reste = numOfSectors % 4096;
            var count = numOfSectors / 4096;

            // One 4096-sector buffer is reused for every full chunk, but each yielded block is a
            // fresh copy, so callers can keep blocks while enumeration continues. Nothing is read
            // until the sequence is enumerated.
            var readBuffers = new byte[4096 * _vixDiskLib.SectorSize];

            long i = 0;

            while (i < count)
            {
                _vixDiskLib.Read((ulong) (nStartSector + i * 4096), 4096, readBuffers);
                // With 512-byte sectors a chunk is 2097152 bytes, so a block length of 1000000
                // gives two full blocks plus a 97152-byte remainder block. A block length of 0
                // throws DivideByZeroException here.
                var resteDividedCount = readBuffers.Length % nRetBlockLength;
                var blockDividedCount = readBuffers.Length / nRetBlockLength;
                
                for (long j = 0; j < blockDividedCount; j++)
                {
	                byte[] buffer = new byte[nRetBlockLength];
                    var offset = (nStartSector + i * 4096) * _vixDiskLib.SectorSize + j * nRetBlockLength;
                    Buffer.BlockCopy(readBuffers, (int)j * nRetBlockLength, buffer, 0, nRetBlockLength);
                    // Offset is the absolute byte position on the disk, and Index is that offset
                    // divided by the block length, rounded down.
                    yield return new VmBlockItem() { Buffers = buffer, Offset = offset, Index = offset / nRetBlockLength };
                }
                if (resteDividedCount > 0)
                {
	                byte[] buffer = new byte[resteDividedCount];
                    var offset = (nStartSector + i * 4096) * _vixDiskLib.SectorSize + (blockDividedCount) * nRetBlockLength;
                    Buffer.BlockCopy(readBuffers, blockDividedCount * nRetBlockLength, buffer, 0, resteDividedCount);
                    yield return new VmBlockItem() { Buffers = buffer, Offset = offset, Index = offset / nRetBlockLength };
                }
                i++;
            }

            if (reste > 0)
            {
                readBuffers = new byte[reste * _vixDiskLib.SectorSize];
                _vixDiskLib.Read((ulong) (nStartSector + i * 4096), (ulong)reste, readBuffers);

                // Here the names swap roles: blockDividedCount holds the leftover bytes and
                // resteDividedCount the number of whole blocks.
                var blockDividedCount = readBuffers.Length % nRetBlockLength;
                var resteDividedCount = readBuffers.Length / nRetBlockLength;
                
                for (long j = 0; j < resteDividedCount; j++)
                {
	                byte[] buffer = new byte[nRetBlockLength];
                    var offset = (nStartSector + i * 4096) * _vixDiskLib.SectorSize + j * nRetBlockLength;
                    Buffer.BlockCopy(readBuffers, (int)j * nRetBlockLength, buffer, 0, nRetBlockLength);
                    yield return new VmBlockItem() { Buffers = buffer, Offset = offset, Index = offset / nRetBlockLength };
                }
                if (blockDividedCount > 0)
                {
	                byte[] buffer = new byte[blockDividedCount];
                    var offset = (nStartSector + i * 4096) * _vixDiskLib.SectorSize + (resteDividedCount) * nRetBlockLength;
                    Buffer.BlockCopy(readBuffers, resteDividedCount * nRetBlockLength, buffer, 0, blockDividedCount);
                    yield return new VmBlockItem() { Buffers = buffer, Offset = offset, Index = offset / nRetBlockLength };
                }
            }
        }

        public void Write(VmBlockItem[] blocks)
        {
            foreach (var block in blocks)
            {
                // Each block is written from its own Offset. Offset and length are truncated to
                // whole sectors, so trailing bytes short of a full sector are not written.
                var startSector = block.Offset / _vixDiskLib.SectorSize;
                var numSector = block.Buffers.Length / _vixDiskLib.SectorSize;

                var reste = numSector % 4096;
                var count = numSector / 4096;

                long i = 0;

                for (; i < count; i++)
                {
                    // Each piece is copied into a new buffer of exactly 4096 sectors. For an
                    // 8388608-byte block with 512-byte sectors that is 16384 sectors, which makes
                    // four pieces and no tail.
                    var byteBuffer = new byte[4096 * _vixDiskLib.SectorSize];
                    Buffer.BlockCopy(
                        block.Buffers,
                        (int) (i * 4096 * _vixDiskLib.SectorSize),
                        byteBuffer,
                        0,
                        byteBuffer.Length);

                    _vixDiskLib.Write((ulong)(startSector + i * 4096), 4096, byteBuffer);
                }

                if (reste > 0)
                {
                    var byteBuffer = new byte[reste * _vixDiskLib.SectorSize];
                    Buffer.BlockCopy(
                        block.Buffers,
                        (int)(i * 4096 * _vixDiskLib.SectorSize),
                        byteBuffer,
                        0,
                        byteBuffer.Length);
                    _vixDiskLib.Write((ulong)(startSector + i * 4096), (ulong)reste, byteBuffer);
                }
            }
        }
    }
}
