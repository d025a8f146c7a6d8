namespace PrineMex.Domain.ActiveDirectory
{
    public partial class AdUser
    {
        public AdUser()
        {
        }

        /// <summary>
        /// A user known only by name and domain (the Intune V2 scan caches the user an e-mail address names).
        /// </summary>
        public AdUser(string username, string userdomain)
        {
            Username = username;
            Userdomain = userdomain;
        }
    }
}
