using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Rebex.Net;

namespace Rebex.Security.Certificates
{
	/// <summary>
	/// Problems found by certificate validation; OK when none (the flags are OR-ed).
	/// </summary>
	[Flags]
	public enum ValidationStatus : long
	{
		OK = 0,
		TimeNotValid = 0x1,
		TimeNotNested = 0x2,
		Revoked = 0x4,
		SignatureNotValid = 0x8,
		UsageNotValid = 0x10,
		RootNotTrusted = 0x20,
		RevocationStatusUnknown = 0x40,
		CyclicChain = 0x80,
		InvalidExtension = 0x100,
		InvalidPolicyConstraints = 0x200,
		InvalidBasicConstraints = 0x400,
		InvalidNameConstraints = 0x800,
		IncompleteChain = 0x10000,
		CnNotMatch = 0x20000,
		CertificateNotValid = 0x40000,
		UnknownError = 0x80000000,
	}

	/// <summary>
	/// A certificate with the certificates that issued it, leaf first.
	/// </summary>
	public class CertificateChain : IEnumerable<Certificate>
	{
		private readonly List<Certificate> _certificates = new List<Certificate>();

		public int Count { get { return _certificates.Count; } }

		public IEnumerator<Certificate> GetEnumerator() { return _certificates.GetEnumerator(); }

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

		public Certificate this[int index] { get { return _certificates[index]; } }

		/// <summary>
		/// The end-entity certificate, or null for an empty chain.
		/// </summary>
		public Certificate LeafCertificate { get { return _certificates.Count > 0 ? _certificates[0] : null; } }

		/// <summary>Adds the certificate at the end; returns its index.</summary>
		public int Add(Certificate certificate)
		{
			if (certificate == null)
				throw new ArgumentNullException("certificate");
			_certificates.Add(certificate);
			return _certificates.Count - 1;
		}

		/// <summary>
		/// The chain from the leaf (kept as given, with its private key) up through the additional store's
		/// certificates and the system's.
		/// </summary>
		public static CertificateChain Build(Certificate leaf, CertificateStore additional)
		{
			if (leaf == null)
				throw new ArgumentNullException("leaf");
			var result = new CertificateChain();
			result.Add(leaf);
			using (X509Certificate2 certificate = X509CertificateLoader.LoadCertificate(leaf.GetRawCertData()))
			using (var chain = new X509Chain())
			{
				chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
				if (additional != null)
				{
					foreach (Certificate extra in additional)
						chain.ChainPolicy.ExtraStore.Add(X509CertificateLoader.LoadCertificate(extra.GetRawCertData()));
				}
				chain.Build(certificate);
				for (int i = 1; i < chain.ChainElements.Count; i++)
					result.Add(new Certificate(chain.ChainElements[i].Certificate.RawData));
			}
			return result;
		}

		/// <summary>
		/// The chain from the leaf up through the store's certificates and the system's (CertificateEngine's way in),
		/// logged to logWriter when given.
		/// </summary>
		internal static CertificateChain BuildFrom(Certificate leaf, CertificateStore store, ILogWriter logWriter)
		{
			CertificateChain chain = Build(leaf, store);
			Log(logWriter, "Built a chain of " + chain.Count + " certificate(s).");
			return chain;
		}

		/// <summary>
		/// The log writer of the current certificate engine (null when it has none).
		/// </summary>
		internal static ILogWriter GetLogWriter()
		{
			return CertificateEngine.GetEngineOrDefault().LogWriter;
		}

		/// <summary>
		/// Validate(serverName) with the given options, its result logged to logWriter when given.
		/// </summary>
		internal ValidationResult Validate(string serverName, ValidationOptions options, ILogWriter logWriter)
		{
			ValidationResult result = Validate(serverName);
			Log(logWriter, "Validation result: " + result.Status + ".");
			return result;
		}

		private static void Log(ILogWriter logWriter, string message)
		{
			if (logWriter != null)
				logWriter.Write(LogLevel.Debug, typeof(CertificateChain), 0, "Certificate", message);
		}

		internal static CertificateChain FromX509(X509Certificate certificate, X509Chain chain)
		{
			var result = new CertificateChain();
			result.Add(new Certificate(certificate.GetRawCertData()));
			if (chain != null)
			{
				for (int i = 1; i < chain.ChainElements.Count; i++)
					result.Add(new Certificate(chain.ChainElements[i].Certificate.RawData));
			}
			return result;
		}

