/*
 * Holds one fallback entry: a date, a scanning asset and an import flag, set together by the
 * three-argument constructor or one by one through the properties.
 */
using System;
using PrineMex.Domain.Scanning;

namespace PrineMex.IBL
{
    public class FallBackClass
    {
        public FallBackClass()
        {
        }

        public FallBackClass(DateTime date, IScanningAsset myScanningAsset, bool import)
        {
            Date = date;
            MyScanningAsset = myScanningAsset;
            Import = import;
        }

        public DateTime Date { get; set; }
        public IScanningAsset MyScanningAsset { get; set; }
        public bool Import { get; set; }
    }
}
