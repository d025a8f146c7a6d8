namespace LS
{
	/// <summary>
	/// Values start at 1, so default(HostType), which is 0, is not a named member and can mark an
	/// unset host.
	/// </summary>
	public enum HostType
	{
		Physical = 1,
		VmWare = 2,
		Azure = 3,
		AWS = 4,
		Intune = 5,
		// The service's HostType members (the same numbers on both sides).
		VM = 6,
		Workstation = 7,
		Printer = 8,
		TCPIPDevice = 9,
		NotInventoried = 10,
		TypeNotDetectedYet = 11,
		// The Intune scans' host types (the same numbers on both sides).
		NonDefinedAsset = 12,
		Device = 13,
		AzureAd = 14,
		AzureAdStillManaged = 15,
		ActiveDirectory = 16,
		MsGraph = 17,
		// The service's HostType.HX (the AirWatch save's).
		HX = 18,
		// The name the hover pop-up reads it by (the service's HostType.Aws).
		Aws = AWS
	}

	public enum LicenseStatus
	{
		/// <summary>
		/// InvalidKey is 0, so an uninitialised LicenseStatus reads as an invalid key.
		/// </summary>
		InvalidKey = 0,
		ValidKey = 1,
		ExpiredKey = 2,
		Banned = 3,
		Unauthorised = 4,
		/// <summary>
		/// States the main master has notices for (a trial key used before, a rejected key, an invalid
		/// key); the key check here never sets them (a missing key stays InvalidKey).
		/// </summary>
		AlreadyUsed = 5,
		Rejected = 6,
		Invalid = 7
	}

	internal interface PasswordEncryption
	{
		string EncodePassword(string Password);

		/// <summary>
		/// KeyHash is nullable, so decoding must handle a call that supplies no key hash.
		/// </summary>
		string DecodePassword(string Encoded, int? KeyHash);
	}

	public enum ScanError
	{
		/// <summary>
		/// DefaultError is 0 and is therefore also the value of an unset ScanError.
		/// </summary>
		DefaultError = 0,
		AccessDenied = 1,
		RpcUnavailable = 2,
		IPUnresolvable = 3,
		PingFailed = 4,
		WMIServiceDisabled = 5,
		SSHError = 6,
		VmwareError = 7,
		LinuxSoftwareError = 8,
		LinuxTtyRequired = 9,
		LinuxNoSudoRights = 10,
		LinuxNotInstalled = 11,
		LinuxWrongSudoPassword = 12,
		LinuxMacError = 13,
		SSHUndefinedCredentials = 14,
		SSHGlobalCredentials = 15
	}
}