		/// <summary>
		/// Builds the chain from the leaf against the system's trusted roots (the other certificates
		/// of this chain serve as intermediates) and checks that the leaf is issued for serverName
		/// (not checked when null).
		/// </summary>
		public ValidationResult Validate(string serverName)
		{
			if (_certificates.Count == 0)
				return new ValidationResult(ValidationStatus.CertificateNotValid);

			long status = 0;
			using (X509Certificate2 leaf = X509CertificateLoader.LoadCertificate(_certificates[0].GetRawCertData()))
			using (var chain = new X509Chain())
			{
				chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
				for (int i = 1; i < _certificates.Count; i++)
					chain.ChainPolicy.ExtraStore.Add(X509CertificateLoader.LoadCertificate(_certificates[i].GetRawCertData()));
				chain.Build(leaf);
				foreach (X509ChainStatus s in chain.ChainStatus)
					status |= (long)ToStatus(s.Status);
				if (!string.IsNullOrEmpty(serverName) && !leaf.MatchesHostname(serverName))
					status |= (long)ValidationStatus.CnNotMatch;
			}
			return new ValidationResult((ValidationStatus)status);
		}

		private static ValidationStatus ToStatus(X509ChainStatusFlags flags)
		{
			ValidationStatus status = ValidationStatus.OK;
			if ((flags & X509ChainStatusFlags.NotTimeValid) != 0) status |= ValidationStatus.TimeNotValid;
			if ((flags & X509ChainStatusFlags.NotTimeNested) != 0) status |= ValidationStatus.TimeNotNested;
			if ((flags & X509ChainStatusFlags.Revoked) != 0) status |= ValidationStatus.Revoked;
			if ((flags & X509ChainStatusFlags.NotSignatureValid) != 0) status |= ValidationStatus.SignatureNotValid;
			if ((flags & X509ChainStatusFlags.NotValidForUsage) != 0) status |= ValidationStatus.UsageNotValid;
			if ((flags & (X509ChainStatusFlags.UntrustedRoot | X509ChainStatusFlags.ExplicitDistrust)) != 0) status |= ValidationStatus.RootNotTrusted;
			if ((flags & (X509ChainStatusFlags.RevocationStatusUnknown | X509ChainStatusFlags.OfflineRevocation)) != 0) status |= ValidationStatus.RevocationStatusUnknown;
			if ((flags & X509ChainStatusFlags.Cyclic) != 0) status |= ValidationStatus.CyclicChain;
			if ((flags & X509ChainStatusFlags.InvalidExtension) != 0) status |= ValidationStatus.InvalidExtension;
			if ((flags & X509ChainStatusFlags.InvalidPolicyConstraints) != 0) status |= ValidationStatus.InvalidPolicyConstraints;
			if ((flags & X509ChainStatusFlags.InvalidBasicConstraints) != 0) status |= ValidationStatus.InvalidBasicConstraints;
			if ((flags & X509ChainStatusFlags.InvalidNameConstraints) != 0) status |= ValidationStatus.InvalidNameConstraints;
			if ((flags & X509ChainStatusFlags.PartialChain) != 0) status |= ValidationStatus.IncompleteChain;
			if (flags != X509ChainStatusFlags.NoError && status == ValidationStatus.OK) status = ValidationStatus.UnknownError;
			return status;
		}
	}

	internal static class ValidationResultExtensions
	{
		/// <summary>
		/// The TLS answer to a validation result.
		/// </summary>
		public static TlsCertificateAcceptance ToAcceptance(this ValidationResult result)
		{
			if (result.Valid)
				return TlsCertificateAcceptance.Accept;
			ValidationStatus status = result.Status;
			if ((status & ValidationStatus.CnNotMatch) != 0) return TlsCertificateAcceptance.CommonNameMismatch;
			if ((status & ValidationStatus.Revoked) != 0) return TlsCertificateAcceptance.Revoked;
			if ((status & ValidationStatus.TimeNotValid) != 0) return TlsCertificateAcceptance.Expired;
			if ((status & (ValidationStatus.RootNotTrusted | ValidationStatus.IncompleteChain)) != 0) return TlsCertificateAcceptance.UnknownAuthority;
			if ((status & ValidationStatus.SignatureNotValid) != 0) return TlsCertificateAcceptance.Bad;
			return TlsCertificateAcceptance.Other;
		}
	}
}
