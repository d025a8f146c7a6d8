/*
 * Carries a license key and an install id as lowercase-named properties.
 */
using System.Web;

namespace LS.Models
{
    public class SubmitLicenseRequestDto
    {
        public string key { get; set; }
        public string installid { get; set; }
    }
}
