/*
 * Reads and writes little-endian integers and raw bytes over streams and byte arrays. The stream
 * readers loop until the requested count arrives. ReadExactly and the ReadUInt helpers turn a
 * short read into an InvalidOperationException, and can optionally charge the bytes to a remaining
 * counter the caller holds. The To and Write helpers advance a ref offset, so consecutive fields
 * can be parsed or packed one after another in the same buffer.
 */
using System;
using System.IO;

namespace Rebex.IO
{
    internal static class StreamUtil
    {
        /// <summary>
        /// Calls Stream.Read repeatedly because one call may return fewer bytes than asked. It
        /// stops at the end of the stream and returns the bytes actually read, which may be less
        /// than count.
        /// </summary>
        public static int Read(Stream stream, byte[] buffer, int offset, int count)
        {
            int total = 0;
            while (total < count)
            {
                int read = stream.Read(buffer, offset + total, count - total);
                if (read <= 0)
                {
                    break;
                }
                total += read;
            }
            return total;
        }

        public static void ReadExactly(Stream stream, byte[] buffer, int offset, int count)
        {
            long remaining = 0L;
            StreamUtil.ReadExactly(stream, buffer, offset, count, ref remaining);
        }

        /// <summary>
        /// The counter drops by what was actually read, even when the read falls short and the
        /// exception follows.
        /// </summary>
        public static void ReadExactly(Stream stream, byte[] buffer, int offset, int count, ref long remaining)
        {
            int read = StreamUtil.Read(stream, buffer, offset, count);
            remaining -= read;
            if (read < count)
            {
                throw new InvalidOperationException("Not enough data within the stream.");
            }
        }

        public static void Copy(Stream source, Stream destination)
        {
            byte[] array = new byte[4096];
            for (;;)
            {
                int read = source.Read(array, 0, array.Length);
                if (read == 0)
                {
                    break;
                }
                destination.Write(array, 0, read);
            }
        }

        /// <summary>
        /// The offset is passed by value, so the caller's offset does not move; the two bytes land
        /// at buffer[offset] and buffer[offset+1].
        /// </summary>
        public static ushort ReadUInt16(Stream stream, byte[] buffer, int offset)
        {
            StreamUtil.ReadExactly(stream, buffer, offset, 2);
            return StreamUtil.ToUInt16(buffer, ref offset);
        }

        public static ushort ReadUInt16(Stream stream, byte[] buffer, int offset, ref long remaining)
        {
            StreamUtil.ReadExactly(stream, buffer, offset, 2);
            remaining -= 2L;
            return StreamUtil.ToUInt16(buffer, ref offset);
        }

        public static uint ReadUInt32(Stream stream, byte[] buffer, int offset)
        {
            StreamUtil.ReadExactly(stream, buffer, offset, 4);
            return StreamUtil.ToUInt32(buffer, ref offset);
        }

        public static uint ReadUInt32(Stream stream, byte[] buffer, int offset, ref long remaining)
        {
            StreamUtil.ReadExactly(stream, buffer, offset, 4);
            remaining -= 4L;
            return StreamUtil.ToUInt32(buffer, ref offset);
        }

        public static ushort ToUInt16(byte[] buffer, ref int offset)
        {
            // Low byte first: the bytes 0x34, 0x12 give 0x1234, and offset ends two past where it
            // started.
            return (ushort)(buffer[offset++] | buffer[offset++] << 8);
        }

        public static uint ToUInt32(byte[] buffer, ref int offset)
        {
            return (buffer[offset++] | (uint)buffer[offset++] << 8) | (uint)buffer[offset++] << 16 | (uint)buffer[offset++] << 24;
        }

        public static long ToInt64(byte[] buffer, ref int offset)
        {
            // C# evaluates operands left to right, so the first call reads the low four bytes and
            // the second the high four; the uint is zero-extended before the OR.
            return StreamUtil.ToUInt32(buffer, ref offset) | (long)StreamUtil.ToUInt32(buffer, ref offset) << 32;
        }

        public static void WriteUInt16(ushort value, byte[] buffer, ref int offset)
        {
            buffer[offset++] = (byte)value;
            buffer[offset++] = (byte)(value >> 8);
        }

        public static void WriteUInt32(uint value, byte[] buffer, ref int offset)
        {
            buffer[offset++] = (byte)value;
            buffer[offset++] = (byte)(value >> 8);
            buffer[offset++] = (byte)(value >> 16);
            buffer[offset++] = (byte)(value >> 24);
        }

        public static void WriteInt64(long value, byte[] buffer, ref int offset)
        {
            buffer[offset++] = (byte)value;
            buffer[offset++] = (byte)(value >> 8);
            buffer[offset++] = (byte)(value >> 16);
            buffer[offset++] = (byte)(value >> 24);
            buffer[offset++] = (byte)(value >> 32);
            buffer[offset++] = (byte)(value >> 40);
            buffer[offset++] = (byte)(value >> 48);
            buffer[offset++] = (byte)(value >> 56);
        }

        /// <summary>
        /// Offset moves by count bytes, not by the number of characters decoded.
        /// </summary>
        public static string ReadString(byte[] buffer, ref int offset, int count, System.Text.Encoding encoding)
        {
            string text = encoding.GetString(buffer, offset, count);
            offset += count;
            return text;
        }

        public static void Fill(byte[] buffer, int offset, int count, byte value)
        {
            if (count < 4)
            {
                while (count-- > 0)
                {
                    buffer[offset++] = value;
                }
                return;
            }
            buffer[offset] = value;
            buffer[offset + 1] = value;
            buffer[offset + 2] = value;
            buffer[offset + 3] = value;
            // Each pass copies the already-filled prefix right after itself, doubling it. For
            // count 10, four bytes are set first, i=4 copies 4 (8 filled), i=8 copies min(8,2)=2,
            // then i=16 ends the loop.
            for (int i = 4; i < count; i <<= 1)
            {
                Array.Copy(buffer, offset, buffer, offset + i, Math.Min(i, count - i));
            }
        }
    }
}
