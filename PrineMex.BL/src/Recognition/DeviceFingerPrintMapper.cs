/*
 * Converts between the stored DeviceFingerPrint and the passive-scanning CaptureDetailsData in
 * both directions, as extension methods. Protocol travels as an int cast of the CaptureProtocol
 * enum, so the two sides only agree while their numeric values match.
 */
using PrineMex.Domain.Recognition;
using PrineMex.Utilities;
using PassiveScanning = Ralvorix.PassiveScanning;

namespace PrineMex.BL.Recognition
{
  public static class DeviceFingerPrintMapper
  {
    public static PassiveScanning.Domain.CaptureDetailsData MapToCaptureDetails(this DeviceFingerPrint details)
    {
      // Id is copied across, so a capture built from a stored fingerprint still points back to
      // that record.
      return new PassiveScanning.Domain.CaptureDetailsData((PassiveScanning.Domain.CaptureProtocol)details.Protocol,
                                                           details.MessageType, details.Data, details.IsDirty)
      {
        Id = details.Id
      };
    }
    public static DeviceFingerPrint MapFromCaptureDetails(this PassiveScanning.Domain.CaptureDetailsData details,
                                                          IDateTimeService dateTimeService,
                                                          global::System.String macAddress)
    {

      // macAddress must be non-null, since it is upper-cased invariantly. Each call stamps a new
      // random DeviceId, so mapping the same capture twice gives two different device ids.
      return new DeviceFingerPrint(dateTimeService)
      {
        MacAddress = macAddress.ToUpperInvariant(),
        Protocol = (global::System.Int32)details.Protocol,
        MessageType = details.MessageType,
        Data = details.Data,
        IsDirty = details.IsDirty,
        DeviceId = global::System.Guid.NewGuid()
      };
    }
  }
}
