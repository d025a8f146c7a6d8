/*
 * Period with Bias, Name and Id, all strings; Bias is not parsed here.
 */
using System.Xml.Serialization;

namespace Rebex.Exchange {
    internal class PeriodType {
        public string Bias;
        public string Name;
        public string Id;
        public PeriodType() {
        }
    }
}
