/*
 * A plain name and value pair in which both fields are written even when null.
 */
namespace LS.Models.API
{
    public class ApiCustomField
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
