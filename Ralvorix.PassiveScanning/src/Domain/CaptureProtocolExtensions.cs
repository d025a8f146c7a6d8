/*
 * Bit operations on the flags enum CaptureProtocol that strip the tunnel markers and leave the
 * underlying protocol bits.
 */
namespace Ralvorix.PassiveScanning.Domain
{
    public static class CaptureProtocolExtensions
    {
        public const CaptureProtocol Tunnels = Ralvorix.PassiveScanning.Domain.CaptureProtocol.UdpTunneled | Ralvorix.PassiveScanning.Domain.CaptureProtocol.GreTunneled;

        /// <returns>
        /// The value without the <see cref="Ralvorix.PassiveScanning.Domain.CaptureProtocol.UdpTunneled" /> and
        /// <see cref="Ralvorix.PassiveScanning.Domain.CaptureProtocol.GreTunneled" /> flags.
        /// </returns>
        public static Ralvorix.PassiveScanning.Domain.CaptureProtocol WithoutTunnels(this Ralvorix.PassiveScanning.Domain.CaptureProtocol protocol)
        {
            // Clears both tunnel bits with AND NOT and leaves every other bit unchanged, so a
            // value without tunnel flags comes back as it was.
            return protocol & ~Ralvorix.PassiveScanning.Domain.CaptureProtocolExtensions.Tunnels;
        }
    }
}
