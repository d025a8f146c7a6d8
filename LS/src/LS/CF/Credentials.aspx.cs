namespace LS.CF
{
    using System.Web;
    using Exceptions;
    using Controllers;
    using DAL;
    using Enums;

    public static class Credentials
    {
        public static void Load()
        {
            User.Current().CheckRoleRedirect(Permission.AccessScanningCredentials);
        }
    }
}
