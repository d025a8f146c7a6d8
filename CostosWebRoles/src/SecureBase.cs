using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>Base of the tool's crypto objects (CryptoSession).</summary>
public abstract class SecureBase
{
}

/// <summary>A secret that turns a password into the text stored for it (RegistrationForm.SaveUser stores re's result).</summary>
public abstract class EncryptedPayload
{
	public abstract string re(string password);
}

/// <summary>A random key of 16 bytes per security level (at least one level); re is the password's HMAC-SHA256 under it.</summary>
public sealed class SymmetricKey : EncryptedPayload
{
	private readonly byte[] secret;

	public SymmetricKey(int securityLevel, bool random)
	{
		secret = new byte[16 * Math.Max(1, securityLevel)];
		if (random)
		{
			using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
				generator.GetBytes(secret);
		}
	}

	public override string re(string password)
	{
		using (HMACSHA256 hmac = new HMACSHA256(secret))
			return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(password)));
	}
}

/// <summary>
/// The obfuscator's call into a virtualised method, named by an encrypted token. The method bodies live in the
/// obfuscator's encrypted data, which is not recovered, so every call fails naming the token it asked for.
/// </summary>
internal sealed class ReflectionInvoker
{
	private static readonly ReflectionInvoker instance = new ReflectionInvoker();

	public static ReflectionInvoker zd() => instance;

	public static Type zb() => typeof(CryptoSession);

	public object bnn(Type owner, string token, object[] args)
	{
		throw new MissingMethodException(owner.FullName, "[virtualised " + token + "]");
	}

	public void any(Type owner, string token, object[] args)
	{
		bnn(owner, token, args);
	}
}
