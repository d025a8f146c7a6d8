namespace PrineMex.BL
{
    public partial class IntuneManager
    {
        /// <summary>
        /// The accessors of the user a device's e-mail address was found for (the rest of UserIdentity).
        /// </summary>
        private sealed partial class UserIdentity
        {
            public string GetDomain() => _domain;

            public string GetUserName() => _userName;
        }
    }
}
