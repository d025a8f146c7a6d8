/*
 * Reports the licence as valid: IsValid returns true without any check.
 */
namespace Ralvorix.Echo.Client.Application
{
    public class Licence
    {
        public bool IsValid()
        {
            return true;
        }
    }
}
