namespace Rebex.Mail
{
    /// <summary>
    /// Every value is explicit and none is 0, so default(MapiPropertyId) matches no member.
    /// </summary>
    internal enum MapiPropertyId
    {
        TransportMessageHeaders = 125,
        RtfCompressed = 4105,
        BodyHtml = 4115,
        SenderName = 3098,
        SenderEmailAddress = 3103,
        DisplayBcc = 3586,
        DisplayCc = 3587,
        DisplayTo = 3588,
        NormalizedSubject = 3613,
        ObjectType = 4094,
        DisplayName = 12289,
        CreationTime = 12295,
        AttachDataBinary = 14081,
        AttachLongFilename = 14087,
        AttachMimeTag = 14094,
        AttachContentId = 14098
    }
}
