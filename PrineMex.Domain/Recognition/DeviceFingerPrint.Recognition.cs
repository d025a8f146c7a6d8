using PrineMex.Utilities;

namespace PrineMex.Domain.Recognition
{
    /// <summary>
    /// The device id the recognition service knows the device by, and the constructors its
    /// callers use.
    /// </summary>
    public partial class DeviceFingerPrint : IFingerPrint
    {
        public Guid? DeviceId { get; set; }

        public DeviceFingerPrint()
        {
        }

        /// <summary>
        /// A new fingerprint, stamped with the database time.
        /// </summary>
        public DeviceFingerPrint(IDateTimeService dateTimeService)
        {
            LastChanged = dateTimeService.GetDatabaseDateTime();
        }
    }
}
