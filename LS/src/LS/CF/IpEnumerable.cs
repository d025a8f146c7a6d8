using System;
using System.Collections.Generic;
using System.Collections;

namespace LS.CF
{
    /// <summary>
    /// Enumerator to enumerate over an IpRange and return a list with all ips of a particular range
    /// </summary>
    public class IpEnumerable : IEnumerable<string>
    {
        private readonly uint start;
        private readonly uint end;

        /// <summary>
        /// Creates a new IpEnumerable
        /// </summary>
        /// <param name="start">First Ip address converted to uint</param>
        /// <param name="end">Last Ip address converted to uint</param>
        public IpEnumerable(uint start, uint end)
        {
            this.start = start;
            this.end = end;
        }

        /// <summary>
        /// Get enumerator over Ip range
        /// </summary>
        /// <returns>Ip enumerator</returns>
        public IEnumerator<string> GetEnumerator()
        {
            // Each call returns a new enumerator, so the same range can be walked more than once,
            // even at the same time.
            return new IpEnumerator(start, end);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Ip enumerator to enumerate over an Ip range
        /// </summary>
        private class IpEnumerator : IEnumerator<string>
        {
            private readonly uint start;
            private readonly uint end;
            private uint current;

            /// <summary>
            /// Creates a new Ip enumerator
            /// </summary>
            /// <param name="start">First IP address</param>
            /// <param name="end">Last IP address</param>
            public IpEnumerator(uint start, uint end)
            {
                this.start = start;
                this.end = end;
                // Positions the cursor one before start, so the first MoveNext lands on start.
                Reset();
            }

            /// <summary>
            /// Dispose Ip enumerator
            /// </summary>
            public void Dispose()
            {
            }

            /// <summary>
            /// Move Enum to next IP
            /// </summary>
            /// <returns>True if the IP exists. False if the enumerator is at the end</returns>
            public bool MoveNext()
            {
                uint lastByte;
                do
                {
                    current++;
                    lastByte = current & 0x000000FF;
                } while (lastByte == 0 || lastByte == 255);

                // The skip can carry current past end, so the range stops as soon as current
                // exceeds end, even in the middle of a skip.
                return current <= end;
            }

            /// <summary>
            /// Reset enumerator
            /// </summary>
            public void Reset()
            {
                // If start itself ends in .0 or .255, the first MoveNext skips it, the same as any
                // other address.
                current = start - 1;
            }

            /// <summary>
            /// Get current IP address
            /// </summary>
            public string Current
            {
                get
                {
                    return ((current & 0xFF000000) >> 24) + "." + ((current & 0x00FF0000) >> 16) + "." + ((current & 0x0000FF00) >> 8) + "." + (current & 0x000000FF);
                }
            }

            object System.Collections.IEnumerator.Current
            {
                get { return Current; }
            }
        }
    }
}
