using System;
using System.Xml;

namespace Rebex.Exchange
{
  /// <summary>
  /// Class NSW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.PPY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.PPY}" />
  internal class NSW : XmlObjectWriter<PPY>
  {
    private TNW baseWriter;
    private JYW configurationNameWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="NSW" /> class.
    /// </summary>
    public NSW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      // The base writer is created with a null element name. Its fields are written directly
      // inside this element, with no wrapper of their own, and always before the fields written
      // here.
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    /// <summary>
    /// Looks up a shared writer by the key namespace + "/" + element name and builds and registers
    /// one only when the lookup returns null. Two callers asking for the same name and namespace
    /// get the same instance, so the writer must keep no per-request state. The same pattern
    /// repeats in every YE method in this file.
    /// </summary>
    public static NSW YE(string elementName, string xmlNamespace)
    {
      // The key joins namespace and element name with "/". A null element name gives a key that
      // ends in "/", so the nameless base writers are cached apart from the named ones.
      NSW instance = XmlWriterCache.Find<NSW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new NSW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes the request as one element. The base fields come first, then the configuration name,
    /// then the properties value. Changing this order changes the order of the child elements in
    /// the request body.
    /// </summary>
    public override void Write(XmlWriter writer, PPY request)
    {
      // A null element name means the caller owns the enclosing element, so only the children are
      // written. The matching end element below uses the same test, which keeps start and end
      // paired.
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      if (request.YT != null)
      {
        // The child writer comes from the shared cache on each call. The field only holds the last
        // instance returned; it is not set up in the constructor.
        configurationNameWriter = JYW.YE("UserConfigurationName", "http://schemas.microsoft.com/exchange/services/2006/messages");
        configurationNameWriter.WE(writer, request.YT);
      }
      // The value is cast to Enum so the enum overload of ValueWriter.C is chosen. It is written
      // even when the configuration name was skipped.
      ValueWriter.Write(writer, (Enum)request.OT, "UserConfigurationProperties", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class ESW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.IPY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.IPY}" />
  internal class ESW : XmlObjectWriter<IPY>
  {
    private TNW baseWriter;
    private JYW configurationNameWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="ESW" /> class.
    /// </summary>
    public ESW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static ESW YE(string elementName, string xmlNamespace)
    {
      ESW instance = XmlWriterCache.Find<ESW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new ESW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Same layout as NSW but without the properties value: base fields, then the configuration
    /// name only when it is set.
    /// </summary>
    public override void Write(XmlWriter writer, IPY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      if (request.YT != null)
      {
        configurationNameWriter = JYW.YE("UserConfigurationName", "http://schemas.microsoft.com/exchange/services/2006/messages");
        configurationNameWriter.WE(writer, request.YT);
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class SSW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.BPY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.BPY}" />
  internal class SSW : XmlObjectWriter<BPY>
  {
    private TNW baseWriter;
    private NOW configurationWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="SSW" /> class.
    /// </summary>
    public SSW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static SSW YE(string elementName, string xmlNamespace)
    {
      SSW instance = XmlWriterCache.Find<SSW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new SSW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes the base fields and then, if present, the full UserConfiguration element built by its
    /// own writer.
    /// </summary>
    public override void Write(XmlWriter writer, BPY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      if (request.WT != null)
      {
        configurationWriter = NOW.YE("UserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages");
        configurationWriter.Write(writer, request.WT);
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class VSW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.FPY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.FPY}" />
  internal class VSW : XmlObjectWriter<FPY>
  {
    private TNW baseWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="VSW" /> class.
    /// </summary>
    public VSW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static VSW YE(string elementName, string xmlNamespace)
    {
      VSW instance = XmlWriterCache.Find<VSW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new VSW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// SmtpAddress and SharedFolderId are always passed to ValueWriter.C. DataType is written only
    /// when the TT flag is set, so a default enum value is not sent unless it was asked for.
    /// </summary>
    public override void Write(XmlWriter writer, FPY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      ValueWriter.Write(writer, request.PC, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (request.TT)
        ValueWriter.Write(writer, (Enum)request.AT, "DataType", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      ValueWriter.Write(writer, request.JT, "SharedFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class ZSW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.XPY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.XPY}" />
  internal class ZSW : XmlObjectWriter<XPY>
  {
    private TNW baseWriter;
    private HBC folderIdWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="ZSW" /> class.
    /// </summary>
    public ZSW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static ZSW YE(string elementName, string xmlNamespace)
    {
      ZSW instance = XmlWriterCache.Find<ZSW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new ZSW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes the base fields and, if present, the folder id under the name SharingFolderId.
    /// </summary>
    public override void Write(XmlWriter writer, XPY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      if (request.RT != null)
      {
        folderIdWriter = HBC.YE("SharingFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
        folderIdWriter.Write(writer, request.RT);
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class HSW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.MPY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.MPY}" />
  internal class HSW : XmlObjectWriter<MPY>
  {
    private TNW baseWriter;
    private HBC folderIdWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="HSW" /> class.
    /// </summary>
    public HSW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static HSW YE(string elementName, string xmlNamespace)
    {
      HSW instance = XmlWriterCache.Find<HSW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new HSW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Order of children: base fields, folder id, sender address, then the recipient list.
    /// </summary>
    public override void Write(XmlWriter writer, MPY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      if (request.QT != null)
      {
        folderIdWriter = HBC.YE("IdOfFolderToShare", "http://schemas.microsoft.com/exchange/services/2006/messages");
        folderIdWriter.Write(writer, request.QT);
      }
      ValueWriter.Write(writer, request.KT, "SenderSmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      // A null list writes no Recipients element at all. An empty list writes an empty Recipients
      // wrapper.
      if (request.AO != null)
      {
        // The wrapper sits in the messages namespace with the fixed prefix "m", while each
        // SmtpAddress inside it uses the types namespace.
        writer.WriteStartElement("m", "Recipients", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (string recipient in request.AO)
          ValueWriter.Write(writer, recipient, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
        writer.WriteEndElement();
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class PSW.
  /// Implements the <see cref="Rebex.Exchange.APC" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.APC" />
  internal class PSW : APC
  {
    /// <summary>
    /// PSW derives from APC rather than XmlObjectWriter, and its WE is a plain method, not an override. Writers
    /// built on it call it directly as their base writer.
    /// </summary>
    private TNW baseWriter;
    private EmailAddressXmlWriter mailboxWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="PSW" /> class.
    /// </summary>
    public PSW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static PSW YE(string elementName, string xmlNamespace)
    {
      PSW instance = XmlWriterCache.Find<PSW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new PSW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes the base fields and an optional Mailbox element. ISW, BSW, FSW and XSW pass their own
    /// requests here, so those request types must be usable as DIY.
    /// </summary>
    public void WE(XmlWriter writer, DIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      if (request.UT != null)
      {
        mailboxWriter = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/messages");
        mailboxWriter.Write(writer, request.UT);
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class ISW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.CIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.CIY}" />
  internal class ISW : XmlObjectWriter<CIY>
  {
    private PSW baseWriter;
    private XOW delegateUserWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="ISW" /> class.
    /// </summary>
    public ISW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      // The base writer is the nameless PSW. The mailbox it writes comes before this writer's own
      // children.
      baseWriter = PSW.YE(null, xmlNamespace);
    }


    public static ISW YE(string elementName, string xmlNamespace)
    {
      ISW instance = XmlWriterCache.Find<ISW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new ISW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Order of children: base fields and mailbox, then DelegateUsers, then DeliverMeetingRequests.
    /// </summary>
    public override void Write(XmlWriter writer, CIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      // A null delegate list writes no DelegateUsers wrapper. An empty list writes an empty
      // wrapper.
      if (request.GT != null)
      {
        writer.WriteStartElement("m", "DelegateUsers", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (OQY delegateUser in request.GT)
        {
          // The writer is fetched again on each pass. Because of the cache it is the same instance
          // every time.
          delegateUserWriter = XOW.YE("DelegateUser", "http://schemas.microsoft.com/exchange/services/2006/types");
          delegateUserWriter.Write(writer, delegateUser);
        }
        writer.WriteEndElement();
      }
      // DeliverMeetingRequests is written only when the NT flag is set. When the flag is clear,
      // the LT value is ignored.
      if (request.NT)
        ValueWriter.Write(writer, (Enum)request.LT, "DeliverMeetingRequests", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class BSW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.WIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.WIY}" />
  internal class BSW : XmlObjectWriter<WIY>
  {
    private PSW baseWriter;
    private MOW userIdWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="BSW" /> class.
    /// </summary>
    public BSW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = PSW.YE(null, xmlNamespace);
    }


    public static BSW YE(string elementName, string xmlNamespace)
    {
      BSW instance = XmlWriterCache.Find<BSW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new BSW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes the mailbox from the base writer, then an optional UserIds list.
    /// </summary>
    public override void Write(XmlWriter writer, WIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      if (request.ET != null)
      {
        writer.WriteStartElement("m", "UserIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (AQY userId in request.ET)
        {
          userIdWriter = MOW.YE("UserId", "http://schemas.microsoft.com/exchange/services/2006/types");
          userIdWriter.Write(writer, userId);
        }
        writer.WriteEndElement();
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class FSW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.YIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.YIY}" />
  internal class FSW : XmlObjectWriter<YIY>
  {
    private PSW baseWriter;
    private XOW delegateUserWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="FSW" /> class.
    /// </summary>
    public FSW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = PSW.YE(null, xmlNamespace);
    }


    public static FSW YE(string elementName, string xmlNamespace)
    {
      FSW instance = XmlWriterCache.Find<FSW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new FSW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Same layout as ISW: base fields and mailbox, delegate list, then the flagged
    /// DeliverMeetingRequests value.
    /// </summary>
    public override void Write(XmlWriter writer, YIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      if (request.GT != null)
      {
        writer.WriteStartElement("m", "DelegateUsers", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (OQY delegateUser in request.GT)
        {
          delegateUserWriter = XOW.YE("DelegateUser", "http://schemas.microsoft.com/exchange/services/2006/types");
          delegateUserWriter.Write(writer, delegateUser);
        }
        writer.WriteEndElement();
      }
      if (request.NT)
        ValueWriter.Write(writer, (Enum)request.LT, "DeliverMeetingRequests", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class XSW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.OIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.OIY}" />
  internal class XSW : XmlObjectWriter<OIY>
  {
    private PSW baseWriter;
    private MOW userIdWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="XSW" /> class.
    /// </summary>
    public XSW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = PSW.YE(null, xmlNamespace);
    }


    public static XSW YE(string elementName, string xmlNamespace)
    {
      XSW instance = XmlWriterCache.Find<XSW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new XSW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// IncludePermissions is written before the UserIds list and is passed to ValueWriter.C on
    /// every call. Its last argument is XmlValueKind.Attribute, where most values here use XmlValueKind.Element.
    /// </summary>
    public override void Write(XmlWriter writer, OIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      ValueWriter.Write(writer, request.ST, "IncludePermissions", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
      if (request.ET != null)
      {
        writer.WriteStartElement("m", "UserIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (AQY userId in request.ET)
        {
          userIdWriter = MOW.YE("UserId", "http://schemas.microsoft.com/exchange/services/2006/types");
          userIdWriter.Write(writer, userId);
        }
        writer.WriteEndElement();
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class MSW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.AIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.AIY}" />
  internal class MSW : XmlObjectWriter<AIY>
  {
    private TNW baseWriter;
    private QAW alternateIdWriter;
    private JAW alternatePublicFolderIdWriter;
    private RAW alternatePublicFolderItemIdWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="MSW" /> class.
    /// </summary>
    public MSW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static MSW YE(string elementName, string xmlNamespace)
    {
      MSW instance = XmlWriterCache.Find<MSW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new MSW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// DestinationFormat comes before SourceIds and is always passed to ValueWriter.C.
    /// </summary>
    public override void Write(XmlWriter writer, AIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      ValueWriter.Write(writer, (Enum)request.ZT, "DestinationFormat", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
      if (request.VT != null)
      {
        writer.WriteStartElement("m", "SourceIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (GQY sourceId in request.VT)
        {
          // The type tests use exact type equality. An item whose runtime type is a subclass of
          // one of the three types, or any other GQY, writes nothing and is skipped without an
          // error.
          if (sourceId.GetType() == typeof(EQY))
          {
            alternateIdWriter = QAW.YE("AlternateId", "http://schemas.microsoft.com/exchange/services/2006/types");
            alternateIdWriter.Write(writer, (EQY)sourceId);
          }
          // The three tests are separate ifs, not else-ifs. Each item still matches at most one of
          // them, because its runtime type is a single type.
          if (sourceId.GetType() == typeof(LQY))
          {
            alternatePublicFolderIdWriter = JAW.YE("AlternatePublicFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
            alternatePublicFolderIdWriter.Write(writer, (LQY)sourceId);
          }
          if (sourceId.GetType() == typeof(NQY))
          {
            alternatePublicFolderItemIdWriter = RAW.YE("AlternatePublicFolderItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
            alternatePublicFolderItemIdWriter.Write(writer, (NQY)sourceId);
          }
        }
        // Closes SourceIds. An empty or all-skipped list still leaves an empty wrapper.
        writer.WriteEndElement();
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class DVW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.TIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.TIY}" />
  internal class DVW : XmlObjectWriter<TIY>
  {
    private TNW baseWriter;
    private EmailAddressXmlWriter mailboxWriter;
    private XmlWriter_OofSettings oofSettingsWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="DVW" /> class.
    /// </summary>
    public DVW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static DVW YE(string elementName, string xmlNamespace)
    {
      DVW instance = XmlWriterCache.Find<DVW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new DVW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Mailbox is written before UserOofSettings.
    /// </summary>
    public override void Write(XmlWriter writer, TIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      // The mailbox is written only when its runtime type is exactly BSY. Any other type,
      // including a subclass, is dropped without an error.
      if (request.UT != null)
        if (request.UT.GetType() == typeof(BSY))
        {
          mailboxWriter = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
          mailboxWriter.WE(writer, request.UT);
        }
      // The settings are written only when their runtime type is exactly ULY. Other types are
      // dropped.
      if (request.HT != null)
        if (request.HT.GetType() == typeof(ULY))
        {
          oofSettingsWriter = XmlWriter_OofSettings.YE("UserOofSettings", "http://schemas.microsoft.com/exchange/services/2006/types");
          oofSettingsWriter.WE(writer, request.HT);
        }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class CVW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.JIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.JIY}" />
  internal class CVW : XmlObjectWriter<JIY>
  {
    private TNW baseWriter;
    private EmailAddressXmlWriter mailboxWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="CVW" /> class.
    /// </summary>
    public CVW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static CVW YE(string elementName, string xmlNamespace)
    {
      CVW instance = XmlWriterCache.Find<CVW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new CVW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes the base fields and the mailbox, the latter only when its runtime type is exactly
    /// BSY.
    /// </summary>
    public override void Write(XmlWriter writer, JIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      if (request.UT != null)
        if (request.UT.GetType() == typeof(BSY))
        {
          mailboxWriter = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
          mailboxWriter.WE(writer, request.UT);
        }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class WVW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.RIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.RIY}" />
  internal class WVW : XmlObjectWriter<RIY>
  {
    private TNW baseWriter;
    private XmlWriter_SerializableTimeZone timeZoneWriter;
    private VGW mailboxDataWriter;
    private EGW freeBusyOptionsWriter;
    private NGW suggestionsOptionsWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="WVW" /> class.
    /// </summary>
    public WVW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static WVW YE(string elementName, string xmlNamespace)
    {
      WVW instance = XmlWriterCache.Find<WVW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new WVW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Order of children: TimeZone, MailboxDataArray, FreeBusyViewOptions, SuggestionsViewOptions.
    /// Each optional part is written only when its runtime type matches exactly. Values of other
    /// types are dropped without an error.
    /// </summary>
    public override void Write(XmlWriter writer, RIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      if (request.RC != null)
        if (request.RC.GetType() == typeof(BLY))
        {
          timeZoneWriter = XmlWriter_SerializableTimeZone.YE("TimeZone", "http://schemas.microsoft.com/exchange/services/2006/types");
          timeZoneWriter.WE(writer, request.RC);
        }
      if (request.PT != null)
      {
        writer.WriteStartElement("m", "MailboxDataArray", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (FSY mailboxData in request.PT)
        {
          // Each entry gets an empty element name, not null. The null tests in this file would
          // treat an empty name as a real name.
          mailboxDataWriter = VGW.YE("", "http://schemas.microsoft.com/exchange/services/2006/types");
          mailboxDataWriter.Write(writer, mailboxData);
        }
        writer.WriteEndElement();
      }
      // The free/busy and suggestions options are independent; either, both or neither may be
      // written.
      if (request.IT != null)
        if (request.IT.GetType() == typeof(ISY))
        {
          freeBusyOptionsWriter = EGW.YE("FreeBusyViewOptions", "http://schemas.microsoft.com/exchange/services/2006/types");
          freeBusyOptionsWriter.WE(writer, request.IT);
        }
      if (request.BT != null)
        if (request.BT.GetType() == typeof(PSY))
        {
          suggestionsOptionsWriter = NGW.YE("SuggestionsViewOptions", "http://schemas.microsoft.com/exchange/services/2006/types");
          suggestionsOptionsWriter.WE(writer, request.BT);
        }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class YVW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.QIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.QIY}" />
  internal class YVW : XmlObjectWriter<QIY>
  {
    private TNW baseWriter;
    private BLW itemShapeWriter;
    private TYW syncFolderIdWriter;
    private ItemIdXmlWriter itemIdWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="YVW" /> class.
    /// </summary>
    public YVW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static YVW YE(string elementName, string xmlNamespace)
    {
      YVW instance = XmlWriterCache.Find<YVW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new YVW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Order of children: ItemShape, SyncFolderId, SyncState, Ignore, MaxChangesReturned,
    /// SyncScope.
    /// </summary>
    public override void Write(XmlWriter writer, QIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      if (request.EW != null)
      {
        itemShapeWriter = BLW.YE("ItemShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
        itemShapeWriter.Write(writer, request.EW);
      }
      if (request.FT != null)
      {
        syncFolderIdWriter = TYW.YE("SyncFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
        syncFolderIdWriter.Write(writer, request.FT);
      }
      // SyncState is passed to ValueWriter.C on every call, even when it is null. The same holds
      // for MaxChangesReturned below.
      ValueWriter.Write(writer, request.XT, "SyncState", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      // A null ignore list writes no Ignore element. An empty list writes an empty Ignore element.
      if (request.MT != null)
      {
        writer.WriteStartElement("m", "Ignore", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (MXW itemId in request.MT)
        {
          itemIdWriter = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
          itemIdWriter.Write(writer, itemId);
        }
        writer.WriteEndElement();
      }
      ValueWriter.Write(writer, request.DJ, "MaxChangesReturned", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      // SyncScope is written only when the WJ flag is set.
      if (request.WJ)
        ValueWriter.Write(writer, (Enum)request.CJ, "SyncScope", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class OVW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.KIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.KIY}" />
  internal class OVW : XmlObjectWriter<KIY>
  {
    private TNW baseWriter;
    private ANW folderShapeWriter;
    private TYW syncFolderIdWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="OVW" /> class.
    /// </summary>
    public OVW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static OVW YE(string elementName, string xmlNamespace)
    {
      OVW instance = XmlWriterCache.Find<OVW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new OVW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Order of children: FolderShape, SyncFolderId, SyncState. This is the folder counterpart of
    /// YVW, without the ignore list or the scope.
    /// </summary>
    public override void Write(XmlWriter writer, KIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      if (request.YJ != null)
      {
        folderShapeWriter = ANW.YE("FolderShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
        folderShapeWriter.Write(writer, request.YJ);
      }
      if (request.FT != null)
      {
        syncFolderIdWriter = TYW.YE("SyncFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
        syncFolderIdWriter.Write(writer, request.FT);
      }
      ValueWriter.Write(writer, request.XT, "SyncState", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class AVW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.UIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.UIY}" />
  internal class AVW : XmlObjectWriter<UIY>
  {
    private TNW baseWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="AVW" /> class.
    /// </summary>
    public AVW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static AVW YE(string elementName, string xmlNamespace)
    {
      AVW instance = XmlWriterCache.Find<AVW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new AVW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// The SubscriptionIds list is written before ConnectionTimeout. Each id is a types-namespace
    /// element inside the messages-namespace wrapper.
    /// </summary>
    public override void Write(XmlWriter writer, UIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      // A null id list writes no SubscriptionIds wrapper. An empty list writes an empty wrapper.
      if (request.OJ != null)
      {
        writer.WriteStartElement("m", "SubscriptionIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (string subscriptionId in request.OJ)
          ValueWriter.Write(writer, subscriptionId, "SubscriptionId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
        writer.WriteEndElement();
      }
      ValueWriter.Write(writer, request.AJ, "ConnectionTimeout", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class TVW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GIY}" />
  internal class TVW : XmlObjectWriter<GIY>
  {
    private TNW baseWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="TVW" /> class.
    /// </summary>
    public TVW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static TVW YE(string elementName, string xmlNamespace)
    {
      TVW instance = XmlWriterCache.Find<TVW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new TVW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// SubscriptionId is written before Watermark; both are always passed to ValueWriter.C.
    /// </summary>
    public override void Write(XmlWriter writer, GIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      ValueWriter.Write(writer, request.TJ, "SubscriptionId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      ValueWriter.Write(writer, request.JJ, "Watermark", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class JVW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.LIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.LIY}" />
  internal class JVW : XmlObjectWriter<LIY>
  {
    private TNW baseWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="JVW" /> class.
    /// </summary>
    public JVW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static JVW YE(string elementName, string xmlNamespace)
    {
      JVW instance = XmlWriterCache.Find<JVW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new JVW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes only the base fields and SubscriptionId.
    /// </summary>
    public override void Write(XmlWriter writer, LIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      ValueWriter.Write(writer, request.TJ, "SubscriptionId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class RVW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.NIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.NIY}" />
  internal class RVW : XmlObjectWriter<NIY>
  {
    private TNW baseWriter;
    private IGW pushSubscriptionWriter;
    private PGW pullSubscriptionWriter;
    private ZGW streamingSubscriptionWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="RVW" /> class.
    /// </summary>
    public RVW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static RVW YE(string elementName, string xmlNamespace)
    {
      RVW instance = XmlWriterCache.Find<RVW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new RVW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// At most one subscription element is written, chosen by the exact runtime type of RJ. Any
    /// other type, or a subclass, writes no subscription element and still closes the request.
    /// </summary>
    public override void Write(XmlWriter writer, NIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      if (request.RJ != null)
      {
        // Each branch casts to the type it has just tested, so the cast cannot fail.
        if (request.RJ.GetType() == typeof(CVY))
        {
          pushSubscriptionWriter = IGW.YE("PushSubscriptionRequest", "http://schemas.microsoft.com/exchange/services/2006/messages");
          pushSubscriptionWriter.Write(writer, (CVY)request.RJ);
        }
        if (request.RJ.GetType() == typeof(DVY))
        {
          pullSubscriptionWriter = PGW.YE("PullSubscriptionRequest", "http://schemas.microsoft.com/exchange/services/2006/messages");
          pullSubscriptionWriter.Write(writer, (DVY)request.RJ);
        }
        if (request.RJ.GetType() == typeof(XSY))
        {
          streamingSubscriptionWriter = ZGW.YE("StreamingSubscriptionRequest", "http://schemas.microsoft.com/exchange/services/2006/messages");
          streamingSubscriptionWriter.Write(writer, (XSY)request.RJ);
        }
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class QVW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.EIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.EIY}" />
  internal class QVW : XmlObjectWriter<EIY>
  {
    private TNW baseWriter;
    private EmailAddressXmlWriter mailboxWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="QVW" /> class.
    /// </summary>
    public QVW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static QVW YE(string elementName, string xmlNamespace)
    {
      QVW instance = XmlWriterCache.Find<QVW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new QVW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// FolderNames is written before Mailbox. A null name list writes no wrapper, and an empty list
    /// writes an empty one.
    /// </summary>
    public override void Write(XmlWriter writer, EIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      if (request.QJ != null)
      {
        writer.WriteStartElement("m", "FolderNames", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (string folderName in request.QJ)
          ValueWriter.Write(writer, folderName, "FolderName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
        writer.WriteEndElement();
      }
      if (request.UT != null)
      {
        mailboxWriter = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/messages");
        mailboxWriter.Write(writer, request.UT);
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class KVW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.SIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.SIY}" />
  internal class KVW : XmlObjectWriter<SIY>
  {
    private TNW baseWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="KVW" /> class.
    /// </summary>
    public KVW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static KVW YE(string elementName, string xmlNamespace)
    {
      KVW instance = XmlWriterCache.Find<KVW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new KVW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes the ReturnFullTimeZoneData flag, then the Ids list.
    /// </summary>
    public override void Write(XmlWriter writer, SIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      // ReturnFullTimeZoneData is written only when the GJ flag is set.
      if (request.GJ)
        ValueWriter.Write(writer, request.UJ, "ReturnFullTimeZoneData", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
      // A null id list writes no Ids wrapper. An empty list writes an empty wrapper.
      if (request.KJ != null)
      {
        writer.WriteStartElement("m", "Ids", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (string id in request.KJ)
          ValueWriter.Write(writer, id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
        writer.WriteEndElement();
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class UVW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.VIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.VIY}" />
  internal class UVW : XmlObjectWriter<VIY>
  {
    private TNW baseWriter;
    private EmailAddressXmlWriter mailboxWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="UVW" /> class.
    /// </summary>
    public UVW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static UVW YE(string elementName, string xmlNamespace)
    {
      UVW instance = XmlWriterCache.Find<UVW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new UVW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes the base fields and, if present, the Mailbox element in the messages namespace.
    /// </summary>
    public override void Write(XmlWriter writer, VIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      if (request.UT != null)
      {
        mailboxWriter = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/messages");
        mailboxWriter.Write(writer, request.UT);
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class GVW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.ZIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.ZIY}" />
  internal class GVW : XmlObjectWriter<ZIY>
  {
    private TNW baseWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="GVW" /> class.
    /// </summary>
    public GVW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static GVW YE(string elementName, string xmlNamespace)
    {
      GVW instance = XmlWriterCache.Find<GVW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new GVW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// ConfigurationObject is written before PromptName; both are always passed to ValueWriter.C.
    /// </summary>
    public override void Write(XmlWriter writer, ZIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      ValueWriter.Write(writer, request.LJ, "ConfigurationObject", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      ValueWriter.Write(writer, request.NJ, "PromptName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class LVW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.HIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.HIY}" />
  internal class LVW : XmlObjectWriter<HIY>
  {
    private TNW baseWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="LVW" /> class.
    /// </summary>
    public LVW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static LVW YE(string elementName, string xmlNamespace)
    {
      LVW instance = XmlWriterCache.Find<LVW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new LVW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// ConfigurationObject is written before HoursElapsedSinceLastModified; both are always passed
    /// to ValueWriter.C.
    /// </summary>
    public override void Write(XmlWriter writer, HIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      ValueWriter.Write(writer, request.LJ, "ConfigurationObject", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      ValueWriter.Write(writer, request.EJ, "HoursElapsedSinceLastModified", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class NVW.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.PIY}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.PIY}" />
  internal class NVW : XmlObjectWriter<PIY>
  {
    private TNW baseWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="NVW" /> class.
    /// </summary>
    public NVW(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = TNW.YE(null, xmlNamespace);
    }


    public static NVW YE(string elementName, string xmlNamespace)
    {
      NVW instance = XmlWriterCache.Find<NVW>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new NVW(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Order of children: ConfigurationObject, PromptName, then AudioData. All three are always
    /// passed to ValueWriter.C.
    /// </summary>
    public override void Write(XmlWriter writer, PIY request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.WE(writer, request);
      ValueWriter.Write(writer, request.LJ, "ConfigurationObject", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      ValueWriter.Write(writer, request.NJ, "PromptName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      ValueWriter.Write(writer, request.TC, "AudioData", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
}
