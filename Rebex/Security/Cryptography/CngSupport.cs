using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// The curve-independent part of a CNG ECC key blob magic (CngNativeAndKeyDerivers.cs's EcCngAlgorithm):
	/// "ECS" (ECDSA) or "ECK" (ECDH) read big-endian, the low byte left for the size digit.
	/// </summary>
	internal enum CngEccBlobMagic
	{
		Ecdsa = 0x45435300,
		Ecdh = 0x45434B00,
	}

	/// <summary>
	/// One parameter of a CNG key derivation (BCryptBuffer): its type and value bytes (a string as null-terminated
	/// UTF-16, a number as 4 bytes little-endian), as CngKeyMaterialDeriver passes it.
	/// </summary>
	internal class CngKdfParameter
	{
		public readonly CngNative.KdfBufferType Type;

		public readonly byte[] Data;

		public CngKdfParameter(CngNative.KdfBufferType type, byte[] data)
		{
			Type = type;
			Data = data;
		}

		public CngKdfParameter(CngNative.KdfBufferType type, string value)
			: this(type, Encoding.Unicode.GetBytes(value + "\0"))
		{
		}

		public CngKdfParameter(CngNative.KdfBufferType type, int value)
			: this(type, BitConverter.GetBytes(value))
		{
		}
	}

	/// <summary>
	/// The parameter list of a CNG key derivation in unmanaged memory (BCryptBufferDesc); GetDescriptor gives its descriptor,
	/// Dispose frees it.
	/// </summary>
	internal sealed class CngKdfParameterList : IDisposable
	{
		private readonly List<IntPtr> allocations = new List<IntPtr>();

		private readonly CngNative.BufferDesc descriptor;

		public CngKdfParameterList(List<CngKdfParameter> parameters)
		{
			int size = Marshal.SizeOf(typeof(CngNative.Buffer));
			IntPtr buffers = Allocate(size * Math.Max(1, parameters.Count));
			for (int i = 0; i < parameters.Count; i++)
			{
				CngNative.Buffer buffer = new CngNative.Buffer();
				buffer.Type = parameters[i].Type;
				buffer.Length = parameters[i].Data.Length;
				buffer.Data = Allocate(buffer.Length);
				Marshal.Copy(parameters[i].Data, 0, buffer.Data, buffer.Length);
				Marshal.StructureToPtr(buffer, buffers + i * size, false);
			}
			descriptor = new CngNative.BufferDesc { Version = 0, Count = parameters.Count, Buffers = buffers };
		}

		public CngNative.BufferDesc GetDescriptor()
		{
			return descriptor;
		}

		private IntPtr Allocate(int size)
		{
			IntPtr memory = Marshal.AllocHGlobal(Math.Max(1, size));
			allocations.Add(memory);
			return memory;
		}

		public void Dispose()
		{
			foreach (IntPtr memory in allocations)
				Marshal.FreeHGlobal(memory);
			allocations.Clear();
		}
	}

	/// <summary>
	/// The methods of a key object's type that AsymmetricKeyAlgorithmWrapper calls (CngAlgorithmsAndMonoPosix.cs), found by their names
	/// and parameters (DisposeMethod, FromPublicKeyMethod, FromPrivateKeyMethod, GetPrivateKeyMethod, GetPublicKeyMethod, SignHashMethod,
	/// VerifyHashMethod, GetSharedSecretMethod); null where the type has none.
	/// </summary>
	internal sealed class KeyObjectMethods
	{
		public MethodBase DisposeMethod;
		public MethodBase FromPublicKeyMethod;
		public MethodBase FromPrivateKeyMethod;
		public MethodBase GetPrivateKeyMethod;
		public MethodBase GetPublicKeyMethod;
		public MethodBase SignHashMethod;
		public MethodBase VerifyHashMethod;
		public MethodBase GetSharedSecretMethod;

		private static readonly Dictionary<Type, KeyObjectMethods> bindings = new Dictionary<Type, KeyObjectMethods>();

		public static KeyObjectMethods Get(Type type)
		{
			lock (bindings)
			{
				KeyObjectMethods binding;
				if (!bindings.TryGetValue(type, out binding))
				{
					binding = new KeyObjectMethods();
					binding.DisposeMethod = Find(type, "Dispose");
					binding.FromPublicKeyMethod = Find(type, "FromPublicKey", typeof(byte[]));
					binding.FromPrivateKeyMethod = Find(type, "FromPrivateKey", typeof(byte[]));
					binding.GetPrivateKeyMethod = Find(type, "GetPrivateKey");
					binding.GetPublicKeyMethod = Find(type, "GetPublicKey");
					binding.SignHashMethod = Find(type, "SignHash", typeof(byte[]));
					binding.VerifyHashMethod = Find(type, "VerifyHash", typeof(byte[]), typeof(byte[]));
					binding.GetSharedSecretMethod = Find(type, "GetSharedSecret", typeof(byte[]));
					bindings.Add(type, binding);
				}
				return binding;
			}
		}

		/// <summary>
		/// Calls method on instance; an exception it throws is rethrown as it is.
		/// </summary>
		public object Invoke(object instance, MethodBase method, object[] args)
		{
			try
			{
				return method.Invoke(instance, args);
			}
			catch (TargetInvocationException e) when (e.InnerException != null)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		private static MethodBase Find(Type type, string name, params Type[] parameters)
		{
			return type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public, null, parameters, null);
		}
	}
}

namespace Rebex
{
	/// <summary>
	/// Loads optional assemblies by name (MonoPosix's Mono.Posix).
	/// </summary>
	internal static class AssemblyLoader
	{
		/// <summary>
		/// The assembly of that full name, or null when it can't be loaded.
		/// </summary>
		public static Assembly TryLoad(string assemblyName)
		{
			try
			{
				return Assembly.Load(new AssemblyName(assemblyName));
			}
			catch (Exception e) when (e is System.IO.IOException || e is BadImageFormatException)
			{
				return null;
			}
		}
	}
}
