using System;
using System.Globalization;
using System.Reflection;
using System.Security;
using System.Security.Cryptography;
namespace Rebex
{
  internal static class MonoPosix
  {
    private static Assembly assembly;
    private static Assembly Assembly
    {
      // Loaded on first access and kept in the field. If the load returns null, nothing is cached
      // and the next access tries again.
      get => MonoPosix.assembly ?? (MonoPosix.assembly = Rebex.AssemblyLoader.TryLoad("Mono.Posix, Version=2.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756"));
    }

    public class UnixSymbolicLinkInfo
    {
      private readonly object instance;
      private readonly Type type;

      public UnixSymbolicLinkInfo(string path)
      {
        if (string.IsNullOrEmpty(path))
          throw new ArgumentNullException(nameof (path));
        // The type is created by name through reflection, so this code has no compile-time
        // reference to Mono.Posix. The path is the only constructor argument.
        this.instance = MonoPosix.Assembly.CreateInstance("Mono.Unix.UnixSymbolicLinkInfo", false, BindingFlags.Instance | BindingFlags.Public | BindingFlags.CreateInstance, null, new object[1]
        {
           path
        }, null, (object[]) null);
        // Property lookups go against the runtime type of the created object.
        this.type = this.instance.GetType();
      }

      /// <summary>
      /// The property is looked up by name on every read. If it is missing, this throws
      /// InvalidOperationException instead of a NullReferenceException.
      /// </summary>
      public string ContentsPath => (string) (this.type.GetProperty("ContentsPath") ?? throw new InvalidOperationException("Cannot find the 'ContentsPath' property.")).GetValue(this.instance, (object[]) null);
    }
  }
}
namespace Rebex.Security
{
#if REBEX_CNG_ALGORITHM_COPY
  // A copy of System.Security.Cryptography.CngAlgorithm (the same identifiers, members and equality), which the CNG
  // classes here (CngAlgorithmProvider, CngHash, CngEllipticCurveAlgorithm, CngKeyMaterialDeriver) use instead.
  /// <summary>
  /// Wraps a CNG algorithm identifier string. Equality and hashing use only that string, compared
  /// ordinally.
  /// </summary>
  internal class CngAlgorithm
  {
    private string algorithm;

    public CngAlgorithm(string algorithm) => this.algorithm = algorithm;

    private static CngAlgorithm ecdhP256 { get; } = new CngAlgorithm("ECDH_P256");

    private static CngAlgorithm ecdhP384 { get; } = new CngAlgorithm("ECDH_P384");

    private static CngAlgorithm ecdhP521 { get; } = new CngAlgorithm("ECDH_P521");

    private static CngAlgorithm ecdsaP256 { get; } = new CngAlgorithm("ECDSA_P256");

    private static CngAlgorithm ecdsaP384 { get; } = new CngAlgorithm("ECDSA_P384");

    private static CngAlgorithm ecdsaP521 { get; } = new CngAlgorithm("ECDSA_P521");

    private static CngAlgorithm sha256 { get; } = new CngAlgorithm("SHA256");

    private static CngAlgorithm sha384 { get; } = new CngAlgorithm("SHA384");

    private static CngAlgorithm sha512 { get; } = new CngAlgorithm("SHA512");

    public string Algorithm => this.algorithm;

    public static CngAlgorithm ECDiffieHellmanP256 => CngAlgorithm.ecdhP256;

    public static CngAlgorithm ECDiffieHellmanP384 => CngAlgorithm.ecdhP384;

    public static CngAlgorithm ECDiffieHellmanP521 => CngAlgorithm.ecdhP521;

    public static CngAlgorithm ECDsaP256 => CngAlgorithm.ecdsaP256;

    public static CngAlgorithm ECDsaP384 => CngAlgorithm.ecdsaP384;

    public static CngAlgorithm ECDsaP521 => CngAlgorithm.ecdsaP521;

    public static CngAlgorithm Sha256 => CngAlgorithm.sha256;

    public static CngAlgorithm Sha384 => CngAlgorithm.sha384;

    public static CngAlgorithm Sha512 => CngAlgorithm.sha512;

    public bool Equals(CngAlgorithm other)
    {
      if (object.ReferenceEquals((object) null, (object) other))
        return false;
      if (object.ReferenceEquals((object) this, (object) other))
        return true;
      return string.Equals(this.algorithm, other.algorithm);
    }

    public override bool Equals(object obj)
    {
      if (object.ReferenceEquals((object) null, obj))
        return false;
      if (object.ReferenceEquals((object) this, obj))
        return true;
      // The types must match exactly, so an instance of a derived type never equals a base
      // instance with the same identifier.
      return obj.GetType() == this.GetType() && this.Equals((CngAlgorithm) obj);
    }

