/*
 * Reads and creates echo relay configuration and stores its secret. The read takes an optional
 * server name that defaults to null.
 */
using System;

using PrineMex.Domain.Configuration;
using PrineMex.Domain.Echo;
using PrineMex.IDL.Base;

namespace PrineMex.IDL.Echo
{
	public interface IEchoRelayConfigRepository : IRepositoryBase<EchoRelayConfig>
	{
		EchoRelayConfig GetEchoRelayConfig(EF.Toolkit.IDbContext context, string serverName = null);
		EchoRelayConfig CreateEchoRelayConfig(EchoRelayConfig relayConfig, EF.Toolkit.IDbContext context);
		/// <summary>
		/// The secret arrives as ciphertext with a nullable keyHash, keyed by the relay config's
		/// Guid id.
		/// </summary>
		void SaveRelaySecret(Guid relayConfigId, string ciphertext, int? keyHash, EF.Toolkit.IDbContext context);
	}
}
