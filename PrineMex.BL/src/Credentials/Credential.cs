/*
 * Holds one credential: its type, user name, secrets kept as SecureString, cloud application ids,
 * SNMP digest and privacy settings, and LAPS server and GPO. The DataRow constructor decrypts each
 * secret column through the encryption manager, using the row's KeyHash, and then hands every
 * value to the full constructor, which assigns the properties and may rewrite a workgroup Windows
 * user name. CompareTo defines a fixed field-by-field order, and Equals and GetHashCode are built
 * on the same fields. Dispose releases the password, second password, JSON key and API key.
 */
using System;
using System.Data;
using System.Security;
using PrineMex.Utilities;
using PrineMex.Utilities.Credentials;
using PrineMex.Utilities.Caching;
using SnmpSharpNet;
using System.ComponentModel;
using PrineMex.Utilities.Strings;
using System.Runtime.CompilerServices;

namespace PrineMex.BL.Credentials
{
	[CLSCompliant(false)]
	public class Credential : ICredential, IComparable<ICredential>, ICachedData<int>, IDisposable
	{
		/// <summary>
		/// Credential class used to store credential information
		/// </summary>
		public Credential(DataRow row, ICredentialEncryptionManager credentialEncryptionManager, bool renameWorkgroupCredential)
			: this(Utils.FixDbNullInt(row["CredID"]),
				   (CredentialType)row["Credtype"],
				   row["Username"].ToString(),
				   credentialEncryptionManager.TryDecodePassword(row["Password"].ToString(), Utils.FixDbNullNullableInt(row["KeyHash"])).StringToSecureString(),
				   credentialEncryptionManager.TryDecodePassword(row["Password2"].ToString(), Utils.FixDbNullNullableInt(row["KeyHash"])).StringToSecureString(),
				   row["Credname"].ToString(),
				   credentialEncryptionManager.TryDecodePassword(row["SSHKey"].ToString(), Utils.FixDbNullNullableInt(row["KeyHash"])).StringToSecureString(),
				   renameWorkgroupCredential,
				   Utils.FixDbNull<bool>(row["IsCredentialComplete"]),
				   Utils.FixDbNull<Guid?>(row["AzureApplicationID"]),
				   Utils.FixDbNull<Guid?>(row["IntuneApplicationID"]),
				   Utils.FixDbNull<string>(row["ApiURL"]),
				   row["Flags"] is DBNull ? (byte)0 : byte.Parse(row["Flags"].ToString()),
				   (AuthenticationDigests)((int)row["AuthenticationDigest"]),
				   (PrivacyProtocols)((int)row["PrivacyProtocol"]),
				   Utils.FixDbNull<bool>(row["GlobalKey"]),
				   credentialEncryptionManager.TryDecodePassword(row["JsonKey"].ToString(), Utils.FixDbNullNullableInt(row["KeyHash"])).StringToSecureString(),
				   credentialEncryptionManager.TryDecodePassword(row["ApiKey"].ToString(), Utils.FixDbNullNullableInt(row["KeyHash"])).StringToSecureString(),
				   row["Context"].ToString(),
				   row["CloudId"].ToString(),
				   credentialEncryptionManager.TryDecodePassword(row["CertificateThumbprint"].ToString(), Utils.FixDbNullNullableInt(row["KeyHash"])).StringToSecureString(),
				   row["SshSubType"] != DBNull.Value ? (SshCredentialSubType)row["SshSubType"] : SshCredentialSubType.Default,
				   Utils.FixDbNull<string>(Utils.TryGetValue(row, "Disc_Server")),
				   Utils.FixDbNull<string>(Utils.TryGetValue(row, "Disc_gpo")))
		{
			// Set here because the chained constructor has no parameter for the AWS region.
			AwsRegionCode = Utils.FixDbNull<string>(row["AwsRegionCode"]);
		}
		/// <summary>
		/// Credential class used to store credential information
		/// </summary>
		public Credential(int id, CredentialType type, string username, SecureString password, SecureString password2, string displayname, SecureString sshKey, bool renameWorkgroupCredential, bool isCredComplete, Guid? azureApplicationId = null, Guid? intuneApplicationId = null, string apiUrl = null, byte flags = 0, AuthenticationDigests authenticationDigest = AuthenticationDigests.None, PrivacyProtocols privacyProtocol = PrivacyProtocols.None, bool isGlobal = false, SecureString jsonKey = null, SecureString apiKey = null, string context = "", string cloudId = "", SecureString certificateThumbprint = null, SshCredentialSubType sshSubType = SshCredentialSubType.Default, string lapsServer = null, string lapsGpo = null)
		{
			this.Type = type;
			this.Username = username;
			this.Password = password;
			this.Password2 = password2;
			this.IsGlobal = isGlobal;
			this.DisplayName = displayname;
			this.Flags = flags;
			this.AuthenticationDigest = authenticationDigest;
			this.PrivacyProtocol = privacyProtocol;
			this.SSHKey = sshKey;
			this.AzureApplicationId = azureApplicationId;
			this.IntuneApplicationId = intuneApplicationId;
			this.ApiURL = apiUrl;
			this.JsonKey = jsonKey;
			this.ApiKey = apiKey;
			this.Context = context;
			this.CloudId = cloudId;
			this.CertificateThumbprint = certificateThumbprint;
			this.SshSubType = sshSubType;
			this.IsCredentialComplete = isCredComplete;

			// Username is assigned above and may be replaced just below, so the property can
			// differ from the argument.
			this.Id = id;

			// Rename for workgroup Credential
			if (type == CredentialType.Windows && renameWorkgroupCredential && !string.IsNullOrEmpty(username) && username.ToLowerInvariant().StartsWith("workgroup"))
			{
				this.Username = "WMIGroup" + username[Math.Min(10, username.Length)..];
			}

			LapsServer = lapsServer;
			LapsGpo = lapsGpo;
		}