    public override int GetHashCode() => this.algorithm.GetHashCode();

    /// <summary>
    /// object.Equals handles nulls before calling the override: two nulls are equal, and one null
    /// is not equal to anything else.
    /// </summary>
    public static bool operator ==(CngAlgorithm left, CngAlgorithm right) => object.Equals((object) left, (object) right);

    public static bool operator !=(CngAlgorithm left, CngAlgorithm right) => !object.Equals((object) left, (object) right);
  }
#endif
}
namespace Rebex.Security.Cryptography
{
  /// <summary>
  /// Base for asymmetric algorithms that take and return raw byte-array keys. XML import and
  /// export, key-size listing and key agreement throw NotSupportedException unless a subclass
  /// overrides them.
  /// </summary>
  internal abstract class ByteArrayKeyAlgorithm : AsymmetricAlgorithm
  {
    private bool disposed;

    public abstract string AlgorithmName { get; }

    public abstract void FromPublicKey(byte[] publicKey);

    public abstract void FromPrivateKey(byte[] privateKey);

    public abstract byte[] GetPublicKey();

    public abstract byte[] GetPrivateKey();

    public abstract byte[] SignHash(byte[] hash);

    public abstract bool VerifyHash(byte[] hash, byte[] signature);

    public ByteArrayKeyAlgorithm() => this.disposed = false;

    public virtual byte[] GetSharedSecret(byte[] otherPublicKey)
    {
      this.ThrowIfDisposed();
      throw new NotSupportedException();
    }

    public override void FromXmlString(string xmlString)
    {
      this.ThrowIfDisposed();
      throw new NotSupportedException();
    }

    public override string ToXmlString(bool includePrivateParameters)
    {
      this.ThrowIfDisposed();
      throw new NotSupportedException();
    }

    public override KeySizes[] LegalKeySizes
    {
      get
      {
        this.ThrowIfDisposed();
        throw new NotSupportedException();
      }
    }

    protected override void Dispose(bool disposing) => this.disposed = true;

    protected void ThrowIfDisposed()
    {
      if (this.disposed)
        throw new ObjectDisposedException(this.GetType().FullName);
    }
  }
  /// <summary>
  /// Adapts any object by calling methods resolved from its runtime type through the binding. An
  /// operation with no resolved method throws NotSupportedException.
  /// </summary>
  internal class AsymmetricKeyAlgorithmWrapper : ByteArrayKeyAlgorithm
  {
    private readonly AlgorithmInfo info;
    private readonly KeyObjectMethods binding;
    private readonly object inner;
    private bool disposed;

    internal AsymmetricKeyAlgorithmWrapper(AlgorithmInfo info, object inner)
    {
      if (inner == null)
        throw new ArgumentNullException(nameof (inner));
      if (info == null)
        throw new ArgumentNullException(nameof (info));
      this.info = info;
      // Keeps the base KeySizeValue field equal to the fixed size from the info.
      this.KeySizeValue = this.info.KeySize;
      this.inner = inner;
      this.binding = KeyObjectMethods.Get(inner.GetType());
    }

    public override string AlgorithmName => this.info.Name;

    public override string KeyExchangeAlgorithm => this.info.KeyExchangeAlgorithm;

    public override string SignatureAlgorithm => this.info.SignatureAlgorithm;

    public override int KeySize
    {
      get => this.info.KeySize;
      set
      {
        // The size is fixed by the info. Assigning the same value does nothing, and any other
        // value throws.
        if (value != this.info.KeySize)
          throw ArgumentExceptionHelper.CreateOutOfRange(nameof (value), value, "Unsupported key size.");
      }
    }

    protected override void Dispose(bool disposing)
    {
      // A repeated Dispose returns here, so the inner object's disposal method runs at most once.
      if (this.disposed)
        return;
      this.disposed = true;
      // The inner object is disposed only on explicit disposal, never on the finalizer path.
      if (!disposing || this.binding.DisposeMethod == null)
        return;
      object obj = this.binding.DisposeMethod.Invoke(this.inner, new object[0]);
    }

    private object Invoke(MethodBase method, params object[] args)
    {
      // The disposed check comes first, so a disposed wrapper throws ObjectDisposedException even
      // for unsupported operations.
      if (this.disposed)
        throw new ObjectDisposedException(this.info.Name);
      if (method == null)
        throw new NotSupportedException("This method is not supported.");
      return this.binding.Invoke(this.inner, method, args);
    }

    public override void FromPublicKey(byte[] publicKey) => this.Invoke(this.binding.FromPublicKeyMethod, publicKey);

    public override void FromPrivateKey(byte[] privateKey)
    {
      object obj = this.Invoke(this.binding.FromPrivateKeyMethod, privateKey);
    }

