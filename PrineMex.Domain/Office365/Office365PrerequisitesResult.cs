/*
 * Reports whether prerequisites passed; Errors is get-only, starts empty and is filled in place.
 */
namespace PrineMex.Domain.Office365
{
    using System.Collections.Generic;
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class Office365PrerequisitesResult
    {
        public bool Success { get; set; }

        public List<string> Errors { get; } = new List<string>();
    }
}