		/// <summary>
		/// Can hold the rewritten "WMIGroup" form instead of the name the constructor was given.
		/// </summary>
		public string Username { get; }

		public SecureString Password { get; }

		public SecureString Password2 { get; }

		public CredentialType Type { get; }

		public bool IsGlobal { get; }

		public string DisplayName { get; }

		public byte Flags { get; }

		public AuthenticationDigests AuthenticationDigest { get; }

		public PrivacyProtocols PrivacyProtocol { get; }

		public SecureString SSHKey { get; }

		public SecureString JsonKey { get; }

		public int Id { get; }

		public Guid? AzureApplicationId { get; set; }

		public Guid? IntuneApplicationId { get; set; }

		public string ApiURL { get; set; }

		public SecureString ApiKey { get; set; }

		public string Context { get; set; }
		
		public string CloudId { get; set; }
		
		public SecureString CertificateThumbprint { get; set; }
		public SshCredentialSubType SshSubType { get; set; }

		public bool IsCredentialComplete { get; set; }

		public string LapsServer { get; set; }

		public string LapsGpo { get; set; }

		public bool IsCreatedViaLaps { get; init; }
		/// <summary>
		/// Only credentials flagged as created through LAPS report that callers must dispose them.
		/// </summary>
		public bool NeedsDispose => IsCreatedViaLaps;

		public string AwsRegionCode { get; set; }

		/// <summary>
		/// Fields are compared in this order: Type, SSH sub-type, IsGlobal (false sorts first),
		/// display name, user name, the secrets, the Azure and Intune ids, JSON key, API key,
		/// context, LAPS server and LAPS GPO. The first field that differs decides the result.
		/// Flags, digest, privacy protocol, Id, CloudId, ApiURL, certificate thumbprint, region and
		/// completeness are not compared. other must not be null, or the first access throws.
		/// String comparisons use the current culture.
		/// </summary>
		public int CompareTo(ICredential other)
		{
			// Put null values before non null values
			if (Type != other.Type)
			{
				return Type.CompareTo(other.Type);
			}
			if (SshSubType != other.SshSubType)
			{
				return SshSubType.CompareTo(other.SshSubType);
			}
			if (IsGlobal != other.IsGlobal)
			{
				return IsGlobal.CompareTo(other.IsGlobal);
			}

			if (DisplayName != other.DisplayName)
			{
				// When this side is null, other's value is compared against null, which gives a
				// positive result, and negating it puts this instance first.
				return DisplayName is null ?
					-other.DisplayName.CompareTo(DisplayName) :
					DisplayName.CompareTo(other.DisplayName);
			}

			if (Username != other.Username)
			{
				return Username is null ?
					-other.Username.CompareTo(Username) :
					Username.CompareTo(other.Username);
			}

			// The != here compares SecureString references. Two separate instances therefore fall
			// through to a comparison of their decrypted text, and equal text returns 0 so the
			// next field is checked.
			if (Password != other.Password)
			{
				// Put null values before non null values, different behavior, since empty passwords are allowed
				return Password is null ?
					-other.Password.SecureStringToString().CompareTo(Password.SecureStringToString()) :
					Password.SecureStringToString().CompareTo(other.Password.SecureStringToString());
			}
			if (Password2 != other.Password2)
			{
				// Put null values before non null values, different behavior, since empty passwords are allowed
				return Password2 is null ?
					-other.Password2.SecureStringToString().CompareTo(Password2.SecureStringToString()) :
					Password2.SecureStringToString().CompareTo(other.Password2.SecureStringToString());
			}

			if (SSHKey != other.SSHKey)
			{
				return SSHKey is null ?
					-other.SSHKey.SecureStringToString().CompareTo(SSHKey.SecureStringToString()) :
					SSHKey.SecureStringToString().CompareTo(other.SSHKey.SecureStringToString());
			}
			if (AzureApplicationId != other.AzureApplicationId)
			{
				// The nullable Guid is boxed. Guid.CompareTo(null) is positive, so negating it
				// sorts a missing id first.
				return AzureApplicationId is null ?
					-other.AzureApplicationId.Value.CompareTo(AzureApplicationId) :
					AzureApplicationId.Value.CompareTo(other.AzureApplicationId);
			}
			if (IntuneApplicationId != other.IntuneApplicationId)
			{
				return IntuneApplicationId is null ?
					-other.IntuneApplicationId.Value.CompareTo(IntuneApplicationId) :
					IntuneApplicationId.Value.CompareTo(other.IntuneApplicationId);
			}
			if (JsonKey != other.JsonKey)
			{
				return JsonKey is null ?
					-other.JsonKey.SecureStringToString().CompareTo(JsonKey.SecureStringToString()) :
					JsonKey.SecureStringToString().CompareTo(other.JsonKey.SecureStringToString());
			}
			if (ApiKey != other.ApiKey)
			{
				return ApiKey is null ?
					-other.ApiKey.SecureStringToString().CompareTo(ApiKey.SecureStringToString()) :
					ApiKey.SecureStringToString().CompareTo(other.ApiKey.SecureStringToString());
			}
			if (Context != other.Context)
			{
				return Context is null ?
					-other.Context.CompareTo(Context) :
					Context.CompareTo(other.Context);
			}
			
			if (LapsServer != other.LapsServer)
			{
				return LapsServer is null ?
					-other.LapsServer.CompareTo(LapsServer) :
					LapsServer.CompareTo(other.LapsServer);
			}
			
			if (LapsGpo != other.LapsGpo)
			{
				return LapsGpo is null ?
					-other.LapsGpo.CompareTo(LapsGpo) :
					LapsGpo.CompareTo(other.LapsGpo);
			}

			return 0;
		}

