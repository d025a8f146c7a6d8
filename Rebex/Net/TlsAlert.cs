namespace Rebex.Net
{
	/// <summary>
	/// TLS alert level (RFC 5246 section 7.2).
	/// </summary>
	internal enum AlertLevel : byte
	{
		Warning = 1,
		Fatal = 2,
	}

	/// <summary>
	/// TLS alert description (RFC 5246 section 7.2, RFC 2246 for the older codes).
	/// </summary>
	internal enum AlertDescription : byte
	{
		CloseNotify = 0,
		UnexpectedMessage = 10,
		BadRecordMac = 20,
		DecryptionFailed = 21,
		RecordOverflow = 22,
		DecompressionFailure = 30,
		HandshakeFailure = 40,
		NoCertificate = 41,
		BadCertificate = 42,
		UnsupportedCertificate = 43,
		CertificateRevoked = 44,
		CertificateExpired = 45,
		CertificateUnknown = 46,
		IllegalParameter = 47,
		UnknownCa = 48,
		AccessDenied = 49,
		DecodeError = 50,
		DecryptError = 51,
		ExportRestriction = 60,
		ProtocolVersion = 70,
		InsufficientSecurity = 71,
		InternalError = 80,
		UserCanceled = 90,
		NoRenegotiation = 100,
	}

	/// <summary>
	/// A TLS alert: its level and description code.
	/// </summary>
	internal class Alert
	{
		public Alert(AlertLevel level, AlertDescription description)
		{
			Level = level;
			Description = (byte)description;
		}

		public AlertLevel Level { get; private set; }

		public byte Description { get; private set; }

		public bool IsFatal { get { return Level == AlertLevel.Fatal; } }
	}
}
