/*
 * Declares the contract for building client configuration bytes and converting configuration item
 * lists to and from XML.
 */
using System.Collections.Generic;
using PrineMex.Domain.Echo;
using Ralvorix.EF.Toolkit;
using System;

namespace PrineMex.IBL
{
    public interface IClientConfigManager
    {
		/// <summary>
		/// The agent key is nullable, so callers may omit it.
		/// </summary>
		byte[] CreateConfig(Guid? agentKey, Guid groupId, string dalteLorVersion);
        void FillGeneralConfig(EchoConfig config, IDbContext dbContext);
        byte[] ToXml(List<DalteLorConfigItem> configItems);
        List<DalteLorConfigItem> FromXml(string xml);
    }
}
