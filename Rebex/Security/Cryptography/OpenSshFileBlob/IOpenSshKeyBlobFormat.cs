/*
 * Contract for an OpenSSH key blob format: Load reads a private key from an SSH buffer, and Save
 * writes one as a blob pair.
 */
using Rebex.Security.Cryptography.Pkcs;
using Rebex.IO;

namespace Rebex.Security.Cryptography.OpenSshFileBlob
{
	#region KeyBlob
	internal interface IOpenSshKeyBlobFormat
	{
		Rebex.Security.Cryptography.Pkcs.PrivateKeyInfoNode Load(Rebex.IO.SshDataBuffer reader, string password);

		OpenSshKeyBlobPair Save(Rebex.Security.Cryptography.Pkcs.PrivateKeyInfo privateKey);
	}
	#endregion
}
