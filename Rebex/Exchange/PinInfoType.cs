/*
 * PIN string with four status booleans that lack Specified flags, so false also means unset.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PinInfoType {
        public string Pin;
        public bool IsValid;
        public bool PinExpired;
        public bool LockedOut;
        public bool FirstTimeUser;
        public PinInfoType() {
        }
    }
}
