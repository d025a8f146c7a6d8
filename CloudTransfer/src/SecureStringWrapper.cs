/*
 * Keeps a byte buffer inside a SecureString, storing each byte as one char equal to the byte plus
 * one, and reads or writes single bytes by index. A read briefly copies the whole string into
 * unmanaged memory, takes one char, then zeroes both the local copy and the unmanaged block. A
 * write first extends the string with stored zero bytes until the index exists.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

internal sealed class SecureStringWrapper : IDisposable, ISecureCharBuffer
{
    private  SecureString secureString = new SecureString();
    public SecureStringWrapper()
    {               
    }

    public int Length() => this.secureString.Length;

    public ISecureCharBuffer CreateEmpty()
    {
        ISecureCharBuffer hashParameter = new SecureStringWrapper();
        return hashParameter;
    }

    public void ReadByteAt(int index, out byte value)
    {
        if (index < 0 || index >= this.Length())
        {
            throw new ArgumentOutOfRangeException();
        }

        IntPtr stringPointer = IntPtr.Zero;
        char plaintTextChar = '\0';
        try
        {
            stringPointer = Marshal.SecureStringToGlobalAllocUnicode(this.secureString);
            // Each UTF-16 char takes two bytes in the copied buffer, so index 3 is read at byte
            // offset 6.
            plaintTextChar = (char)Marshal.ReadInt16(stringPointer, index * 2);
            value = FromStoredChar(plaintTextChar, index);
        }
        finally
        {
            SecureMemory.wuo(ref plaintTextChar);

            if (stringPointer != IntPtr.Zero)
            {
                Marshal.ZeroFreeGlobalAllocUnicode(stringPointer);
            }
        }
    }

    public void SetByteAt(int index, ref byte value)
    {
        int currentLength = this.secureString.Length;
        while (true)
        {
            if (currentLength > index)
            {
                this.secureString.SetAt(index, ToStoredChar(value, index));
                return;
            }

            if (currentLength == index)
            {
                this.secureString.AppendChar(ToStoredChar(value, currentLength));
                return;
            }

            // Fills the gap with stored zeros: with length 2 and index 4, char 1 (stored zero) is
            // appended at positions 2 and 3, and the value is then appended at 4.
            this.secureString.AppendChar(ToStoredChar(0, currentLength));
            currentLength++;
        }
    }

    /// <summary>
    /// The +1 offset maps bytes 0 to 255 onto chars 1 to 256, so no stored char is '\0'.
    /// FromStoredChar reverses the mapping: 65 is stored as 66 and read back as 65.
    /// </summary>
    private static char ToStoredChar(byte inputValue, int index) => (char)(inputValue + 1);

    private static byte FromStoredChar(char plaintTextChar, int index) => (byte)(plaintTextChar - 1);

    public void ClearSecureString() => this.secureString.Clear();

    public void Dispose()
    {
        this.secureString.Dispose();
        this.secureString = null;
    }
}
