/*
 * Holds the facts gathered about a Windows machine as plain settable properties: OS version and
 * build, user and domain, hardware identity, network address and version flags. It has no logic of
 * its own, so every value comes from the code that fills it. InventoryFactory casts the
 * ComputerScanReader result to this type before passing it to WindowsInventoryComputer.
 */
using System;
using System.Management;
using Ralvorix.Echo.Client.IBL;
using Ralvorix.Echo.Server.Domain.Enum;

namespace Ralvorix.Echo.Client.BL
{
    public class WindowsScan : IComputerScan
    {
        public bool ModeDebug { get; set; }
        public string Windowsversion { get; set; }
        /// <summary>
        /// Values rise from WinNT to Win10, with Other below Unknown and OtherFuture at
        /// int.MaxValue, so a numeric comparison places OtherFuture above every named version.
        /// </summary>
        public enum WindowsVersion
        {
            Other = -1,
            Unknown = 0,            
            WinNT = 40, 
            Win2000 = 50,
            WinXP = 51,
            Win2003 = 52,
            WinVista = 60,
            Win7 = 61,
            Win8= 62,
            Win8_1 = 63,
            Win10 = 100,
            OtherFuture = int.MaxValue
        }

        public string OScode { get; set; }
        public string OSVersion { get; set; }
        public string OSBuildnumber { get; set; }
        public string WindowsDescription { get; set; }
        public string WindowsOtherTypeDescription { get; set; }
        public string bias { get; set; }
        public string Uptime { get; set; }
        public string Username { get; set; }
        public string Userdomain { get; set; }
        public string Computername { get; set; }
        public string Computerdomain { get; set; }
        public string ComputerUnique { get; set; }
        public string LastknownIP { get; set; }
        public string LoggedOnUserSID { get; set; }
        public string Model { get; set; }
        public string Manufacturer { get; set; }
        public string SerialNumber { get; set; }
        public string MacAddress { get; set; }
        public int WindowsProducttype { get; set; }
        public int WindowsServicepack { get; set; }
        public bool IsWin2000 { get; set; }
        public bool IsVistaOrHigher { get; set; }
        public bool IsWin7OrHigher { get; set; }
        public bool IsWin10OrHigher { get; set; }
        public bool IsDomainController { get; set; }
        public bool PartOfDomain { get; set; }
        public bool IsWOW64 { get; set; }
        /// <summary>
        /// The string properties above start as null, but FailedVersion starts empty,
        /// LastInventoryScan starts at DateTime.MinValue and UpdateStatus starts at Running.
        /// </summary>
        public string FailedVersion { get; set; } = string.Empty;
        public DateTime LastInventoryScan { get; set; } = DateTime.MinValue;
        public UpdateStatus UpdateStatus { get; set; } = UpdateStatus.Running;
    }
}
