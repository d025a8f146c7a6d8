using System;

namespace Rebex.Security.Cryptography.Pkcs
{
	/// <summary>
	/// ReasonFlags of a CRL issuing distribution point (RFC 5280 5.2.5), as BIT_STRING.GetUInt16
	/// reads them: bits 0 to 7 in the low byte from its top bit down, bit 8 in the high byte.
	/// </summary>
	[Flags]
	internal enum ReasonFlags
	{
		None = 0,
		Unused = 0x80,
		KeyCompromise = 0x40,
		CACompromise = 0x20,
		AffiliationChanged = 0x10,
		Superseded = 0x08,
		CessationOfOperation = 0x04,
		CertificateHold = 0x02,
		PrivilegeWithdrawn = 0x01,
		AACompromise = 0x8000
	}
}