		public override bool Equals(object other)
		{
			// Equality means a CompareTo result of 0, so fields skipped by CompareTo do not affect
			// equality. Null, or an object that is not a Credential, gives false.
			return other is Credential c && this.CompareTo(c) == 0;
		}

		public override int GetHashCode()
		{
			// Hashes exactly the fields CompareTo checks, so credentials that compare equal get
			// equal hashes. Null secrets are hashed as empty strings.
			var hashCode = new HashCode();
			hashCode.Add(Type);
			hashCode.Add(SshSubType);
			hashCode.Add(IsGlobal);
			hashCode.Add(DisplayName);
			hashCode.Add(Username);
			// Each secret is decrypted to a plain string just to feed the hash.
			hashCode.Add(Password?.SecureStringToString() ?? string.Empty);
			hashCode.Add(Password2?.SecureStringToString() ?? string.Empty);
			hashCode.Add(SSHKey?.SecureStringToString() ?? string.Empty);
			hashCode.Add(AzureApplicationId);
			hashCode.Add(IntuneApplicationId);
			hashCode.Add(JsonKey?.SecureStringToString() ?? string.Empty);
			hashCode.Add(ApiKey?.SecureStringToString() ?? string.Empty);
			hashCode.Add(Context);
			hashCode.Add(LapsServer);
			hashCode.Add(LapsGpo);
			return hashCode.ToHashCode();
		}

		public override string ToString()
		{
			// Examples: display name "Lab" with user "admin" gives "Lab : admin -> ******". A
			// global credential with user "admin" gives "(Global)  : admin -> ******" and never
			// shows its display name. No name and no user with Type Windows gives "Windows
			// Credential". The password is always masked.
			string credentialString;
			if (IsGlobal)
			{
				credentialString = "(Global) ";
			}
			else if (!string.IsNullOrEmpty(DisplayName))
			{
				credentialString = DisplayName;
			}
			else
			{
				credentialString = string.Empty;
			}
			
			if (!string.IsNullOrEmpty(Username))
			{
				credentialString += $" : {Username} -> ******";
			}
			
			// Display the type if no other text
			if (string.IsNullOrWhiteSpace(credentialString))
			{
				credentialString = $"{Type.ToString()} Credential";
			}

			// Trim removes the leading space left when only the user name part was appended, so an
			// empty display name with user "bob" gives ": bob -> ******".
			return credentialString.Trim();
		}

		/// <summary>
		/// Standard dispose pattern. Only the explicit disposing path releases anything, and only
		/// four of the SecureString properties are disposed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				Password?.Dispose();
				Password2?.Dispose();
				JsonKey?.Dispose();
				ApiKey?.Dispose();
			}
		}

		public void Dispose()
		{
			Dispose(true);
			// Suppresses finalization after the secrets are released.
			GC.SuppressFinalize(this);
		}
	}
}
