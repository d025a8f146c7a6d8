/*
 * Holds an inclusive range of addresses as unsigned 32-bit numbers. The range can be built from
 * numbers, from strings or from IPAddress values, with IPAddressExtensions doing the conversion.
 * Parse turns text into an interval, and In tests whether a number lies inside it. GetEnumerator
 * lets foreach walk the range as address strings, skipping numbers whose low byte is 0 or 0xFF.
 */
namespace LS {
    using System;
    using System.Collections.Generic;
    using System.Net;

    public class IPInterval {
        public readonly uint StartIP;
        public readonly uint EndIP;

        public IPInterval(uint StartIP, uint EndIP) {
            this.StartIP = StartIP;
            this.EndIP = EndIP;
        }

        public IPInterval(string StartIP, string EndIP)
            : this(IPAddressExtensions.IPAddressToNumber(StartIP), IPAddressExtensions.IPAddressToNumber(EndIP)) { }

        public IPInterval(IPAddress StartIP, IPAddress EndIP)
            : this(IPAddressExtensions.IPAddressToNumber(StartIP), IPAddressExtensions.IPAddressToNumber(EndIP)) { }

        /// <summary>
        /// Accepts "start - end", with optional spaces around the dash, or a single address, which
        /// gives a one-address interval. Anything else returns null, including text with more than
        /// one dash. Start and end are not reordered.
        /// </summary>
        public static IPInterval Parse(string target) {
            IPAddress start;
            IPAddress end;
            var parts = target.Split(new[] { '-' });
            if ((parts.Length == 2) && IPAddress.TryParse(parts[0].Trim(), out start) && IPAddress.TryParse(parts[1].Trim(), out end)) {
                return new IPInterval(start, end);
            }

            if (IPAddress.TryParse(target, out start)) {
                return new IPInterval(start, start);
            }

            return null;
        }


        /// <summary>
        /// Both bounds are inclusive, so an interval whose start exceeds its end contains nothing.
        /// </summary>
        public bool In(uint ip) {
            return (this.StartIP <= ip) && (ip <= this.EndIP);
        }

        public override string ToString() {
            return IPAddressExtensions.NumberToIPAddress(StartIP) + " - " + IPAddressExtensions.NumberToIPAddress(EndIP);
        }

        public IEnumerator<string> GetEnumerator() {
            return new IPIntervalEnumerator(StartIP, EndIP);
        }

        private class IPIntervalEnumerator : IEnumerator<string> {
            private readonly uint start;
            private readonly uint end;
            private uint current;

            public IPIntervalEnumerator(uint start, uint end) {
                this.start = start;
                this.end = end;
                this.Reset();
            }

            public void Dispose() { }

            /// <summary>
            /// Skips numbers whose low byte is 0 or 0xFF. From a low byte of 0xFE, two steps are
            /// skipped and the next result ends in 0x01 of the following block. A skip can carry
            /// current past end, which ends the walk.
            /// </summary>
            public bool MoveNext() {
                uint addition;
                do {
                    ++current;
                    addition = current & 0x000000FF;
                } while ((addition == 0) || (addition == 0xFF));
                return current <= end;
            }

            public void Reset() {
                current = start - 1;
            }

            public string Current {
                get {
                    return IPAddressExtensions.NumberToIPAddress(current);
                }
            }

            object System.Collections.IEnumerator.Current {
                get {
                    return this.Current;
                }
            }
        }
    }
}
