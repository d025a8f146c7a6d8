/*
 * Holds a session key and payload tied to a security level. The constructor builds a SymmetricKey
 * from the level, then hands the instance and both arguments to ReflectionInvoker for
 * initialization. CreateBytes goes through the same invoker. Payload and Level change only through
 * SetPayload and SetLevel.
 */
using System;
using System.IO;
using System.Security.Cryptography;

public sealed class CryptoSession : SecureBase
{
	private EncryptedPayload payload;

	private readonly EncryptedPayload key;

	private int? level;

	public EncryptedPayload Payload => payload;

	public void SetPayload(EncryptedPayload value)
	{
		payload = value;
	}

	public EncryptedPayload Key => key;

	public int? Level => level;

	public CryptoSession(bool useSecureMemory, int securityLevel)
	{
		// The key is assigned before Initialize runs, so the instance passed on already carries
		// it.
		key = new SymmetricKey(securityLevel, true);
		Initialize(useSecureMemory, securityLevel);
	}

	private void SetLevel(int? value)
	{
		level = value;
	}

	/// <summary>
	/// True only for 0 and 1.
	/// </summary>
	internal static bool IsBinaryFlag(int level)
	{
		return level >= 0 && level <= 1;
	}

	private static byte[] CreateBytes(int size)
	{
		return (byte[])ReflectionInvoker.zd().bnn(ReflectionInvoker.zb(), "bg=hee^W3>", new object[] { size });
	}

	private void Initialize(bool useSecureMemory, int securityLevel)
	{
		ReflectionInvoker.zd().any(ReflectionInvoker.zb(), "8C5i6e^W36", new object[] { this, useSecureMemory, securityLevel });
	}

	/// <summary>
	/// Fills 1024 random non-zero bytes, makes sure a folder under the application base directory
	/// exists, then writes the bytes to securityFile.
	/// </summary>
	private static void WriteRandomFile(string securityFile)
	{
		byte[] array = new byte[1024];
		RNGCryptoServiceProvider rNGCryptoServiceProvider = new RNGCryptoServiceProvider();
		try
		{
			rNGCryptoServiceProvider.GetNonZeroBytes(array);
		}
		finally
		{
			((IDisposable)rNGCryptoServiceProvider)?.Dispose();
		}
		string text = AppDomain.CurrentDomain.BaseDirectory + StringTable.bfc(1552010141);
		if (!System.IO.Directory.Exists(text))
		{
			System.IO.Directory.CreateDirectory(text);
		}
		using FileStream output = System.IO.File.OpenWrite(securityFile);
		BinaryWriter binaryWriter = new BinaryWriter(output);
		try
		{
			binaryWriter.Write(array);
		}
		finally
		{
			((IDisposable)binaryWriter)?.Dispose();
		}
	}
}
