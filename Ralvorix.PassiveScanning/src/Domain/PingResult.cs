/*
 * Holds one ping's outcome: whether an answer came, its TTL and its round-trip time.
 */
namespace Ralvorix.PassiveScanning.Domain
{
	public class PingResult
	{
		public bool Answer;
		public int TTL;
		public long RoundTripTime;
	}
}
