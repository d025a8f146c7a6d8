/*
 * Two enums whose default zero values are Url and DoNothing.
 */
namespace PrineMex.BL.Mailing.Sanitizer
{
    public enum HtmlSanitizerCheckType
    {
        Url = 0,
        AllowAttribute = 1
    }

    public enum SanitizerOperation
    {
        DoNothing = 0,
        FlattenTag = 1,
        RemoveTag = 2,
        RemoveAttribute = 3
    }
}
