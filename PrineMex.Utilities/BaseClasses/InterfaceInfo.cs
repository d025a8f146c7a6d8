using System;
using System.Collections.Generic;
using PrineMex.Utilities.Strings;

namespace PrineMex.Utilities.BaseClasses
{
    /// <summary>
    /// One network interface, with its settings and addresses held as strings as they were read.
    /// </summary>
    public class InterfaceInfo
    {
        public String Index { get; set; }
        public String Descr { get; set; }
        public String Name { get; set; }
        public String Alias { get; set; }
        public String Type { get; set; }
        public String MTU { get; set; }
        public String Speed { get; set; }
        public String HighSpeed { get; set; }
        public String PhysAddress { get; set; }
        public String AdminStatus { get; set; }
        public String OperStatus { get; set; }
        public String DefaultGateway { get; set; }
        public String IpAddress { get; set; }
        public String Mask { get; set; }
        public List<String> connectedDevices { get; set; }
        public List<String> vlans { get; set; }

        /// <summary>
        /// Connected devices hidden because a device allowed behind a switch is seen on the same interface.
        /// </summary>
        public List<String> SuppressedConnectedDevices { get; } = new List<String>();

        /// <summary>
        /// True for a MAC that belongs to no virtual machine vendor range (see UplinkMacValid).
        /// </summary>
        public static bool IsPhysicalMac(string mac) => UplinkMacValid(mac);

        /// <summary>
        /// Checks if there are more than 3 macaddresses that all are uplinks.
        /// So if its not an uplink the interface is related with a single (or multiple devices).
        /// </summary>        
        public bool IsUplink
        {
            get
            {
                try
                {
                    if (connectedDevices == null)
                        return false;

                    //How many uplink macs we got ?
                    int invalid = 0;
                    foreach (var macaddress in connectedDevices)
                    {
                        if (UplinkMacValid(macaddress))
                        {
                            // Despite the name, this counts MACs that pass the filter, that is
                            // MACs that are not virtual.
                            invalid++;

                            //When we got more than 3 its an uplink
                            if (invalid > 3)
                            {
                                return true;
                            }
                        }
                    }
                }
                catch
                {

                }

                //In doubt it is not an uplink.
                return false;
            }

        }


        /// <summary>
        /// Returns false if the mac addres belongs to a ms Generation1 vm, ms Generation 2 vm, virtual box, vmware, or citrix
        /// </summary>
        /// <param name="mac"></param>
        /// <returns></returns>
        private static bool UplinkMacValid(string mac)
        {
            if (string.IsNullOrWhiteSpace(mac))
                return false;

            //Make mac camp
            mac = mac.Trim().Replace(' ', ':');
            mac = mac.Left(8).ToUpperInvariant();

            //Return true if the mac is a valid uplink mac (whenever not so far)
            return mac != "00:50:56" && //VMWare
                   mac != "00:0C:29" && //VMWare
                   mac != "00:05:69" && //VMWare
                   mac != "00:03:FF" && //Microsoft Generation 0
                   mac != "00:15:5D" && //Microsoft Generation 1
                   mac != "00:1C:42" && //Microsoft Generation 1
                   mac != "00:0F:4B" && //Microsoft Generation 2
                   mac != "00:16:3E" && //Xen
                   mac != "08:00:27";   //Virtual Box            
        }
    }
}
