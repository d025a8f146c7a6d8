/*
 * Base of the result types: Success defaults to false, and both fields are always written to the
 * JSON.
 */
namespace LS.Models.API
{
    public class ApiModel
    {
        public bool Success { get; set; }
        public string Message { get; set; }
    }
}
