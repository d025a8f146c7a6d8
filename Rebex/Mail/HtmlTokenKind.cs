namespace Rebex.Mail
{
    /// <summary>
    /// Four members valued 0 to 3 in declaration order.
    /// </summary>
    internal enum HtmlTokenKind
    {
        End,
        Tag,
        Text,
        Comment
    }
}