    public override byte[] GetPrivateKey() => (byte[]) this.Invoke(this.binding.GetPrivateKeyMethod);

    public override byte[] GetPublicKey() => (byte[]) this.Invoke(this.binding.GetPublicKeyMethod);

    public override byte[] SignHash(byte[] hash) => (byte[]) this.Invoke(this.binding.SignHashMethod, hash);

    public override bool VerifyHash(byte[] hash, byte[] signature) => (bool) this.Invoke(this.binding.VerifyHashMethod, hash, signature);

    public override byte[] GetSharedSecret(byte[] otherPublicKey) => (byte[]) this.Invoke(this.binding.GetSharedSecretMethod, otherPublicKey);
  }
  internal class AlgorithmInfo
  {
    public readonly string Name;
    public readonly int KeySize;
    public readonly string KeyExchangeAlgorithm;
    public readonly string SignatureAlgorithm;

    public AlgorithmInfo(string name, int keySize, string keyExchangeAlgorithm, string signatureAlgorithm)
    {
      this.Name = name;
      this.KeySize = keySize;
      this.KeyExchangeAlgorithm = keyExchangeAlgorithm;
      this.SignatureAlgorithm = signatureAlgorithm;
    }
  }
  /// <summary>
  /// Owns the handle produced in the constructor and disposes it at most once.
  /// </summary>
  [SecuritySafeCritical]
  internal sealed class CngAlgorithmProvider : IDisposable
  {
    private readonly CngNative.AlgorithmHandle handle;
    private bool disposed;

    public CngAlgorithmProvider(CngAlgorithm algorithm)
      : this(algorithm, 0U)
    {
    }

    public CngAlgorithmProvider(CngAlgorithm algorithm, uint flags)
    {
      uint hr = CngNative.OpenAlgorithmProvider(out this.handle, algorithm.Algorithm, null, flags);
      CngNative.CheckStatus(hr);
      this.disposed = false;
    }

    public void Dispose()
    {
      if (this.disposed)
        return;
      this.Dispose(true);
      this.disposed = true;
    }

    /// <summary>
    /// The provider keeps ownership of the returned handle, and disposing the provider disposes it.
    /// </summary>
    public static implicit operator CngNative.AlgorithmHandle(CngAlgorithmProvider provider) => provider.handle;

    private void Dispose(bool disposing)
    {
      if (!disposing)
        return;
      this.handle.Dispose();
    }
  }
  [SecuritySafeCritical]
  internal class CngHash : IDisposable
  {
    private readonly CngAlgorithm algorithm;
    private readonly CngNative.KeyHandle keyHandle;

    public CngHash(CngAlgorithm alg, CngNative.KeyHandle keyHandle)
    {
      if (alg == null)
        throw new ArgumentNullException(nameof (alg));
      if (keyHandle == null)
        throw new ArgumentNullException(nameof (keyHandle));
      if (keyHandle.IsInvalid || keyHandle.IsClosed)
        throw new ArgumentException(nameof (keyHandle));
      this.algorithm = alg;
      this.keyHandle = keyHandle;
    }

    public void Dispose()
    {
    }

    /// <summary>
    /// Each call builds a new provider and hash object, and both are disposed before returning.
    /// Only null input is rejected; an empty array is hashed as zero bytes.
    /// </summary>
    public byte[] ComputeHash(byte[] inputData)
    {
      if (inputData == null)
        throw new ArgumentNullException(nameof (inputData));
      using (CngAlgorithmProvider provider = new CngAlgorithmProvider(this.algorithm))
      {
        CngNative.HashHandle hashHandle;
        uint hr1 = CngNative.CreateHash((CngNative.AlgorithmHandle) provider, out hashHandle, null, 0, null, 0, 0U);
        CngNative.CheckStatus(hr1);
        // The using blocks are nested, so the hash object is released before the provider that
        // created it.
        using (hashHandle)
        {
          uint hr2 = CngNative.HashData(hashHandle, inputData, inputData.Length, 0U);
          CngNative.CheckStatus(hr2);
          // HashDigestLength is a 4-byte integer and is read first to size the output buffer. For
          // example, SHA256 gives 32 bytes, SHA384 48 and SHA512 64.
          byte[] numArray = new byte[4];
          int pcbOutput = 0;
          uint hr3 = CngNative.GetProperty(hashHandle, "HashDigestLength", numArray, numArray.Length, ref pcbOutput, 0);
          CngNative.CheckStatus(hr3);
          // BitConverter reads in machine byte order, which matches how the native value was
          // written.
          int length = BitConverter.ToInt32(numArray, 0);
          byte[] Buffer = new byte[length];
          uint hr4 = CngNative.FinishHash(hashHandle, Buffer, length, 0U);
          CngNative.CheckStatus(hr4);
          return Buffer;
        }
      }
    }
  }
}
