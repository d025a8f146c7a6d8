/*
 * Creates RSA key pairs for hub links and decrypts incoming data packages with the private key
 * kept for the package's hub. GenerateRsaKey returns the public key bytes and the full key XML
 * encrypted through IDataEncryption. DecryptDataPackage loads the hub link by the package's HubId
 * and rejects links still Pending. It then decrypts the link's SecurityOptions with the same
 * IDataEncryption and passes the resulting key to hybrid decryption of the packet.
 */
using System;
using Ralvorix.EF.Toolkit;
using PrineMex.BL.NetworkDiscovery.OT.Security;
using PrineMex.Domain.Enums.NetworkDiscovery;
using PrineMex.Domain.OT;
using PrineMex.IBL.NetworkDiscovery.OT;
using PrineMex.IDL.OT;
using PrineMex.Logging;
using PrineMex.Utilities.Encryption;

namespace PrineMex.BL.NetworkDiscovery.OT;

public class EncryptionManagerOT : IEncryptionManagerOT
{
	private readonly IDataEncryption _dataEncryption;

	private readonly IDbContextFactory _dbContextFactory;

	private readonly IOTHubLinkRepository _hubLinkRepository;

	public EncryptionManagerOT(IDataEncryption dataEncryption, IDbContextFactory dbContextFactory, IOTHubLinkRepository hubLinkRepository)
	{
		_dataEncryption = dataEncryption;
		_dbContextFactory = dbContextFactory;
		_hubLinkRepository = hubLinkRepository;
	}

	public (byte[] PublicKey, string PrivateKey) GenerateRsaKey()
	{
		RsaKey rsaKey = new RsaKey(2048);
		byte[] item = rsaKey.ExportPublicKey();
		// includePrivateParameters is true, so the XML holds the whole key pair, and it is
		// encrypted before being returned.
		string item2 = _dataEncryption.Encrypt(rsaKey.ToXmlString(includePrivateParameters: true));
		return (PublicKey: item, PrivateKey: item2);
	}

	public string DecryptDataPackage(DataPackage dataPackage)
	{
		RsaKey privateKey = GetHubLinkPrivateKeyById(dataPackage.HubId);
		HybridEncryption hybridEncryption = new HybridEncryption();
		return hybridEncryption.DecryptToString(privateKey, dataPackage.EncryptedPacket, null);
	}

	private RsaKey GetHubLinkPrivateKeyById(Guid hubId)
	{
		ContextManager context = new ContextManager(_dbContextFactory);
		try
		{
			HubLink hubLinkByHubId = _hubLinkRepository.GetHubLinkByHubId(hubId, context.Context);
			// Packages from a hub whose link is still Pending are refused: a warning is logged and
			// an exception stops decryption.
			if (hubLinkByHubId.ApprovalStatus == LinkStatus.Pending)
			{
				Logger.LogSection(LogSection.ModuleDiscovery, LogLevel.Warning, $"The incoming data package has a hubId '{hubLinkByHubId.HubId}' with link status 'Pending'", LoggingType.Details);
				throw new InvalidOperationException($"The incoming data package has a hubId '{hubLinkByHubId.HubId}' with link status 'Pending'");
			}
			string value = _dataEncryption.Decrypt(hubLinkByHubId.SecurityOptions);
			// The key is rebuilt at 2048 bits, the same size GenerateRsaKey uses.
			return new RsaKey(2048, value);
		}
		finally
		{
			((IDisposable)context)?.Dispose();
		}
	}
}
