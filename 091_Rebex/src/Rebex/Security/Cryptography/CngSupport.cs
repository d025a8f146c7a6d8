using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;

namespace Rebex.Security.Cryptography
{
	/// <summary>
	/// The curve-independent part of a CNG ECC key blob magic (Rebex.Security.Cryptography.cs's EcCngAlgorithm):
	/// "ECS" (ECDSA) or "ECK" (ECDH) read big-endian, the low byte left for the size digit.
	/// </summary>
	internal enum IY
	{
		C = 0x45435300,
		O = 0x45434B00,
	}

	/// <summary>
	/// One parameter of a CNG key derivation (BCryptBuffer): its type and value bytes (a string as null-terminated
	/// UTF-16, a number as 4 bytes little-endian), as CngKeyMaterialDeriver passes it.
	/// </summary>
	internal class WO
	{
		public readonly CngNative.KdfBufferType Type;

		public readonly byte[] Data;

		public WO(CngNative.KdfBufferType type, byte[] data)
		{
			Type = type;
			Data = data;
		}

		public WO(CngNative.KdfBufferType type, string value)
			: this(type, Encoding.Unicode.GetBytes(value + "\0"))
		{
		}

		public WO(CngNative.KdfBufferType type, int value)
			: this(type, BitConverter.GetBytes(value))
		{
		}
	}

	/// <summary>
	/// The parameter list of a CNG key derivation in unmanaged memory (BCryptBufferDesc); R gives its descriptor,
	/// Dispose frees it.
	/// </summary>
	internal sealed class OO : IDisposable
	{
		private readonly List<IntPtr> allocations = new List<IntPtr>();

		private readonly CngNative.BufferDesc descriptor;

		public OO(List<WO> parameters)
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

		public CngNative.BufferDesc R()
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
	/// The methods of a key object's type that AsymmetricKeyAlgorithmWrapper calls (Rebex.cs), found by their names
	/// and parameters: N Dispose, A FromPublicKey, T FromPrivateKey, R GetPrivateKey, J GetPublicKey, Q SignHash,
	/// U VerifyHash, L GetSharedSecret; null where the type has none.
	/// </summary>
	internal sealed class CY
	{
		public MethodBase N;
		public MethodBase A;
		public MethodBase T;
		public MethodBase R;
		public MethodBase J;
		public MethodBase Q;
		public MethodBase U;
		public MethodBase L;

		private static readonly Dictionary<Type, CY> bindings = new Dictionary<Type, CY>();

		public static CY I(Type type)
		{
			lock (bindings)
			{
				CY binding;
				if (!bindings.TryGetValue(type, out binding))
				{
					binding = new CY();
					binding.N = Find(type, "Dispose");
					binding.A = Find(type, "FromPublicKey", typeof(byte[]));
					binding.T = Find(type, "FromPrivateKey", typeof(byte[]));
					binding.R = Find(type, "GetPrivateKey");
					binding.J = Find(type, "GetPublicKey");
					binding.Q = Find(type, "SignHash", typeof(byte[]));
					binding.U = Find(type, "VerifyHash", typeof(byte[]), typeof(byte[]));
					binding.L = Find(type, "GetSharedSecret", typeof(byte[]));
					bindings.Add(type, binding);
				}
				return binding;
			}
		}

		/// <summary>
		/// Calls method on instance; an exception it throws is rethrown as it is.
		/// </summary>
		public object WC(object instance, MethodBase method, object[] args)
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
	internal static class D
	{
		/// <summary>
		/// The assembly of that full name, or null when it can't be loaded.
		/// </summary>
		public static Assembly C(string assemblyName)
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
