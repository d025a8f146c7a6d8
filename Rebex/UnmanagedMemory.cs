/*
 * Owns a fixed-size block of HGlobal native memory and offers typed reads and writes at byte
 * offsets, plus static variants that work on any address. Factory methods copy a byte array or a
 * null-terminated UTF-16 string into a new block, and ToArray copies the whole block back out.
 * Dispose frees the block and zeroes the pointer, and the finalizer does the same if Dispose was
 * never called.
 */
using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using System.Text;

namespace Rebex
{
    internal class UnmanagedMemory : IDisposable
    {
        private int size;

        private IntPtr pointer;

        private bool ownsMemory;

        [SecuritySafeCritical]
        public UnmanagedMemory(int size)
        {
            // Every instance made by this constructor owns its memory, so Dispose will free it.
            this.ownsMemory = true;
            this.size = size;
            // Contents are undefined until written, since AllocHGlobal does not zero the block.
            this.pointer = Marshal.AllocHGlobal(size);
        }

        public int Length
        {
            get
            {
                return this.size;
            }
        }

        [SecuritySafeCritical]
        public IntPtr GetPointer()
        {
            return this.pointer;
        }

        [SecuritySafeCritical]
        public void WriteByte(int offset, byte value)
        {
            // Callers must keep the offset plus the value's width within Length, because nothing
            // in these accessors checks it.
            Marshal.WriteByte(this.pointer, offset, value);
        }

        [SecuritySafeCritical]
        public byte ReadByte(int offset)
        {
            return Marshal.ReadByte(this.pointer, offset);
        }

        [SecuritySafeCritical]
        internal static void WriteInt64(IntPtr address, int offset, long value)
        {
            Marshal.WriteInt64(address, offset, value);
        }

        [SecuritySafeCritical]
        internal static long ReadInt64(IntPtr address, int offset)
        {
            return Marshal.ReadInt64(address, offset);
        }

        [SecuritySafeCritical]
        public void WriteInt64(int offset, long value)
        {
            Marshal.WriteInt64(this.pointer, offset, value);
        }

        [SecuritySafeCritical]
        public long ReadInt64(int offset)
        {
            return Marshal.ReadInt64(this.pointer, offset);
        }

        [SecuritySafeCritical]
        public void WriteInt32(int offset, int value)
        {
            Marshal.WriteInt32(this.pointer, offset, value);
        }

        [SecuritySafeCritical]
        public int ReadInt32(int offset)
        {
            return Marshal.ReadInt32(this.pointer, offset);
        }

        [SecuritySafeCritical]
        public void WriteInt16(int offset, short value)
        {
            Marshal.WriteInt16(this.pointer, offset, value);
        }

        [SecuritySafeCritical]
        public short ReadInt16(int offset)
        {
            return Marshal.ReadInt16(this.pointer, offset);
        }

        [SecuritySafeCritical]
        internal static void WriteIntPtr(IntPtr address, int offset, IntPtr value)
        {
            Marshal.WriteIntPtr(address, offset, value);
        }

        [SecuritySafeCritical]
        internal static IntPtr ReadIntPtr(IntPtr address, int offset)
        {
            return Marshal.ReadIntPtr(address, offset);
        }

        [SecuritySafeCritical]
        public void WriteIntPtr(int offset, IntPtr value)
        {
            Marshal.WriteIntPtr(this.pointer, offset, value);
        }

        [SecuritySafeCritical]
        public IntPtr ReadIntPtr(int offset)
        {
            return Marshal.ReadIntPtr(this.pointer, offset);
        }

        [SecuritySafeCritical]
        internal byte[] ReadBytes(int offset)
        {
            // Expects a 32-bit length at offset, followed by a data pointer in the next
            // pointer-sized slot; on 64-bit, the length is at offset 0 and the pointer at 8.
            int length = Marshal.ReadInt32(this.pointer, offset);
            byte[] array = new byte[length];
            // A zero length returns an empty array without reading the pointer.
            if (length > 0)
            {
                IntPtr data = this.ReadIntPtr(offset + IntPtr.Size);
                Marshal.Copy(data, array, 0, length);
            }
            return array;
        }

        [SecuritySafeCritical]
        public static string ReadAnsiString(IntPtr address)
        {
            // Reads up to the first zero byte.
            return Marshal.PtrToStringAnsi(address);
        }

        [SecuritySafeCritical]
        public static string ReadAnsiString(IntPtr address, int length)
        {
            return Marshal.PtrToStringAnsi(address, length);
        }

        [SecuritySafeCritical]
        internal void Write(byte[] source, int sourceOffset, int count, int offset)
        {
            // The address is pointer plus offset, computed in 64-bit arithmetic, and is not
            // compared with size.
            IntPtr ptr = new IntPtr(this.pointer.ToInt64() + offset);
            Marshal.Copy(source, sourceOffset, ptr, count);
        }

        [SecuritySafeCritical]
        internal void Read(int offset, int count, byte[] destination, int destinationOffset)
        {
            IntPtr source = new IntPtr(this.pointer.ToInt64() + offset);
            Marshal.Copy(source, destination, destinationOffset, count);
        }

        public static UnmanagedMemory FromBytes(byte[] data)
        {
            UnmanagedMemory memory = new UnmanagedMemory(data.Length);
            memory.Write(data, 0, data.Length, 0);
            return memory;
        }

        public static UnmanagedMemory FromString(string value)
        {
            // Encoding.Unicode produces UTF-16 little-endian without a byte-order mark, two bytes
            // per UTF-16 unit.
            byte[] bytes = Encoding.Unicode.GetBytes(value);
            UnmanagedMemory memory = new UnmanagedMemory(bytes.Length + 2);
            memory.Write(bytes, 0, bytes.Length, 0);
            // Writes a two-byte zero terminator after the text: for "ab", bytes 0-3 hold the text
            // and bytes 4-5 the zero, six bytes in total.
            memory.WriteInt16(bytes.Length, 0);
            return memory;
        }

        [SecuritySafeCritical]
        public byte[] ToArray()
        {
            byte[] array = new byte[this.size];
            Marshal.Copy(this.pointer, array, 0, this.size);
            return array;
        }

        public void Dispose()
        {
            this.Dispose(true);
            // Finalization is skipped because the block is already freed.
            GC.SuppressFinalize(this);
        }

        [SecuritySafeCritical]
        protected virtual void Dispose(bool disposing)
        {
            // Zeroing the pointer makes a second Dispose, or the finalizer after a manual Dispose,
            // do nothing; the disposing flag does not change the behaviour.
            if (this.pointer != IntPtr.Zero)
            {
                if (this.ownsMemory)
                {
                    Marshal.FreeHGlobal(this.pointer);
                }
                this.pointer = IntPtr.Zero;
            }
        }

        ~UnmanagedMemory()
        {
            this.Dispose(false);
        }
    }
}
