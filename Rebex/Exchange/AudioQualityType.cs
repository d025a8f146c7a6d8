/*
 * Audio quality sample of float metrics plus a codec name; no float has a Specified flag, so an
 * unset metric reads as 0.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class AudioQualityType {
        public float NMOS;
        public float NMOSDegradation;
        public float NMOSDegradationPacketLoss;
        public float NMOSDegradationJitter;
        public float Jitter;
        public float PacketLoss;
        public float RoundTrip;
        public float BurstDensity;
        public float BurstDuration;
        public string AudioCodec;
        public AudioQualityType() {
        }
    }
}
