/*
 * Serializes Exchange Web Services request objects into an XmlWriter, covering user
 * configurations, sharing folders, delegates, ID conversion, out-of-office settings, availability,
 * folder synchronization, event subscriptions, managed folders, server time zones, distribution
 * list expansion and UM prompts. Callers obtain each serializer through its static GetWriter,
 * which hands out one cached instance per namespace and element name. Each serializer's
 * constructor fetches a shared base writer under a null element name. A Write call opens the
 * serializer's own element only when ElementName is set, passes the request to the base writer for
 * the common fields, and then emits the request's own children in a fixed order. Nested writers
 * are fetched from the cache as each optional child is reached. Request-level children go into the
 * messages namespace, while each list item goes into the types namespace inside a wrapper written
 * with the fixed prefix "m".
 */
using System;
using System.Xml;

namespace Rebex.Exchange
{
  /// <summary>
  /// Class GetUserConfigurationRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetUserConfigurationType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetUserConfigurationType}" />
  internal class GetUserConfigurationRequestSerializer : XmlObjectWriter<GetUserConfigurationType>
  {
    /// <summary>
    /// Writer for the fields common to every request. It is fetched once in the constructor and
    /// reused by every Write call on this instance, so it depends only on the namespace passed in,
    /// never on a particular request.
    /// </summary>
    private BaseRequestXmlWriter baseWriter;
    /// <summary>
    /// Holds the nested writer last fetched for UserConfigurationName. Write reassigns it from the
    /// cache on each call where the name is present, so it stays null until the first such call.
    /// </summary>
    private UserConfigurationNameWriter configurationNameWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="GetUserConfigurationRequestSerializer" /> class.
    /// </summary>
    public GetUserConfigurationRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      // The base writer gets a null element name, which keeps its output from being wrapped under
      // this serializer's element name. Only the namespace is shared with this instance.
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    /// <summary>
    /// Looks up a shared writer by the key namespace + "/" + element name and builds and registers
    /// one only when the lookup returns null. Two callers asking for the same name and namespace
    /// get the same instance, so the writer must keep no per-request state. The same pattern
    /// repeats in every GetWriter method in this file.
    /// </summary>
    public static GetUserConfigurationRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      // Example: GetWriter("GetUserConfiguration", ns) searches under ns +
      // "/GetUserConfiguration". A second call with the same two arguments finds that entry and
      // never reaches the constructor, so constructor work runs once per key.
      GetUserConfigurationRequestSerializer instance = XmlWriterCache.Find<GetUserConfigurationRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new GetUserConfigurationRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Output order is the base fields, then UserConfigurationName when set, then
    /// UserConfigurationProperties. The last is written on every call, because no specified flag
    /// guards it. The wrapper's open and close are both keyed on ElementName, so those two checks
    /// must stay paired or the XmlWriter's element nesting goes out of balance.
    /// </summary>
    public override void Write(XmlWriter writer, GetUserConfigurationType request)
    {
      // With a null ElementName, no wrapper element is opened and every child lands inside
      // whatever element the caller already has open. The prefix comes from XmlNamespacePrefixes
      // for this instance's namespace.
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      // The request is passed as is. This compiles only because GetUserConfigurationType is
      // accepted by the base writer's Write parameter, so the common fields come from the same
      // object.
      baseWriter.Write(writer, request);
      // A null name omits the element entirely. No empty placeholder element is written in its
      // place.
      if (request.UserConfigurationName != null)
      {
        // The nested writer is looked up on each write that has a name, under the element name
        // UserConfigurationName in the messages namespace.
        configurationNameWriter = UserConfigurationNameWriter.GetWriter("UserConfigurationName", "http://schemas.microsoft.com/exchange/services/2006/messages");
        configurationNameWriter.WriteObject(writer, request.UserConfigurationName);
      }
      // Casting to Enum makes the compiler bind the Enum-typed ValueWriter.Write overload. The
      // call is made on every write, whatever value the property holds.
      ValueWriter.Write(writer, (Enum)request.UserConfigurationProperties, "UserConfigurationProperties", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      // Closes the wrapper opened at the top of the method, under the same condition, so start and
      // end elements stay matched.
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class DeleteUserConfigurationRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.DeleteUserConfigurationType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.DeleteUserConfigurationType}" />
  internal class DeleteUserConfigurationRequestSerializer : XmlObjectWriter<DeleteUserConfigurationType>
  {
    /// <summary>
    /// Common-field writer, fetched in the constructor and shared by all writes on this instance.
    /// </summary>
    private BaseRequestXmlWriter baseWriter;
    /// <summary>
    /// Last nested writer fetched for UserConfigurationName. It is assigned only inside Write, when
    /// the request carries a name.
    /// </summary>
    private UserConfigurationNameWriter configurationNameWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="DeleteUserConfigurationRequestSerializer" /> class.
    /// </summary>
    public DeleteUserConfigurationRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      // Only the namespace reaches the base writer. Its null element name keeps its output from
      // being wrapped under this serializer's element name.
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static DeleteUserConfigurationRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      // The key joins the namespace and element name with "/". Requests to this serializer for the
      // same pair return the same cached instance.
      DeleteUserConfigurationRequestSerializer instance = XmlWriterCache.Find<DeleteUserConfigurationRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new DeleteUserConfigurationRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Same layout as GetUserConfigurationRequestSerializer but without the properties value: base fields, then the configuration
    /// name only when it is set.
    /// </summary>
    public override void Write(XmlWriter writer, DeleteUserConfigurationType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      // The common fields are written first, so they come before UserConfigurationName in the
      // output.
      baseWriter.Write(writer, request);
      if (request.UserConfigurationName != null)
      {
        configurationNameWriter = UserConfigurationNameWriter.GetWriter("UserConfigurationName", "http://schemas.microsoft.com/exchange/services/2006/messages");
        // Uses WriteObject on the nested writer, as the Get serializer does. The Create serializer
        // calls Write on its own nested writer instead.
        configurationNameWriter.WriteObject(writer, request.UserConfigurationName);
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class CreateUserConfigurationRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.CreateUserConfigurationType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.CreateUserConfigurationType}" />
  internal class CreateUserConfigurationRequestSerializer : XmlObjectWriter<CreateUserConfigurationType>
  {
    /// <summary>
    /// Writer for the common request fields, set once in the constructor.
    /// </summary>
    private BaseRequestXmlWriter baseWriter;
    /// <summary>
    /// Nested writer for the full UserConfiguration object. It is fetched inside Write only when
    /// the request carries one.
    /// </summary>
    private UserConfigurationXmlWriter configurationWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="CreateUserConfigurationRequestSerializer" /> class.
    /// </summary>
    public CreateUserConfigurationRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      // Only the namespace reaches the base writer. Its null element name keeps its output from
      // being wrapped under this serializer's element name.
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static CreateUserConfigurationRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      CreateUserConfigurationRequestSerializer instance = XmlWriterCache.Find<CreateUserConfigurationRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new CreateUserConfigurationRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes the common fields and then the whole UserConfiguration object when present. Unlike
    /// the Get and Delete serializers, it has no separate name element, because the name travels
    /// inside the configuration object.
    /// </summary>
    public override void Write(XmlWriter writer, CreateUserConfigurationType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // A null configuration produces a request with only the common fields inside the wrapper.
      if (request.UserConfiguration != null)
      {
        // The child element is named UserConfiguration in the messages namespace. The element name
        // passed here, not the writer type, decides the tag.
        configurationWriter = UserConfigurationXmlWriter.GetWriter("UserConfiguration", "http://schemas.microsoft.com/exchange/services/2006/messages");
        // Calls Write rather than WriteObject. The nested writer's Write must accept the
        // property's declared type for this to compile.
        configurationWriter.Write(writer, request.UserConfiguration);
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class GetSharingFolderRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetSharingFolderType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetSharingFolderType}" />
  internal class GetSharingFolderRequestSerializer : XmlObjectWriter<GetSharingFolderType>
  {
    /// <summary>
    /// Writer for the common request fields. This serializer needs no nested object writers,
    /// because all its own children are simple values.
    /// </summary>
    private BaseRequestXmlWriter baseWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="GetSharingFolderRequestSerializer" /> class.
    /// </summary>
    public GetSharingFolderRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static GetSharingFolderRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      GetSharingFolderRequestSerializer instance = XmlWriterCache.Find<GetSharingFolderRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new GetSharingFolderRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes three values in order: SmtpAddress, then DataType when flagged, then SharedFolderId.
    /// Only DataType is optional here, and the other two are passed to ValueWriter on every call.
    /// </summary>
    public override void Write(XmlWriter writer, GetSharingFolderType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // SmtpAddress has no null check here. Whatever ValueWriter does with a null value decides
      // whether an element appears.
      ValueWriter.Write(writer, request.SmtpAddress, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      // DataType sits beside a companion boolean flag, and only the flag decides output. Example:
      // with DataTypeSpecified false, SmtpAddress is followed directly by SharedFolderId, whatever
      // DataType holds.
      if (request.DataTypeSpecified)
        ValueWriter.Write(writer, request.DataType, "DataType", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      // Written after DataType on every call, with no flag or null check.
      ValueWriter.Write(writer, request.SharedFolderId, "SharedFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class RefreshSharingFolderRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.RefreshSharingFolderType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.RefreshSharingFolderType}" />
  internal class RefreshSharingFolderRequestSerializer : XmlObjectWriter<RefreshSharingFolderType>
  {
    /// <summary>
    /// Common-field writer, fetched once in the constructor.
    /// </summary>
    private BaseRequestXmlWriter baseWriter;
    /// <summary>
    /// Nested folder-ID writer. It is assigned in Write only when SharingFolderId is set.
    /// </summary>
    private FolderIdXmlWriter folderIdWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="RefreshSharingFolderRequestSerializer" /> class.
    /// </summary>
    public RefreshSharingFolderRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static RefreshSharingFolderRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      RefreshSharingFolderRequestSerializer instance = XmlWriterCache.Find<RefreshSharingFolderRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new RefreshSharingFolderRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// The request body is the common fields plus an optional SharingFolderId element.
    /// </summary>
    public override void Write(XmlWriter writer, RefreshSharingFolderType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // A null folder ID leaves only the common fields inside the wrapper.
      if (request.SharingFolderId != null)
      {
        // A general folder-ID writer is reused under the element name SharingFolderId. The tag
        // comes from the name passed here, which lets one writer type serve differently named
        // elements.
        folderIdWriter = FolderIdXmlWriter.GetWriter("SharingFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
        folderIdWriter.Write(writer, request.SharingFolderId);
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class GetSharingMetadataRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetSharingMetadataType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetSharingMetadataType}" />
  internal class GetSharingMetadataRequestSerializer : XmlObjectWriter<GetSharingMetadataType>
  {
    /// <summary>
    /// Common-field writer, shared by all writes on this instance.
    /// </summary>
    private BaseRequestXmlWriter baseWriter;
    /// <summary>
    /// Folder-ID writer, fetched under the name IdOfFolderToShare when that ID is present.
    /// </summary>
    private FolderIdXmlWriter folderIdWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="GetSharingMetadataRequestSerializer" /> class.
    /// </summary>
    public GetSharingMetadataRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static GetSharingMetadataRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      GetSharingMetadataRequestSerializer instance = XmlWriterCache.Find<GetSharingMetadataRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new GetSharingMetadataRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Output order is the common fields, then IdOfFolderToShare when set, then SenderSmtpAddress,
    /// then the Recipients list when set.
    /// </summary>
    public override void Write(XmlWriter writer, GetSharingMetadataType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // When no folder ID is set, its element is omitted and SenderSmtpAddress follows the common
      // fields directly.
      if (request.IdOfFolderToShare != null)
      {
        // The folder ID is written by FolderIdXmlWriter under the element name IdOfFolderToShare.
        folderIdWriter = FolderIdXmlWriter.GetWriter("IdOfFolderToShare", "http://schemas.microsoft.com/exchange/services/2006/messages");
        folderIdWriter.Write(writer, request.IdOfFolderToShare);
      }
      // Written on every call, with no null check in this method.
      ValueWriter.Write(writer, request.SenderSmtpAddress, "SenderSmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      // A null list omits the Recipients wrapper entirely. An empty but non-null list still writes
      // an empty Recipients element.
      if (request.Recipients != null)
      {
        // The wrapper uses the fixed prefix "m" with the messages namespace, rather than looking
        // its prefix up through XmlNamespacePrefixes as the outer element does.
        writer.WriteStartElement("m", "Recipients", "http://schemas.microsoft.com/exchange/services/2006/messages");
        // Each address becomes its own SmtpAddress element in the types namespace, in list order.
        // Example: two recipients give two SmtpAddress children under one Recipients element.
        foreach (string recipient in request.Recipients)
          ValueWriter.Write(writer, recipient, "SmtpAddress", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
        writer.WriteEndElement();
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class BaseDelegateRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter" />
  internal class BaseDelegateRequestSerializer : XmlObjectWriter
  {
    /// <summary>
    /// BaseDelegateRequestSerializer derives from XmlObjectWriter rather than XmlObjectWriter<T>, and its Write is a plain method, not an override. Writers
    /// built on it call it directly as their base writer.
    /// </summary>
    private BaseRequestXmlWriter baseWriter;
    /// <summary>
    /// Writer for the optional Mailbox element. It is fetched inside Write only when the request
    /// names a mailbox.
    /// </summary>
    private EmailAddressXmlWriter mailboxWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="BaseDelegateRequestSerializer" /> class.
    /// </summary>
    public BaseDelegateRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      // Like the other serializers, this one delegates the common fields to a nameless
      // BaseRequestXmlWriter. The delegate serializers therefore get the common fields through two
      // layers of base writers.
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static BaseDelegateRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      // When elementName is null, C# string concatenation treats it as empty, so the key is the
      // namespace followed by "/". Every delegate serializer in one namespace therefore shares a
      // single cached instance.
      BaseDelegateRequestSerializer instance = XmlWriterCache.Find<BaseDelegateRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new BaseDelegateRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes the base fields and an optional Mailbox element. UpdateDelegateRequestSerializer, RemoveDelegateRequestSerializer, AddDelegateRequestSerializer and GetDelegateRequestSerializer pass their own
    /// requests here, so those request types must be usable as BaseDelegateType.
    /// </summary>
    public void Write(XmlWriter writer, BaseDelegateType request)
    {
      // Each delegate serializer passes a null element name, so when called from one of them this
      // check is false. The mailbox then lands directly inside the caller's element.
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // A null mailbox writes only the common fields.
      if (request.Mailbox != null)
      {
        // The mailbox goes into the messages namespace and is written with Write. The
        // out-of-office serializers instead use the types namespace and WriteObject, and also test
        // the exact type first.
        mailboxWriter = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/messages");
        mailboxWriter.Write(writer, request.Mailbox);
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class UpdateDelegateRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.UpdateDelegateType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.UpdateDelegateType}" />
  internal class UpdateDelegateRequestSerializer : XmlObjectWriter<UpdateDelegateType>
  {
    /// <summary>
    /// Delegate base writer, which writes the common fields plus the optional Mailbox. It is shared
    /// through the cache with the other delegate serializers in the same namespace.
    /// </summary>
    private BaseDelegateRequestSerializer baseWriter;
    /// <summary>
    /// Writer for each DelegateUser entry. It is reassigned on every item of the list.
    /// </summary>
    private DelegateUserXmlWriter delegateUserWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="UpdateDelegateRequestSerializer" /> class.
    /// </summary>
    public UpdateDelegateRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      // The base writer is the nameless BaseDelegateRequestSerializer. The mailbox it writes comes before this writer's own
      // children.
      baseWriter = BaseDelegateRequestSerializer.GetWriter(null, xmlNamespace);
    }


    public static UpdateDelegateRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      UpdateDelegateRequestSerializer instance = XmlWriterCache.Find<UpdateDelegateRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new UpdateDelegateRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Output order is the common fields and Mailbox, then DelegateUsers when the list is set, then
    /// DeliverMeetingRequests when its flag is set.
    /// </summary>
    public override void Write(XmlWriter writer, UpdateDelegateType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      // Converting UpdateDelegateType to BaseDelegateType here is what lets the shared delegate
      // writer handle this request.
      baseWriter.Write(writer, request);
      // A null list omits DelegateUsers, while an empty list writes an empty DelegateUsers
      // element.
      if (request.DelegateUsers != null)
      {
        // The wrapper uses the fixed "m" prefix in the messages namespace, while each entry inside
        // it is written in the types namespace.
        writer.WriteStartElement("m", "DelegateUsers", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (DelegateUser delegateUser in request.DelegateUsers)
        {
          // The writer is looked up once per list item. Each item becomes a DelegateUser element
          // in list order.
          delegateUserWriter = DelegateUserXmlWriter.GetWriter("DelegateUser", "http://schemas.microsoft.com/exchange/services/2006/types");
          delegateUserWriter.Write(writer, delegateUser);
        }
        writer.WriteEndElement();
      }
      // The value is written only when its companion flag is true. Example:
      // DeliverMeetingRequestsSpecified false with a set value emits nothing for it.
      if (request.DeliverMeetingRequestsSpecified)
        ValueWriter.Write(writer, request.DeliverMeetingRequests, "DeliverMeetingRequests", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class RemoveDelegateRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.RemoveDelegateType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.RemoveDelegateType}" />
  internal class RemoveDelegateRequestSerializer : XmlObjectWriter<RemoveDelegateType>
  {
    /// <summary>
    /// Delegate base writer, covering the common fields and the optional Mailbox.
    /// </summary>
    private BaseDelegateRequestSerializer baseWriter;
    /// <summary>
    /// Writer for each UserId in the removal list, reassigned for every item.
    /// </summary>
    private UserIdXmlWriter userIdWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="RemoveDelegateRequestSerializer" /> class.
    /// </summary>
    public RemoveDelegateRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseDelegateRequestSerializer.GetWriter(null, xmlNamespace);
    }


    public static RemoveDelegateRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      RemoveDelegateRequestSerializer instance = XmlWriterCache.Find<RemoveDelegateRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new RemoveDelegateRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Output is the common fields and Mailbox, then an optional UserIds list. Remove writes no
    /// delegate settings and no DeliverMeetingRequests.
    /// </summary>
    public override void Write(XmlWriter writer, RemoveDelegateType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      // The shared delegate writer puts the Mailbox ahead of UserIds in the output.
      baseWriter.Write(writer, request);
      // A null list omits UserIds, while an empty one writes an empty UserIds wrapper with no
      // entries.
      if (request.UserIds != null)
      {
        writer.WriteStartElement("m", "UserIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (UserId userId in request.UserIds)
        {
          // Each entry is a UserId element in the types namespace, written in list order.
          userIdWriter = UserIdXmlWriter.GetWriter("UserId", "http://schemas.microsoft.com/exchange/services/2006/types");
          userIdWriter.Write(writer, userId);
        }
        writer.WriteEndElement();
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class AddDelegateRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.AddDelegateType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.AddDelegateType}" />
  internal class AddDelegateRequestSerializer : XmlObjectWriter<AddDelegateType>
  {
    /// <summary>
    /// Delegate base writer, shared with the other delegate serializers in the same namespace.
    /// </summary>
    private BaseDelegateRequestSerializer baseWriter;
    /// <summary>
    /// Writer for each DelegateUser being added, reassigned for every list item.
    /// </summary>
    private DelegateUserXmlWriter delegateUserWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="AddDelegateRequestSerializer" /> class.
    /// </summary>
    public AddDelegateRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseDelegateRequestSerializer.GetWriter(null, xmlNamespace);
    }


    public static AddDelegateRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      AddDelegateRequestSerializer instance = XmlWriterCache.Find<AddDelegateRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new AddDelegateRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Same layout as UpdateDelegateRequestSerializer: base fields and mailbox, delegate list, then the flagged
    /// DeliverMeetingRequests value.
    /// </summary>
    public override void Write(XmlWriter writer, AddDelegateType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      // The common fields and Mailbox come first, through the shared delegate writer.
      baseWriter.Write(writer, request);
      if (request.DelegateUsers != null)
      {
        // A null DelegateUsers list omits the wrapper. An empty list writes the wrapper with no
        // entries.
        writer.WriteStartElement("m", "DelegateUsers", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (DelegateUser delegateUser in request.DelegateUsers)
        {
          delegateUserWriter = DelegateUserXmlWriter.GetWriter("DelegateUser", "http://schemas.microsoft.com/exchange/services/2006/types");
          delegateUserWriter.Write(writer, delegateUser);
        }
        writer.WriteEndElement();
      }
      // The flag gates output, so a set value with a false flag is dropped.
      if (request.DeliverMeetingRequestsSpecified)
        ValueWriter.Write(writer, request.DeliverMeetingRequests, "DeliverMeetingRequests", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class GetDelegateRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetDelegateType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetDelegateType}" />
  internal class GetDelegateRequestSerializer : XmlObjectWriter<GetDelegateType>
  {
    /// <summary>
    /// Delegate base writer, covering the common fields and the optional Mailbox.
    /// </summary>
    private BaseDelegateRequestSerializer baseWriter;
    /// <summary>
    /// Writer for each UserId in the lookup list, reassigned for every item.
    /// </summary>
    private UserIdXmlWriter userIdWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="GetDelegateRequestSerializer" /> class.
    /// </summary>
    public GetDelegateRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseDelegateRequestSerializer.GetWriter(null, xmlNamespace);
    }


    public static GetDelegateRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      GetDelegateRequestSerializer instance = XmlWriterCache.Find<GetDelegateRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new GetDelegateRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// IncludePermissions is written before the UserIds list and is passed to ValueWriter.C on
    /// every call. Its last argument is XmlValueKind.Attribute, where most values here use XmlValueKind.Element.
    /// </summary>
    public override void Write(XmlWriter writer, GetDelegateType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      // The common fields and Mailbox are written before IncludePermissions and the UserIds list.
      baseWriter.Write(writer, request);
      // No flag or null check guards this value. The time-zone serializer's
      // ReturnFullTimeZoneData, by contrast, is also written with XmlValueKind.Attribute but only
      // when its flag is set.
      ValueWriter.Write(writer, request.IncludePermissions, "IncludePermissions", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
      // A null list omits UserIds, while an empty one writes an empty UserIds wrapper.
      if (request.UserIds != null)
      {
        writer.WriteStartElement("m", "UserIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (UserId userId in request.UserIds)
        {
          userIdWriter = UserIdXmlWriter.GetWriter("UserId", "http://schemas.microsoft.com/exchange/services/2006/types");
          userIdWriter.Write(writer, userId);
        }
        writer.WriteEndElement();
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class ConvertIdRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.ConvertIdType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.ConvertIdType}" />
  internal class ConvertIdRequestSerializer : XmlObjectWriter<ConvertIdType>
  {
    /// <summary>
    /// Common-field writer, fetched once in the constructor.
    /// </summary>
    private BaseRequestXmlWriter baseWriter;
    /// <summary>
    /// Writer for plain AlternateId entries, fetched only when such an entry is met.
    /// </summary>
    private AlternateIdXmlWriter alternateIdWriter;
    /// <summary>
    /// Writer for AlternatePublicFolderId entries, fetched only when such an entry is met.
    /// </summary>
    private AlternatePublicFolderIdXmlWriter alternatePublicFolderIdWriter;
    /// <summary>
    /// Writer for AlternatePublicFolderItemId entries, fetched only when such an entry is met.
    /// </summary>
    private AlternatePublicFolderItemIdXmlWriter alternatePublicFolderItemIdWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="ConvertIdRequestSerializer" /> class.
    /// </summary>
    public ConvertIdRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static ConvertIdRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      ConvertIdRequestSerializer instance = XmlWriterCache.Find<ConvertIdRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new ConvertIdRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Output is the common fields, DestinationFormat with XmlValueKind.Attribute, then SourceIds.
    /// Each source ID is written by the writer that matches its exact runtime type.
    /// </summary>
    public override void Write(XmlWriter writer, ConvertIdType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // Written on every call with no flag check, after the common fields and before the SourceIds
      // wrapper.
      ValueWriter.Write(writer, request.DestinationFormat, "DestinationFormat", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
      // A null list omits SourceIds, while an empty one writes an empty SourceIds wrapper.
      if (request.SourceIds != null)
      {
        // The wrapper uses the fixed "m" prefix in the messages namespace, while each ID inside it
        // is written in the types namespace.
        writer.WriteStartElement("m", "SourceIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (AlternateIdBase sourceId in request.SourceIds)
        {
          // The type tests use exact type equality. An item whose runtime type is a subclass of
          // one of the three types, or any other AlternateIdBase, writes nothing and is skipped without an
          // error.
          if (sourceId.GetType() == typeof(AlternateId))
          {
            // GetType returns a single runtime type, so at most one of the three equality tests
            // can pass for a given entry. The tests are separate ifs, not an else chain, yet never
            // write an entry twice.
            alternateIdWriter = AlternateIdXmlWriter.GetWriter("AlternateId", "http://schemas.microsoft.com/exchange/services/2006/types");
            // The cast cannot fail, because the exact-type test just passed.
            alternateIdWriter.Write(writer, (AlternateId)sourceId);
          }
          if (sourceId.GetType() == typeof(AlternatePublicFolderId))
          {
            // Public folder IDs go out as AlternatePublicFolderId elements in the types namespace.
            alternatePublicFolderIdWriter = AlternatePublicFolderIdXmlWriter.GetWriter("AlternatePublicFolderId", "http://schemas.microsoft.com/exchange/services/2006/types");
            alternatePublicFolderIdWriter.Write(writer, (AlternatePublicFolderId)sourceId);
          }
          if (sourceId.GetType() == typeof(AlternatePublicFolderItemId))
          {
            // Public folder item IDs go out as AlternatePublicFolderItemId elements. The class is
            // tested for itself, so an entry of this type never reaches the
            // AlternatePublicFolderId branch.
            alternatePublicFolderItemIdWriter = AlternatePublicFolderItemIdXmlWriter.GetWriter("AlternatePublicFolderItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
            alternatePublicFolderItemIdWriter.Write(writer, (AlternatePublicFolderItemId)sourceId);
          }
        }
        // The wrapper is closed even when every entry was skipped, which leaves an empty SourceIds
        // element.
        writer.WriteEndElement();
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class SetUserOofSettingsRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.SetUserOofSettingsRequestType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.SetUserOofSettingsRequestType}" />
  internal class SetUserOofSettingsRequestSerializer : XmlObjectWriter<SetUserOofSettingsRequestType>
  {
    /// <summary>
    /// Common-field writer, fetched once in the constructor.
    /// </summary>
    private BaseRequestXmlWriter baseWriter;
    /// <summary>
    /// Mailbox writer, used only for an exact EmailAddress.
    /// </summary>
    private EmailAddressXmlWriter mailboxWriter;
    /// <summary>
    /// Writer for the settings block, used only for an exact UserOofSettings.
    /// </summary>
    private XmlWriter_OofSettings oofSettingsWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="SetUserOofSettingsRequestSerializer" /> class.
    /// </summary>
    public SetUserOofSettingsRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static SetUserOofSettingsRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      SetUserOofSettingsRequestSerializer instance = XmlWriterCache.Find<SetUserOofSettingsRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new SetUserOofSettingsRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Output is the common fields, then Mailbox, then UserOofSettings. Each of the two optional
    /// parts appears only when it is non-null and of exactly the expected type.
    /// </summary>
    public override void Write(XmlWriter writer, SetUserOofSettingsRequestType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      // The common fields are written before the mailbox and the settings.
      baseWriter.Write(writer, request);
      // The mailbox is written only when its runtime type is exactly EmailAddress. Any other type,
      // including a subclass, is dropped without an error.
      if (request.Mailbox != null)
        if (request.Mailbox.GetType() == typeof(EmailAddress))
        {
          // Here the Mailbox element goes into the types namespace and WriteObject writes it. The
          // delegate, managed-folder and distribution-list serializers put Mailbox in the messages
          // namespace and call Write.
          mailboxWriter = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
          mailboxWriter.WriteObject(writer, request.Mailbox);
        }
      // The settings are written only when their runtime type is exactly UserOofSettings. Other types are
      // dropped.
      if (request.UserOofSettings != null)
        if (request.UserOofSettings.GetType() == typeof(UserOofSettings))
        {
          // The settings go out as UserOofSettings in the types namespace.
          oofSettingsWriter = XmlWriter_OofSettings.GetWriter("UserOofSettings", "http://schemas.microsoft.com/exchange/services/2006/types");
          oofSettingsWriter.WriteObject(writer, request.UserOofSettings);
        }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class GetUserOofSettingsRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetUserOofSettingsRequestType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetUserOofSettingsRequestType}" />
  internal class GetUserOofSettingsRequestSerializer : XmlObjectWriter<GetUserOofSettingsRequestType>
  {
    private BaseRequestXmlWriter baseWriter;
    /// <summary>
    /// Mailbox writer, used only when the mailbox's runtime type is exactly EmailAddress.
    /// </summary>
    private EmailAddressXmlWriter mailboxWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="GetUserOofSettingsRequestSerializer" /> class.
    /// </summary>
    public GetUserOofSettingsRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static GetUserOofSettingsRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      GetUserOofSettingsRequestSerializer instance = XmlWriterCache.Find<GetUserOofSettingsRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new GetUserOofSettingsRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes the base fields and the mailbox, the latter only when its runtime type is exactly
    /// EmailAddress.
    /// </summary>
    public override void Write(XmlWriter writer, GetUserOofSettingsRequestType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      // With no mailbox, or one of another exact type, the request carries only the common fields.
      baseWriter.Write(writer, request);
      if (request.Mailbox != null)
        if (request.Mailbox.GetType() == typeof(EmailAddress))
        {
          // Uses the types namespace and WriteObject, matching the set counterpart of this
          // request.
          mailboxWriter = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/types");
          mailboxWriter.WriteObject(writer, request.Mailbox);
        }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class GetUserAvailabilityRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetUserAvailabilityRequestType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetUserAvailabilityRequestType}" />
  internal class GetUserAvailabilityRequestSerializer : XmlObjectWriter<GetUserAvailabilityRequestType>
  {
    /// <summary>
    /// Common-field writer, fetched once in the constructor.
    /// </summary>
    private BaseRequestXmlWriter baseWriter;
    /// <summary>
    /// Time-zone writer, used only for an exact SerializableTimeZone.
    /// </summary>
    private XmlWriter_SerializableTimeZone timeZoneWriter;
    /// <summary>
    /// Writer for each mailbox entry in MailboxDataArray, reassigned for every item.
    /// </summary>
    private MailboxDataWriter mailboxDataWriter;
    /// <summary>
    /// Free/busy options writer, used only for an exact FreeBusyViewOptionsType.
    /// </summary>
    private FreeBusyViewOptionsWriter freeBusyOptionsWriter;
    /// <summary>
    /// Suggestions options writer, used only for an exact SuggestionsViewOptionsType.
    /// </summary>
    private SuggestionsViewOptionsWriter suggestionsOptionsWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="GetUserAvailabilityRequestSerializer" /> class.
    /// </summary>
    public GetUserAvailabilityRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static GetUserAvailabilityRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      GetUserAvailabilityRequestSerializer instance = XmlWriterCache.Find<GetUserAvailabilityRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new GetUserAvailabilityRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Output order is TimeZone, MailboxDataArray, FreeBusyViewOptions, then
    /// SuggestionsViewOptions, after the common fields. The three single objects are written only
    /// when non-null and of exactly the expected type.
    /// </summary>
    public override void Write(XmlWriter writer, GetUserAvailabilityRequestType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // Both conditions must hold for TimeZone to be written: non-null, and runtime type equal to
      // SerializableTimeZone. A subclass instance is dropped.
      if (request.TimeZone != null)
        if (request.TimeZone.GetType() == typeof(SerializableTimeZone))
        {
          // The time zone goes into the types namespace as TimeZone, written with WriteObject.
          timeZoneWriter = XmlWriter_SerializableTimeZone.GetWriter("TimeZone", "http://schemas.microsoft.com/exchange/services/2006/types");
          timeZoneWriter.WriteObject(writer, request.TimeZone);
        }
      // A null array omits the MailboxDataArray wrapper, while an empty one writes the wrapper
      // with no entries.
      if (request.MailboxDataArray != null)
      {
        writer.WriteStartElement("m", "MailboxDataArray", "http://schemas.microsoft.com/exchange/services/2006/messages");
        // The entries are written in array order, with the writer fetched once per entry.
        foreach (MailboxDataType mailboxData in request.MailboxDataArray)
        {
          mailboxDataWriter = MailboxDataWriter.GetWriter("", "http://schemas.microsoft.com/exchange/services/2006/types");
          mailboxDataWriter.Write(writer, mailboxData);
        }
        writer.WriteEndElement();
      }
      // When the free/busy options are null or of another exact type, nothing is written for them
      // and the suggestions check still runs.
      if (request.FreeBusyViewOptions != null)
        if (request.FreeBusyViewOptions.GetType() == typeof(FreeBusyViewOptionsType))
        {
          freeBusyOptionsWriter = FreeBusyViewOptionsWriter.GetWriter("FreeBusyViewOptions", "http://schemas.microsoft.com/exchange/services/2006/types");
          freeBusyOptionsWriter.WriteObject(writer, request.FreeBusyViewOptions);
        }
      // SuggestionsViewOptions follows FreeBusyViewOptions. Either can appear without the other.
      if (request.SuggestionsViewOptions != null)
        if (request.SuggestionsViewOptions.GetType() == typeof(SuggestionsViewOptionsType))
        {
          suggestionsOptionsWriter = SuggestionsViewOptionsWriter.GetWriter("SuggestionsViewOptions", "http://schemas.microsoft.com/exchange/services/2006/types");
          suggestionsOptionsWriter.WriteObject(writer, request.SuggestionsViewOptions);
        }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class SyncFolderItemsRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.SyncFolderItemsType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.SyncFolderItemsType}" />
  internal class SyncFolderItemsRequestSerializer : XmlObjectWriter<SyncFolderItemsType>
  {
    /// <summary>
    /// Common-field writer, fetched once in the constructor.
    /// </summary>
    private BaseRequestXmlWriter baseWriter;
    /// <summary>
    /// Writer for the ItemShape element, fetched when a shape is set.
    /// </summary>
    private ItemShapeXmlWriter itemShapeWriter;
    /// <summary>
    /// Writer for the SyncFolderId element. The same writer type also serves the hierarchy sync
    /// request.
    /// </summary>
    private TargetFolderIdWriter syncFolderIdWriter;
    /// <summary>
    /// Writer for each ItemId in the Ignore list, reassigned for every item.
    /// </summary>
    private ItemIdXmlWriter itemIdWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="SyncFolderItemsRequestSerializer" /> class.
    /// </summary>
    public SyncFolderItemsRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static SyncFolderItemsRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      SyncFolderItemsRequestSerializer instance = XmlWriterCache.Find<SyncFolderItemsRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new SyncFolderItemsRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Output order is ItemShape, SyncFolderId, SyncState, Ignore, MaxChangesReturned, then
    /// SyncScope. SyncState and MaxChangesReturned are passed on every call, while the other four
    /// are conditional.
    /// </summary>
    public override void Write(XmlWriter writer, SyncFolderItemsType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // ItemShape goes into the messages namespace and is omitted when null.
      if (request.ItemShape != null)
      {
        itemShapeWriter = ItemShapeXmlWriter.GetWriter("ItemShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
        itemShapeWriter.Write(writer, request.ItemShape);
      }
      // A null folder ID omits SyncFolderId, and SyncState then follows ItemShape or the common
      // fields directly.
      if (request.SyncFolderId != null)
      {
        syncFolderIdWriter = TargetFolderIdWriter.GetWriter("SyncFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
        syncFolderIdWriter.Write(writer, request.SyncFolderId);
      }
      // SyncState is passed without a null check. What ValueWriter does with a null value decides
      // whether an element appears.
      ValueWriter.Write(writer, request.SyncState, "SyncState", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      // A null Ignore list omits the wrapper, while an empty list writes an empty Ignore element.
      if (request.Ignore != null)
      {
        writer.WriteStartElement("m", "Ignore", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (ItemId itemId in request.Ignore)
        {
          itemIdWriter = ItemIdXmlWriter.GetWriter("ItemId", "http://schemas.microsoft.com/exchange/services/2006/types");
          itemIdWriter.Write(writer, itemId);
        }
        writer.WriteEndElement();
      }
      // Written on every call with no flag, so the value the property holds always goes to
      // ValueWriter.
      ValueWriter.Write(writer, request.MaxChangesReturned, "MaxChangesReturned", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      // The scope is written only when its flag is set. The Enum cast binds the Enum-typed
      // ValueWriter overload, as for UserConfigurationProperties.
      if (request.SyncScopeSpecified)
        ValueWriter.Write(writer, (Enum)request.SyncScope, "SyncScope", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class SyncFolderHierarchyRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.SyncFolderHierarchyType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.SyncFolderHierarchyType}" />
  internal class SyncFolderHierarchyRequestSerializer : XmlObjectWriter<SyncFolderHierarchyType>
  {
    private BaseRequestXmlWriter baseWriter;
    /// <summary>
    /// Writer for the FolderShape element. A response-shape writer type serves here under the
    /// FolderShape name.
    /// </summary>
    private ResponseShapeXmlWriter folderShapeWriter;
    private TargetFolderIdWriter syncFolderIdWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="SyncFolderHierarchyRequestSerializer" /> class.
    /// </summary>
    public SyncFolderHierarchyRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static SyncFolderHierarchyRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      SyncFolderHierarchyRequestSerializer instance = XmlWriterCache.Find<SyncFolderHierarchyRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new SyncFolderHierarchyRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Order of children: FolderShape, SyncFolderId, SyncState. This is the folder counterpart of
    /// SyncFolderItemsRequestSerializer, without the ignore list or the scope.
    /// </summary>
    public override void Write(XmlWriter writer, SyncFolderHierarchyType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // FolderShape is omitted when null.
      if (request.FolderShape != null)
      {
        // The element is named FolderShape in the messages namespace. The writer type comes from
        // the ResponseShapeXmlWriter class.
        folderShapeWriter = ResponseShapeXmlWriter.GetWriter("FolderShape", "http://schemas.microsoft.com/exchange/services/2006/messages");
        folderShapeWriter.Write(writer, request.FolderShape);
      }
      if (request.SyncFolderId != null)
      {
        syncFolderIdWriter = TargetFolderIdWriter.GetWriter("SyncFolderId", "http://schemas.microsoft.com/exchange/services/2006/messages");
        syncFolderIdWriter.Write(writer, request.SyncFolderId);
      }
      // SyncState closes the body on every call, after the optional folder ID.
      ValueWriter.Write(writer, request.SyncState, "SyncState", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class GetStreamingEventsRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetStreamingEventsType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetStreamingEventsType}" />
  internal class GetStreamingEventsRequestSerializer : XmlObjectWriter<GetStreamingEventsType>
  {
    /// <summary>
    /// Common-field writer. No nested object writers are needed, because the subscription IDs are
    /// plain strings.
    /// </summary>
    private BaseRequestXmlWriter baseWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="GetStreamingEventsRequestSerializer" /> class.
    /// </summary>
    public GetStreamingEventsRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static GetStreamingEventsRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      GetStreamingEventsRequestSerializer instance = XmlWriterCache.Find<GetStreamingEventsRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new GetStreamingEventsRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Output is the common fields, an optional SubscriptionIds list, then ConnectionTimeout on
    /// every call.
    /// </summary>
    public override void Write(XmlWriter writer, GetStreamingEventsType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // A null list omits SubscriptionIds, while an empty one writes an empty wrapper.
      if (request.SubscriptionIds != null)
      {
        writer.WriteStartElement("m", "SubscriptionIds", "http://schemas.microsoft.com/exchange/services/2006/messages");
        // Each ID becomes a SubscriptionId element in the types namespace, in list order.
        foreach (string subscriptionId in request.SubscriptionIds)
          ValueWriter.Write(writer, subscriptionId, "SubscriptionId", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
        writer.WriteEndElement();
      }
      // ConnectionTimeout has no flag check, so it follows the list on every call.
      ValueWriter.Write(writer, request.ConnectionTimeout, "ConnectionTimeout", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class GetEventsRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetEventsType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetEventsType}" />
  internal class GetEventsRequestSerializer : XmlObjectWriter<GetEventsType>
  {
    private BaseRequestXmlWriter baseWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="GetEventsRequestSerializer" /> class.
    /// </summary>
    public GetEventsRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static GetEventsRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      GetEventsRequestSerializer instance = XmlWriterCache.Find<GetEventsRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new GetEventsRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes the common fields, then SubscriptionId and Watermark, both in the messages namespace
    /// and both on every call.
    /// </summary>
    public override void Write(XmlWriter writer, GetEventsType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // A single SubscriptionId here, in the messages namespace. The streaming request puts its
      // several IDs in the types namespace inside a wrapper.
      ValueWriter.Write(writer, request.SubscriptionId, "SubscriptionId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      // Watermark follows SubscriptionId with no null check in this method.
      ValueWriter.Write(writer, request.Watermark, "Watermark", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class UnsubscribeRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.UnsubscribeType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.UnsubscribeType}" />
  internal class UnsubscribeRequestSerializer : XmlObjectWriter<UnsubscribeType>
  {
    private BaseRequestXmlWriter baseWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="UnsubscribeRequestSerializer" /> class.
    /// </summary>
    public UnsubscribeRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static UnsubscribeRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      UnsubscribeRequestSerializer instance = XmlWriterCache.Find<UnsubscribeRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new UnsubscribeRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// The body is the common fields plus one SubscriptionId value, passed on every call.
    /// </summary>
    public override void Write(XmlWriter writer, UnsubscribeType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // SubscriptionId is written directly in the messages namespace, with no wrapper element.
      ValueWriter.Write(writer, request.SubscriptionId, "SubscriptionId", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class SubscribeRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.SubscribeType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.SubscribeType}" />
  internal class SubscribeRequestSerializer : XmlObjectWriter<SubscribeType>
  {
    private BaseRequestXmlWriter baseWriter;
    /// <summary>
    /// Writer used only when SubscriptionRequest is exactly PushSubscriptionRequestType.
    /// </summary>
    private PushSubscriptionRequestWriter pushSubscriptionWriter;
    /// <summary>
    /// Writer used only when SubscriptionRequest is exactly PullSubscriptionRequestType.
    /// </summary>
    private PullSubscriptionRequestWriter pullSubscriptionWriter;
    /// <summary>
    /// Writer used only when SubscriptionRequest is exactly StreamingSubscriptionRequestType.
    /// </summary>
    private StreamingSubscriptionRequestWriter streamingSubscriptionWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="SubscribeRequestSerializer" /> class.
    /// </summary>
    public SubscribeRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static SubscribeRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      SubscribeRequestSerializer instance = XmlWriterCache.Find<SubscribeRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new SubscribeRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// At most one subscription element is written, chosen by the exact runtime type of SubscriptionRequest. Any
    /// other type, or a subclass, writes no subscription element and still closes the request.
    /// </summary>
    public override void Write(XmlWriter writer, SubscribeType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // With a null SubscriptionRequest, only the common fields are written inside the wrapper.
      if (request.SubscriptionRequest != null)
      {
        // The three exact-type tests cannot both pass for one object, so the separate ifs behave
        // as a choice among push, pull and streaming.
        if (request.SubscriptionRequest.GetType() == typeof(PushSubscriptionRequestType))
        {
          pushSubscriptionWriter = PushSubscriptionRequestWriter.GetWriter("PushSubscriptionRequest", "http://schemas.microsoft.com/exchange/services/2006/messages");
          pushSubscriptionWriter.Write(writer, (PushSubscriptionRequestType)request.SubscriptionRequest);
        }
        // The cast below only runs after the exact-type test passes, so it matches the object's
        // real type.
        if (request.SubscriptionRequest.GetType() == typeof(PullSubscriptionRequestType))
        {
          pullSubscriptionWriter = PullSubscriptionRequestWriter.GetWriter("PullSubscriptionRequest", "http://schemas.microsoft.com/exchange/services/2006/messages");
          pullSubscriptionWriter.Write(writer, (PullSubscriptionRequestType)request.SubscriptionRequest);
        }
        // Streaming subscriptions go out as StreamingSubscriptionRequest in the messages
        // namespace, like the other two kinds.
        if (request.SubscriptionRequest.GetType() == typeof(StreamingSubscriptionRequestType))
        {
          streamingSubscriptionWriter = StreamingSubscriptionRequestWriter.GetWriter("StreamingSubscriptionRequest", "http://schemas.microsoft.com/exchange/services/2006/messages");
          streamingSubscriptionWriter.Write(writer, (StreamingSubscriptionRequestType)request.SubscriptionRequest);
        }
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class CreateManagedFolderRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.CreateManagedFolderType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.CreateManagedFolderType}" />
  internal class CreateManagedFolderRequestSerializer : XmlObjectWriter<CreateManagedFolderType>
  {
    private BaseRequestXmlWriter baseWriter;
    /// <summary>
    /// Mailbox writer, fetched when the request names a mailbox.
    /// </summary>
    private EmailAddressXmlWriter mailboxWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="CreateManagedFolderRequestSerializer" /> class.
    /// </summary>
    public CreateManagedFolderRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static CreateManagedFolderRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      CreateManagedFolderRequestSerializer instance = XmlWriterCache.Find<CreateManagedFolderRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new CreateManagedFolderRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Output is the common fields, an optional FolderNames list, then an optional Mailbox.
    /// </summary>
    public override void Write(XmlWriter writer, CreateManagedFolderType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // A null list omits FolderNames, while an empty one writes an empty wrapper.
      if (request.FolderNames != null)
      {
        writer.WriteStartElement("m", "FolderNames", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (string folderName in request.FolderNames)
          ValueWriter.Write(writer, folderName, "FolderName", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
        writer.WriteEndElement();
      }
      // The mailbox follows the folder names and uses the messages namespace with Write, with no
      // exact-type test.
      if (request.Mailbox != null)
      {
        mailboxWriter = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/messages");
        mailboxWriter.Write(writer, request.Mailbox);
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class GetServerTimeZonesRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetServerTimeZonesType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetServerTimeZonesType}" />
  internal class GetServerTimeZonesRequestSerializer : XmlObjectWriter<GetServerTimeZonesType>
  {
    private BaseRequestXmlWriter baseWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="GetServerTimeZonesRequestSerializer" /> class.
    /// </summary>
    public GetServerTimeZonesRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static GetServerTimeZonesRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      GetServerTimeZonesRequestSerializer instance = XmlWriterCache.Find<GetServerTimeZonesRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new GetServerTimeZonesRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Output is the common fields, ReturnFullTimeZoneData when flagged, then an optional Ids list.
    /// </summary>
    public override void Write(XmlWriter writer, GetServerTimeZonesType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // The value goes out with XmlValueKind.Attribute, and only when its flag is set. Example:
      // with ReturnFullTimeZoneDataSpecified false, nothing is written for it even when the value
      // is true.
      if (request.ReturnFullTimeZoneDataSpecified)
        ValueWriter.Write(writer, request.ReturnFullTimeZoneData, "ReturnFullTimeZoneData", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Attribute);
      // A null list omits Ids, while an empty list writes an empty Ids wrapper. Each entry becomes
      // an Id element in the types namespace.
      if (request.Ids != null)
      {
        writer.WriteStartElement("m", "Ids", "http://schemas.microsoft.com/exchange/services/2006/messages");
        foreach (string id in request.Ids)
          ValueWriter.Write(writer, id, "Id", "http://schemas.microsoft.com/exchange/services/2006/types", XmlValueKind.Element);
        writer.WriteEndElement();
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class ExpandDLRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.ExpandDLType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.ExpandDLType}" />
  internal class ExpandDLRequestSerializer : XmlObjectWriter<ExpandDLType>
  {
    private BaseRequestXmlWriter baseWriter;
    private EmailAddressXmlWriter mailboxWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExpandDLRequestSerializer" /> class.
    /// </summary>
    public ExpandDLRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static ExpandDLRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      ExpandDLRequestSerializer instance = XmlWriterCache.Find<ExpandDLRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new ExpandDLRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// The body is the common fields plus an optional Mailbox.
    /// </summary>
    public override void Write(XmlWriter writer, ExpandDLType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // The mailbox uses the messages namespace and Write, with no exact-type test. Any non-null
      // value is handed to the nested writer.
      if (request.Mailbox != null)
      {
        mailboxWriter = EmailAddressXmlWriter.GetWriter("Mailbox", "http://schemas.microsoft.com/exchange/services/2006/messages");
        mailboxWriter.Write(writer, request.Mailbox);
      }
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class GetUMPromptRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetUMPromptType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetUMPromptType}" />
  internal class GetUMPromptRequestSerializer : XmlObjectWriter<GetUMPromptType>
  {
    private BaseRequestXmlWriter baseWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="GetUMPromptRequestSerializer" /> class.
    /// </summary>
    public GetUMPromptRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static GetUMPromptRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      GetUMPromptRequestSerializer instance = XmlWriterCache.Find<GetUMPromptRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new GetUMPromptRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes ConfigurationObject, then PromptName, both in the messages namespace and both on
    /// every call.
    /// </summary>
    public override void Write(XmlWriter writer, GetUMPromptType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      // The same ConfigurationObject element opens all three UM prompt requests.
      ValueWriter.Write(writer, request.ConfigurationObject, "ConfigurationObject", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      ValueWriter.Write(writer, request.PromptName, "PromptName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class GetUMPromptNamesRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetUMPromptNamesType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.GetUMPromptNamesType}" />
  internal class GetUMPromptNamesRequestSerializer : XmlObjectWriter<GetUMPromptNamesType>
  {
    private BaseRequestXmlWriter baseWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="GetUMPromptNamesRequestSerializer" /> class.
    /// </summary>
    public GetUMPromptNamesRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static GetUMPromptNamesRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      GetUMPromptNamesRequestSerializer instance = XmlWriterCache.Find<GetUMPromptNamesRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new GetUMPromptNamesRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes ConfigurationObject, then HoursElapsedSinceLastModified, both on every call with no
    /// flag check.
    /// </summary>
    public override void Write(XmlWriter writer, GetUMPromptNamesType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      ValueWriter.Write(writer, request.ConfigurationObject, "ConfigurationObject", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      // The value is passed to ValueWriter whatever it holds, since this request has no specified
      // flag for it.
      ValueWriter.Write(writer, request.HoursElapsedSinceLastModified, "HoursElapsedSinceLastModified", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
  /// <summary>
  /// Class CreateUMPromptRequestSerializer.
  /// Implements the <see cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.CreateUMPromptType}" />
  /// </summary>
  /// <seealso cref="Rebex.Exchange.XmlObjectWriter{Rebex.Exchange.CreateUMPromptType}" />
  internal class CreateUMPromptRequestSerializer : XmlObjectWriter<CreateUMPromptType>
  {
    private BaseRequestXmlWriter baseWriter;

    /// <summary>
    /// Initializes a new instance of the <see cref="CreateUMPromptRequestSerializer" /> class.
    /// </summary>
    public CreateUMPromptRequestSerializer(string elementName, string xmlNamespace) : base(elementName, xmlNamespace)
    {
      baseWriter = BaseRequestXmlWriter.GetWriter(null, xmlNamespace);
    }


    public static CreateUMPromptRequestSerializer GetWriter(string elementName, string xmlNamespace)
    {
      CreateUMPromptRequestSerializer instance = XmlWriterCache.Find<CreateUMPromptRequestSerializer>(xmlNamespace + "/" + elementName);
      if (instance == null)
      {
        instance = new CreateUMPromptRequestSerializer(elementName, xmlNamespace);
        XmlWriterCache.Add(instance);
      }
      return instance;
    }

    /// <summary>
    /// Writes ConfigurationObject, PromptName and AudioData in that order, each on every call.
    /// </summary>
    public override void Write(XmlWriter writer, CreateUMPromptType request)
    {
      if (ElementName != null)
        writer.WriteStartElement(XmlNamespacePrefixes.GetPrefix(XmlNamespace), ElementName, XmlNamespace);
      baseWriter.Write(writer, request);
      ValueWriter.Write(writer, request.ConfigurationObject, "ConfigurationObject", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      ValueWriter.Write(writer, request.PromptName, "PromptName", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      // AudioData follows PromptName. How the value is encoded into the element is left to
      // ValueWriter.
      ValueWriter.Write(writer, request.AudioData, "AudioData", "http://schemas.microsoft.com/exchange/services/2006/messages", XmlValueKind.Element);
      if (ElementName != null)
        writer.WriteEndElement();
    }
  }
}
