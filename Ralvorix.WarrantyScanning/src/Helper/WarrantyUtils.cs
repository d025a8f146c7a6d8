/*
 * Walks a collection of warranties and edits each matching end date in place, so the caller sees
 * the change on its own objects and nothing is returned.
 */
using System.Collections.Generic;

namespace Ralvorix.WarrantyScanning.Helper
{
    public static class WarrantyUtils
    {
        /// <summary>
        /// Moves warranty end dates that fall exactly on 23:59:59 back by one second.
        /// </summary>
        /// <param name="warranties"></param>
        public static void FixWarrantyEndDates(IEnumerable<Warranty> warranties)
        {
            foreach ( var warranty in warranties )
            {
                // Warranties without an end date are skipped.
                if ( warranty.WarrantyEndDate.HasValue )
                {
                    if ( warranty.WarrantyEndDate.Value.Hour == 23 )
                    {
                        if ( warranty.WarrantyEndDate.Value.Minute == 59 )
                        {
                            // Milliseconds are not checked, so 23:59:59.500 also matches and
                            // becomes 23:59:58.500.
                            if ( warranty.WarrantyEndDate.Value.Second == 59 )
                            {
                                warranty.WarrantyEndDate = warranty.WarrantyEndDate.Value.AddSeconds(-1);
                            }
                        }
                    }
                }
            }
        }
    }
}
