/*
 * Plain record of an administrator's name, domain, mail, display name and whether the account is
 * licensed.
 */
namespace LS.Models.Office365
{
    public class Office365Administrator
    {
        public Office365Administrator()
        {
        }

        public bool IsLicensed { get; set; }
        public string Mail { get; set; }
        public string Userdomain { get; set; }
        public string Username { get; set; }
        public string DisplayName { get; set; }
    }
}
