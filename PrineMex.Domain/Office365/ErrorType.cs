/*
 * Pairs a numeric error type id with its name, as plain data with no behaviour.
 */
namespace PrineMex.Domain.Office365
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public class ErrorType
    {
        public int ErrorTypeId { get; set; }

        public string ErrorName { get; set; }
    }
}
