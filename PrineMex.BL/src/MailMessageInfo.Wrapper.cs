using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Resources;
using CsvHelper;
using CsvHelper.Configuration;
using CsvHelper.TypeConversion;
using PrineMex.BL.Helpdesk;
using PrineMex.Logging;
using Rebex.Mail;
using Rebex.Mime.Headers;

internal sealed class DecimalConverter : DefaultTypeConverter
{
    public DecimalConverter()
    {
    }

    public override object ConvertFromString(string text, IReaderRow row, MemberMapData memberMapData)
    {
        decimal? result = null;
        try
        {
            result = !string.IsNullOrWhiteSpace(text)
                ? Convert.ToDecimal(text?.ToLower().Replace(StringLookup.Get(1317017206), string.Empty))
                : null;
        }
        catch
        {
            Logger.LogSection(LogSection.Import, LogLevel.Normal, StringLookup.Get(1317016623) + text + StringLookup.Get(1317051041), LoggingType.ExceptionMessage);
        }

        return result;
    }
}

internal sealed partial class MailMessageInfo : MessageInfoWrapper
{
    private readonly MailMessage message;

    public MailMessageInfo(MailMessage message)
    {
        this.message = message;
    }

    public override string[] Subject
    {
        get { return new string[] { message.Subject }; }
    }

    public override string[] Body
    {
        get { return new string[] { message.BodyHtml, message.BodyText }; }
    }

    public override string[] Attachment
    {
        get
        {
            List<string> names = new List<string>(message.Attachments.Count + message.Resources.Count);
            names.AddRange(message.Attachments.Select(attachment => GetName(attachment)));
            names.AddRange(message.Resources.Select(resource => GetName(resource)));
            return names.ToArray();
        }
    }

    public override string[] Sender
    {
        get
        {
            List<string> senders = new List<string>();
            foreach (MailAddress address in message.From)
            {
                senders.Add(address.Address);
            }
            return senders.ToArray();
        }
    }

    public override string[] Domain
    {
        get
        {
            List<string> domains = new List<string>();
            foreach (MailAddress address in message.From)
            {
                domains.Add(address.Host);
            }
            return domains.ToArray();
        }
    }
}

[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
[DebuggerNonUserCode]
internal sealed class Resources2
{
    private static ResourceManager resourceMan;
    private static CultureInfo resourceCulture;

    internal Resources2()
    {
    }

    /// <summary>The embedded Resources2.resx (it holds no licence blacklist).</summary>
    internal static ResourceManager ResourceManager => resourceMan ??= new ResourceManager("PrineMex.BL.Resources2", typeof(Resources2).Assembly);
}
