/*
 * Keeps one fingerprint data string for each capture protocol.
 */
using System.Collections.Generic;
using Ralvorix.PassiveScanning.Domain;

namespace PrineMex.BL.Recognition
{
  public class FingerPrintCollection
  {
    public readonly Dictionary<CaptureProtocol, string> FingerPrints = new Dictionary<CaptureProtocol, string>();

    public void AddOrUpdate(CaptureProtocol protocol, string data)
    {
      // The indexer replaces any existing entry, so a repeated protocol keeps only its latest
      // data.
      FingerPrints[protocol] = data;
    }
  }
}
