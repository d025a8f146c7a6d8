/*
 * Form field names; the ToString text of Action is the field name the parser looks up.
 */
namespace Ralvorix.OT.Models.Enums
{
    internal enum RequestParam
    {
        Action
    }
}
