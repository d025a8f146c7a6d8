namespace PrineMex.Domain.Echo
{
    /// <summary>
    /// An agent's configuration as XML (UTF-8 bytes) in both layouts, the original and v2.
    /// </summary>
    public class DalteLorConfig
    {
        public byte[] Config { get; }
        public byte[] ConfigV2 { get; }

        public DalteLorConfig(byte[] config, byte[] configV2)
        {
            Config = config;
            ConfigV2 = configV2;
        }
    }
}
