using System;
using System.Runtime.InteropServices;

namespace Rebex.Security.Cryptography
{
	// Hash algorithms
	#region * Hash *
	[ComVisible(false)]
	public enum HashingAlgorithmId
	{
		/// <summary>
		/// Values are explicit and 2 is unused. Digest lengths are 20, 32, 48, 64, 16 and 16 bytes
		/// for SHA1, SHA256, SHA384, SHA512, MD4 and MD5.
		/// </summary>
		SHA1 = 1,
		SHA256 = 3,
		SHA384 = 4,
		SHA512 = 5,
		MD4 = 6,
		MD5 = 7,
	}

	/// <summary>
	/// HMAC selects a keyed hash. None is a plain digest.
	/// </summary>
	[ComVisible(false)]
	public enum HashingAlgorithmKeyMode
	{
		None = 0,
		HMAC = 1,
	}

	/// <summary>
	/// Data may be fed through Process in pieces. Reset returns to the start state for a new
	/// message.
	/// </summary>
	[ComVisible(false)]
	public interface IHashTransform : IDisposable
	{
		int HashSize { get; }

		void Process(byte[] buffer, int offset, int count);

		byte[] GetHash();

		void Reset();
	}
	#endregion * Hash *

	// Symmetric key algorithms
	#region * Symmetric key algorithms *
	[ComVisible(false)]
	public enum SymmetricKeyAlgorithmId
	{
		/// <summary>
		/// AES and Twofish use 16-byte blocks. DES and TripleDES use 8-byte blocks.
		/// </summary>
		AES = 0,
		TripleDES = 1,
		Twofish = 2,
		DES = 3,
		ArcTwo = 4,
		ArcFour = 5,
		Blowfish = 6,
	}

	/// <summary>
	/// Each call takes exactly BlockSize bytes from input at inputOffset and writes BlockSize bytes
	/// to output at outputOffset. No count is passed.
	/// </summary>
	internal interface IBlockCipher
	{
		int BlockSize { get; }

		void EncryptBlock(byte[] input, int inputOffset, byte[] output, int outputOffset);

		void DecryptBlock(byte[] input, int inputOffset, byte[] output, int outputOffset);
	}

	internal enum CipherDirection
	{
		Encrypt = 0,
		Decrypt = 1,
	}
	#endregion * Symmetric key algorithms *

	// Public key cryptography
	#region * Public key cryptography *
	[ComVisible(false)]
	public enum AsymmetricKeyAlgorithmId
	{
		/// <summary>
		/// Values 2 and 4 are unused; values are explicit so stored ids stay stable.
		/// </summary>
		RSA = 0,
		DSA = 1,
		DiffieHellman = 3,
		ECDsa = 5,
		ECDH = 6,
		EdDsa = 7,
	}

	[ComVisible(false)]
	public enum AsymmetricKeyFormat
	{
		ECPrivateKey = 1,
		RawPublicKey = 2,
	}

	/// <summary>
	/// Y = G^X mod P; with P = 23, G = 5 and X = 6, Y = 8. Copying the struct copies only the array
	/// references, so copies share the same bytes, including X.
	/// </summary>
	[Serializable]
	[ComVisible(false)]
	public struct DiffieHellmanParameters
	{
		public byte[] P;
		public byte[] G;
		public byte[] X;
		public byte[] Y;
	}

	/// <summary>
	/// Each deriver is created for one shared secret.
	/// </summary>
	internal interface IKeyMaterialDeriverFactory
	{
		KeyMaterialDeriver CreateDeriver(byte[] sharedSecret);
	}

	internal enum EccKeyBlobMagic
	{
		None = 0,
		Ecdsa = 1162040064,
		Ecdh = 1162038016,
	}

	internal enum KeyBlobPart
	{
		PublicKey = 1,
		PrivateKey = 2,
	}
	#endregion * Public key cryptography *
}

namespace Rebex.TerminalEmulation.Interop
{
	#region IScreen
	/// <summary>
	/// Provides a screen interface for terminal.
	/// </summary>
	[ComVisible(false)]
	public interface IScreen
	{
		// Summary:
		//     Clears and resizes the screen.
		//
		// Parameters:
		//   width:
		//     The width to initialize.
		//
		//   height:
		//     The height to initialize.
		void Resize(int width, int height);
		//
		// Summary:
		//     Copies text area on the screen.
		//
		// Parameters:
		//   sourceLeft:
		//     The x-coordinate of the source character position.
		//
		//   sourceTop:
		//     The y-coordinate of the source character position.
		//
		//   targetLeft:
		//     The x-coordinate of the destination character position.
		//
		//   targetTop:
		//     The y-coordinate of the destination character position.
		//
		//   width:
		//     Characters width of screen.
		//
		//   height:
		//     Characters height of screen.
		void Copy(int sourceLeft, int sourceTop, int targetLeft, int targetTop, int width, int height);
		//
		// Summary:
		//     Clears text portion of screen.
		//
		// Parameters:
		//   left:
		//     Left coordinate.
		//
		//   top:
		//     Top coordinate.
		//
		//   width:
		//     Characters width of screen.
		//
		//   height:
		//     Characters height of screen.
		void Clear(int left, int top, int width, int height);
		//
		// Summary:
		//     Scrolls screen up or down.
		//
		// Parameters:
		//   rows:
		//     Number of rows to scroll.
		void Scroll(int rows);
		//
		// Summary:
		//     Writes text at specified position to screen.
		//
		// Parameters:
		//   left:
		//     Left position to write from.
		//
		//   top:
		//     Top position to write from.
		//
		//   text:
		//     Text to be written to screen.
		void Write(int left, int top, string text);
		//
		// Summary:
		//     Sets new cursor position.
		//
		// Parameters:
		//   x:
		//     X coordinate of the new cursor position.
		//
		//   y:
		//     Y coordinate of the new cursor position.
		//
		//   visible:
		//     Value indicating wheter cursor is visible or not.
		void SetCursorPosition(int x, int y, bool visible);
		//
		// Summary:
		//     Colors the following text on the screen with specified colors.
		//
		// Parameters:
		//   foreground:
		//     Foreground color.
		//
		//   background:
		//     Background color.
		void SetColor(int foreground, int background);
	}
	#endregion
}
