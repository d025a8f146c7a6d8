/*
 * Bundles a scan file stream with the RequestAction to apply to it.
 */
using Ralvorix.OT.Models.Enums;
using System.IO;

namespace Ralvorix.OT.Models
{
    internal class RequestVariable
    {
        public Stream ScanFile { get; set; }
        public RequestAction Action { get; set; }
    }
}
