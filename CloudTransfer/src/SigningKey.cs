/*
 * Wraps raw key bytes and computes Base64-encoded HMAC-SHA256 or HMAC-SHA512 signatures of UTF-8
 * strings. The constructor keeps the caller's array as given, while GetKeyCopy hands out a clone.
 */
using System;
using System.Security.Cryptography;
using System.Text;

sealed class SigningKey
{
	private byte[] keyBytes;

	public SigningKey(byte[] a)
	{
		this.SetKeyBytes(a);
	}

	private byte[] GetKeyBytes()
	{
		return this.keyBytes;
	}

	private void SetKeyBytes(byte[] a)
	{
		this.keyBytes = a;
	}

	internal static string ComputeHmacSha256(SigningKey a, string b)
	{
		// A 32-byte SHA-256 digest becomes a 44-character Base64 string; the SHA-512 variant gives
		// 64 bytes and 88 characters.
		byte[] bytes = Encoding.UTF8.GetBytes(b);
		HMACSHA256 HMACSHA = new HMACSHA256(a.GetKeyBytes());
		string result;
		try
		{
			result = Convert.ToBase64String(HMACSHA.ComputeHash(bytes));
		}
		finally
		{
			HMACSHA.Dispose();
		}
		return result;
	}

	internal static string ComputeHmacSha512(SigningKey a, string b)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(b);
		HMACSHA512 HMACSHA = new HMACSHA512(a.GetKeyBytes());
		string result;
		try
		{
			result = Convert.ToBase64String(HMACSHA.ComputeHash(bytes));
		}
		finally
		{
			HMACSHA.Dispose();
		}
		return result;
	}

	internal string GetKeyBase64()
	{
		return Convert.ToBase64String(this.GetKeyBytes());
	}

	internal byte[] GetKeyCopy()
	{
		// Because this is a clone, changes to the returned array do not reach the stored key.
		byte[] array = (byte[])this.GetKeyBytes().Clone();
		return array;
	}
}
