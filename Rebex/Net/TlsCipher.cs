namespace Rebex.Net
{
	/// <summary>
	/// The negotiated cipher as the handshake messages read it: its key exchange and whether it is an export
	/// suite. Its caller is the ServerKeyExchange message TLS_ServerKeyExchange.
	/// </summary>
	internal partial class TlsCipher
	{
		private readonly TlsKeyExchangeAlgorithm keyExchangeAlgorithm;

		private readonly bool exportable;

		public TlsCipher(TlsKeyExchangeAlgorithm keyExchangeAlgorithm, bool exportable)
		{
			this.keyExchangeAlgorithm = keyExchangeAlgorithm;
			this.exportable = exportable;
		}

		public TlsKeyExchangeAlgorithm KeyExchangeAlgorithm
		{
			get { return keyExchangeAlgorithm; }
		}

		public bool Exportable
		{
			get { return exportable; }
		}
	}
}
