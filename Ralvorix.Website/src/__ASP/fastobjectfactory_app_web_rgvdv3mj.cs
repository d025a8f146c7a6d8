/*
 * Holds private static methods that each build one page class with its parameterless constructor;
 * the private constructor blocks instantiation from outside the class.
 */
namespace __ASP
{
    using System.Runtime.CompilerServices;

    internal class FastObjectFactory_app_web_rgvdv3mj
    {
        private FastObjectFactory_app_web_rgvdv3mj()
        {
        }

        private static object Create_ASP_software_organizationoffice365_aspx()
        {
            return new ASP.software_organizationoffice365_aspx();
        }

        private static object Create_ASP_software_report_aspx()
        {
            return new ASP.software_report_aspx();
        }
    }
}
