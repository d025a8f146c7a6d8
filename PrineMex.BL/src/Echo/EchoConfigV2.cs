/*
 * Holds the V2 form of the configuration: a list of wait times, each an id paired with a mode
 * name.
 */
using System.Collections.Generic;

namespace PrineMex.BL.Echo
{
    public class EchoConfigV2
    {
        public EchoConfigV2()
        {
        }

        public List<WaitTime> WaitTimes { get; set; }

        public class WaitTime
        {
            public WaitTime()
            {
            }

            public int Id { get; set; }
            public string Mode { get; set; }
        }
    }
}
