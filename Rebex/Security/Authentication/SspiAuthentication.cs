using System;
using System.Buffers;
using System.Net;
using System.Net.Security;
using System.Runtime.InteropServices;

namespace Rebex.Security.Authentication
{
	public enum SspiDataRepresentation
	{
		Native = 0x10,
		Network = 0,
	}

	[Flags]
	public enum SspiRequirements
	{
		None = 0,
		Delegation = 0x1,
		MutualAuthentication = 0x2,
		Confidentiality = 0x10,
		Connection = 0x800,
		Integrity = 0x10000,
	}

	/// <summary>
	/// A client security context of an SSPI/GSS-API mechanism (Negotiate, Kerberos, NTLM),
	/// run by the .NET NegotiateAuthentication.
	/// </summary>
	public sealed class SspiAuthentication : IDisposable
	{
		/// <summary>
		/// Quality-of-protection flag of Wrap/Unwrap that means "signed, not encrypted".
		/// </summary>
		private const int WrapNoEncrypt = unchecked((int)0x80000001);

		private readonly NegotiateAuthentication _context;

		public SspiAuthentication(string package, SspiDataRepresentation dataRepresentation, string targetName, SspiRequirements requirements, string userName, string password, string domain)
		{
			NetworkCredential credential = userName == null
				? CredentialCache.DefaultNetworkCredentials
				: new NetworkCredential(userName, password, domain);
			var options = new NegotiateAuthenticationClientOptions
			{
				Package = package,
				Credential = credential,
				TargetName = targetName,
				RequireMutualAuthentication = (requirements & SspiRequirements.MutualAuthentication) != 0,
				RequiredProtectionLevel = (requirements & SspiRequirements.Confidentiality) != 0 ? ProtectionLevel.EncryptAndSign
					: (requirements & SspiRequirements.Integrity) != 0 ? ProtectionLevel.Sign : ProtectionLevel.None,
			};
			_context = new NegotiateAuthentication(options);
		}

		/// <summary>
		/// Takes the server's token (null at start) and returns the next token to send (null when
		/// there is none); complete tells whether the context is established.
		/// </summary>
		public byte[] GetNextMessage(byte[] input, out bool complete)
		{
			NegotiateAuthenticationStatusCode status;
			byte[] output = _context.GetOutgoingBlob(input ?? ReadOnlySpan<byte>.Empty, out status);
			if (status != NegotiateAuthenticationStatusCode.Completed && status != NegotiateAuthenticationStatusCode.ContinueNeeded)
				throw new SspiException("SSPI authentication failed (" + status + ").");
			complete = status == NegotiateAuthenticationStatusCode.Completed;
			return output != null && output.Length == 0 ? null : output;
		}

		public byte[] Unwrap(byte[] input, out int flags)
		{
			var buffer = new ArrayBufferWriter<byte>();
			bool encrypted;
			NegotiateAuthenticationStatusCode status = _context.Unwrap(input, buffer, out encrypted);
			if (status != NegotiateAuthenticationStatusCode.Completed)
				throw new SspiException("Unable to unwrap the message (" + status + ").");
			flags = encrypted ? 0 : WrapNoEncrypt;
			return buffer.WrittenSpan.ToArray();
		}

		public byte[] Wrap(byte[] input, int flags, out bool complete)
		{
			var buffer = new ArrayBufferWriter<byte>();
			bool encrypted;
			NegotiateAuthenticationStatusCode status = _context.Wrap(input, buffer, flags != WrapNoEncrypt, out encrypted);
			if (status != NegotiateAuthenticationStatusCode.Completed)
				throw new SspiException("Unable to wrap the message (" + status + ").");
			complete = true;
			return buffer.WrittenSpan.ToArray();
		}

		public void Dispose()
		{
			_context.Dispose();
		}

		/// <summary>DeleteSecurityContext (secur32): releases a raw SSPI context handle (SecurityContextHandle); Windows only.</summary>
		[DllImport("secur32.dll", EntryPoint = "DeleteSecurityContext")]
		internal static extern uint DeleteSecurityContext(IntPtr context);

		/// <summary>FreeCredentialsHandle (secur32): releases a raw SSPI credentials handle (CredentialsHandle); Windows only.</summary>
		[DllImport("secur32.dll", EntryPoint = "FreeCredentialsHandle")]
		internal static extern uint FreeCredentialsHandle(IntPtr credentials);
	}

	public class SspiException : Exception
	{
		public SspiException(string message) : base(message) { }
	}
}
