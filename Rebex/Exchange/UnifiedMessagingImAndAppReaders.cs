/*
 * Turns Exchange XML into typed objects for call data record, speech recognition, IM list and
 * add-in types, with one reader class per target type. Each Read walks the nodes of the current
 * element in a do-while loop and matches element or attribute local names. It then copies text or
 * decoded values into the object it was given, and sends every unmatched name to a shared
 * BaseRequestReader. Nested values such as item ids go to other cached readers over ReadSubtree,
 * and SkipToEndElement is then called with the same element name. Instances are kept per name in
 * XmlReaderCache, so GetReader can hand back an object already used elsewhere, and each
 * nested-reader field is simply reassigned before each use.
 */
namespace Rebex.Exchange
{
	using System;
	using System.Collections.Generic;
	using System.Xml;

    #region The ExchangeReaders

    /// <summary>
    /// Reader for a CreateUMCallDataRecordType reply. Only CDRData is handled here. Every other element or attribute goes
    /// to the shared commonReader, so the names it handles need no case of their own.
    /// </summary>
    internal class CdrDataReader : XmlObjectReader<CreateUMCallDataRecordType>
    {
        /// <summary>
        /// Fallback for every element or attribute name the switch does not match. It is set once
        /// in the constructor and never replaced afterwards.
        /// </summary>
        BaseRequestReader commonReader;
        /// <summary>
        /// Holds the last CDRDataReader fetched in Read. It is reassigned from the cache on each
        /// CDRData element before it is used, so nothing earlier in it is relied on.
        /// </summary>
        CDRDataReader cdrDataReader;

        /// <summary>
        /// commonReader is fetched with a null name, so every reader in this file that does this
        /// uses whatever instance BaseRequestReader.GetReader returns for null.
        /// </summary>
        public CdrDataReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        /// <summary>
        /// Looks up an instance under name through XmlReaderCache.Find. Only when that yields null is a new reader
        /// built and handed to XmlReaderCache.Add, so later calls with the same name can get that same object
        /// back. Because of that, the field readers below may be reassigned by whichever caller is
        /// currently using the instance.
        /// </summary>
        public static CdrDataReader GetReader(string name) { var instance = XmlReaderCache.Find<CdrDataReader>(name); if (instance == null) { instance = new CdrDataReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Fills obj in place and returns nothing. A field whose element is absent from the input
        /// keeps whatever value obj already had when it was passed in.
        /// </summary>
        public override void Read(XmlReader reader, CreateUMCallDataRecordType obj)
        {
            // Only a reader that IsAtStart reports as at its start is moved once before the first
            // pass; otherwise the node under the cursor is the first one examined.
            if (IsAtStart(reader)) Advance(reader);
            // A do-while, so the current node is handled before HasMoreNodes is asked; input
            // holding a single node is still processed once.
            do
            {
                // Text, whitespace and end-element nodes match neither test, so they skip the
                // switch and go straight to the advance step.
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "CDRData":
                            // GetReader returns the cached instance for "CDRData" when one exists,
                            // so several CDRData elements, or several callers, share the same
                            // reader object.
                            cdrDataReader = CDRDataReader.GetReader("CDRData");
                            // ReadSubtree gives the nested reader a view limited to this element
                            // and its descendants, so the nested Read cannot consume sibling
                            // elements of CDRData.
                            obj.CDRData = cdrDataReader.Read(reader.ReadSubtree());
                            // Once the subtree view has been read, the element name goes to
                            // SkipToEndElement on the outer reader, before NeedsAdvance is
                            // checked.
                            SkipToEndElement(reader, "CDRData");
                            break;
                        default:
                            // Receives the outer reader itself rather than a subtree, together
                            // with the same obj, so any nodes it consumes also move this loop's
                            // position.
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                // The step forward happens only when the base class reports NeedsAdvance; when the
                // reader is not moved here, the next HasMoreNodes check starts from wherever the
                // branch above left it.
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for an CompleteFindInGALSpeechRecognitionType reply: a recognition id, optional audio bytes, and everything else through
    /// commonReader.
    /// </summary>
    internal class SpeechRecognitionReader : XmlObjectReader<CompleteFindInGALSpeechRecognitionType>
    {
        /// <summary>
        /// Shared fallback for names other than RecognitionId and AudioData, fetched with a null
        /// name like every commonReader in this group.
        /// </summary>
        BaseRequestReader commonReader;
        /// <summary>
        /// Refetched from the cache on every RecognitionId element, so its previous value is never
        /// used.
        /// </summary>
        RecognitionIdReader recognitionIdReader;

        public SpeechRecognitionReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static SpeechRecognitionReader GetReader(string name) { var instance = XmlReaderCache.Find<SpeechRecognitionReader>(name); if (instance == null) { instance = new SpeechRecognitionReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Same loop shape as the other readers here: skip the start if needed, dispatch elements
        /// and attributes by local name, and advance only when NeedsAdvance is set.
        /// </summary>
        public override void Read(XmlReader reader, CompleteFindInGALSpeechRecognitionType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "RecognitionId":
                            // The cache key "RecognitionId" is both the element name and the
                            // reader name, so all callers parsing this element share a single
                            // RecognitionIdReader instance.
                            recognitionIdReader = RecognitionIdReader.GetReader("RecognitionId");
                            obj.RecognitionId = recognitionIdReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "RecognitionId");
                            break;
                        case "AudioData":
                            // For an empty <AudioData/> nothing is read and obj.AudioData keeps
                            // its prior value; otherwise Read moves from the start tag onto its
                            // first child node, whose Value is taken.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // Base64 text is decoded to raw bytes: for example "SGk=" gives
                                // the two bytes 0x48 and 0x69. Text that is not valid base64 makes
                                // FromBase64String throw FormatException, which leaves this Read.
                                obj.AudioData = Convert.FromBase64String(reader.Value);
                            }
                            break;
                        default:
                            // Any other name, including attributes on the reply element, is handed
                            // to the shared BaseRequestReader with the same obj.
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Copies four text fields into an XZY object: Culture, TimeZone, UserObjectGuid and
    /// TenantGuid. All four are kept as the raw strings found in the XML, and none of them is
    /// parsed.
    /// </summary>
    internal class RecognitionContextReader : XmlObjectReader<XZY>
    {
        /// <summary>
        /// Fallback for every name other than the four handled in the switch.
        /// </summary>
        BaseRequestReader commonReader;

        public RecognitionContextReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        /// <summary>
        /// Cached per name like the other readers, so a second call with the same name returns the
        /// first instance instead of building a new one.
        /// </summary>
        public static RecognitionContextReader GetReader(string name) { var instance = XmlReaderCache.Find<RecognitionContextReader>(name); if (instance == null) { instance = new RecognitionContextReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Has no nested readers, so every value comes from a single text node read directly off
        /// the outer reader.
        /// </summary>
        public override void Read(XmlReader reader, XZY obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "Culture":
                            // An empty <Culture/> leaves obj.Culture untouched, so it does not
                            // become an empty string; only an element with content moves the
                            // reader onto its text.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // The culture text is stored exactly as it appears, with no check
                                // against known culture names.
                                obj.Culture = reader.Value;
                            }
                            break;
                        case "TimeZone":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // The time zone is kept as text; nothing here converts it to a
                                // time zone object or checks that it exists.
                                obj.TimeZone = reader.Value;
                            }
                            break;
                        case "UserObjectGuid":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // The GUID is stored as a string, so malformed GUID text is
                                // accepted here without error.
                                obj.UserObjectGuid = reader.Value;
                            }
                            break;
                        case "TenantGuid":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // Like UserObjectGuid, the tenant GUID stays a plain string and is
                                // not parsed.
                                obj.TenantGuid = reader.Value;
                            }
                            break;
                        default:
                            // Unmatched names reach BaseRequestReader, which receives the XZY
                            // object as its target.
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for an GetUserPhotoType mailbox size entry. The e-mail text is stored as is, and SizeRequested is
    /// passed to UserPhotoSizeTypeParser.Parse.
    /// </summary>
    internal class MailboxSizeReader : XmlObjectReader<GetUserPhotoType>
    {
        /// <summary>
        /// Fallback for every name other than Email and SizeRequested.
        /// </summary>
        BaseRequestReader commonReader;

        public MailboxSizeReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        /// <summary>
        /// Looks up the cache first and creates and registers a MailboxSizeReader only when none
        /// exists under this name.
        /// </summary>
        public static MailboxSizeReader GetReader(string name) { var instance = XmlReaderCache.Find<MailboxSizeReader>(name); if (instance == null) { instance = new MailboxSizeReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Both handled values are simple text, read from the node directly after their start tag.
        /// </summary>
        public override void Read(XmlReader reader, GetUserPhotoType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "Email":
                            // When the Email element has content, Read moves from its start tag
                            // onto the text node.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // The e-mail text is stored without any address format check.
                                obj.Email = reader.Value;
                            }
                            break;
                        case "SizeRequested":
                            // This guard is what keeps an empty <SizeRequested/> from reaching
                            // UserPhotoSizeTypeParser.Parse with the next sibling's value.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // Whatever UserPhotoSizeTypeParser.Parse returns for the text is
                                // stored; how it treats text it does not recognise is decided
                                // inside that parser.
                                obj.SizeRequested = UserPhotoSizeTypeParser.Parse(reader.Value);
                            }
                            break;
                        default:
                            // Any other element or attribute is passed, with the outer reader and
                            // obj, to the shared BaseRequestReader.
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for a GetUserRetentionPolicyTagsType reply that has no fields of its own: every element and attribute goes to
    /// commonReader.
    /// </summary>
    internal class DefaultResponseReader : XmlObjectReader<GetUserRetentionPolicyTagsType>
    {
        /// <summary>
        /// The only field: with no names of its own, every node this reader handles goes through
        /// this instance.
        /// </summary>
        BaseRequestReader commonReader;

        public DefaultResponseReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static DefaultResponseReader GetReader(string name) { var instance = XmlReaderCache.Find<DefaultResponseReader>(name); if (instance == null) { instance = new DefaultResponseReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// The loop still skips the start and honours NeedsAdvance, so node positioning matches the
        /// other readers even though nothing is matched locally.
        /// </summary>
        public override void Read(XmlReader reader, GetUserRetentionPolicyTagsType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                // Only element and attribute nodes are delegated; text and end-element nodes are
                // passed over by this reader.
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    // No switch stands in front, so BaseRequestReader alone decides which names
                    // fill fields on the GetUserRetentionPolicyTagsType object.
                    this.commonReader.Read(reader, obj);
                }
                // Each pass moves forward only when NeedsAdvance is set, as in every other reader
                // here.
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for a SetImListMigrationCompletedType reply carrying the ImListMigrationCompleted flag.
    /// </summary>
    internal class ImListMigrationReader : XmlObjectReader<SetImListMigrationCompletedType>
    {
        /// <summary>
        /// Fallback for all names except ImListMigrationCompleted.
        /// </summary>
        BaseRequestReader commonReader;

        public ImListMigrationReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static ImListMigrationReader GetReader(string name) { var instance = XmlReaderCache.Find<ImListMigrationReader>(name); if (instance == null) { instance = new ImListMigrationReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Reads a single boolean flag; everything else is delegated.
        /// </summary>
        public override void Read(XmlReader reader, SetImListMigrationCompletedType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ImListMigrationCompleted":
                            // An empty <ImListMigrationCompleted/> leaves the flag at its previous
                            // value rather than setting it to false.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // Convert.ToBoolean on a string accepts "true" or "false" in any
                                // letter case, with surrounding white space; "1" or "0" throw
                                // FormatException here.
                                obj.ImListMigrationCompleted = Convert.ToBoolean(reader.Value);
                            }
                            break;
                        default:
                            // Names other than the flag go to BaseRequestReader with the
                            // SetImListMigrationCompletedType object.
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for a SetImGroupType reply: the group id is parsed by the ItemIdReader registered as "GroupId", and
    /// the new display name is kept as plain text.
    /// </summary>
    internal class ImGroupRenameReader : XmlObjectReader<SetImGroupType>
    {
        BaseRequestReader commonReader;
        /// <summary>
        /// Refetched as the "GroupId" instance each time a GroupId element is met; no earlier value
        /// is read.
        /// </summary>
        ItemIdReader itemIdReader;

        public ImGroupRenameReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static ImGroupRenameReader GetReader(string name) { var instance = XmlReaderCache.Find<ImGroupRenameReader>(name); if (instance == null) { instance = new ImGroupRenameReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Handles a nested id and a plain-text name. The id uses a subtree view; the name is read
        /// directly off the outer reader.
        /// </summary>
        public override void Read(XmlReader reader, SetImGroupType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "GroupId":
                            // The cache key "GroupId" is shared with the other readers in this
                            // group that fetch ItemIdReader under that name, so they all get the
                            // same ItemIdReader object.
                            itemIdReader = ItemIdReader.GetReader("GroupId");
                            // The nested ItemIdReader sees only the GroupId subtree, and its
                            // result replaces any earlier obj.GroupId.
                            obj.GroupId = itemIdReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "GroupId");
                            break;
                        case "NewDisplayName":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // The new display name is stored as raw text; an empty
                                // <NewDisplayName/> leaves the previous value in place.
                                obj.NewDisplayName = reader.Value;
                            }
                            break;
                        default:
                            // Every other name is delegated to BaseRequestReader with the
                            // SetImGroupType object.
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for a RemoveImGroupType reply holding only a group id.
    /// </summary>
    internal class ImGroupIdReader : XmlObjectReader<RemoveImGroupType>
    {
        BaseRequestReader commonReader;
        /// <summary>
        /// Cached ItemIdReader, fetched again on each GroupId element before use.
        /// </summary>
        ItemIdReader itemIdReader;

        public ImGroupIdReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static ImGroupIdReader GetReader(string name) { var instance = XmlReaderCache.Find<ImGroupIdReader>(name); if (instance == null) { instance = new ImGroupIdReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Only GroupId is handled locally; all other names go to commonReader.
        /// </summary>
        public override void Read(XmlReader reader, RemoveImGroupType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "GroupId":
                            // Uses the same "GroupId" cache key as the other group-id readers, so
                            // they share one ItemIdReader object.
                            itemIdReader = ItemIdReader.GetReader("GroupId");
                            obj.GroupId = itemIdReader.Read(reader.ReadSubtree());
                            // The element name goes to SkipToEndElement before the outer loop
                            // continues, as in the other nested cases.
                            SkipToEndElement(reader, "GroupId");
                            break;
                        default:
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for an RemoveDistributionGroupFromImListType reply holding only a group id. The structure matches ImGroupIdReader, but
    /// the target type differs.
    /// </summary>
    internal class ImGroupResponseReader : XmlObjectReader<RemoveDistributionGroupFromImListType>
    {
        BaseRequestReader commonReader;
        /// <summary>
        /// Fetched from the cache under "GroupId" every time that element is met, so it never holds
        /// a reader for some other name when used.
        /// </summary>
        ItemIdReader itemIdReader;

        public ImGroupResponseReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static ImGroupResponseReader GetReader(string name) { var instance = XmlReaderCache.Find<ImGroupResponseReader>(name); if (instance == null) { instance = new ImGroupResponseReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Same structure as the RemoveImGroupType reader, but it writes to a
        /// RemoveDistributionGroupFromImListType object.
        /// </summary>
        public override void Read(XmlReader reader, RemoveDistributionGroupFromImListType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "GroupId":
                            itemIdReader = ItemIdReader.GetReader("GroupId");
                            // If several GroupId elements appear, each one overwrites obj.GroupId,
                            // so the last one read wins.
                            obj.GroupId = itemIdReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "GroupId");
                            break;
                        default:
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for an RemoveContactFromImListType reply holding only a contact id.
    /// </summary>
    internal class ImContactIdReader : XmlObjectReader<RemoveContactFromImListType>
    {
        BaseRequestReader commonReader;
        /// <summary>
        /// Refetched under "ContactId" for each ContactId element.
        /// </summary>
        ItemIdReader itemIdReader;

        public ImContactIdReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static ImContactIdReader GetReader(string name) { var instance = XmlReaderCache.Find<ImContactIdReader>(name); if (instance == null) { instance = new ImContactIdReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Reads one nested contact id; every other name is delegated.
        /// </summary>
        public override void Read(XmlReader reader, RemoveContactFromImListType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ContactId":
                            // "ContactId" is its own cache key, separate from "GroupId", so
                            // contact ids and group ids are parsed by two distinct ItemIdReader
                            // instances.
                            itemIdReader = ItemIdReader.GetReader("ContactId");
                            // The subtree view limits ItemIdReader to the ContactId element and
                            // its descendants.
                            obj.ContactId = itemIdReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "ContactId");
                            break;
                        default:
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for a GetImItemsType reply that collects contact ids, group ids and extended properties into
    /// arrays.
    /// </summary>
    internal class ImItemsReader : XmlObjectReader<GetImItemsType>
    {
        /// <summary>
        /// Fallback for names other than ContactIds, GroupIds and ExtendedProperties.
        /// </summary>
        BaseRequestReader commonReader;
        /// <summary>
        /// The next five fields each hold one kind of nested reader, refetched from the cache
        /// inside the list loops before every use.
        /// </summary>
        RecurringMasterItemIdReader recurringMasterItemIdReader;
        RecurringMasterItemIdRangesReader recurringMasterItemIdRangesReader;
        ItemIdReader itemIdReader;
        OccurrenceItemIdReader occurrenceItemIdReader;
        /// <summary>
        /// Fetched under the name "ExtendedProperty", matching the child element name.
        /// </summary>
        PathToExtendedFieldReader extendedPropertyReader;

        public ImItemsReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static ImItemsReader GetReader(string name) { var instance = XmlReaderCache.Find<ImItemsReader>(name); if (instance == null) { instance = new ImItemsReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Builds three arrays from container elements. Each container is walked through its own
        /// subtree view, and the children it recognises are collected into a fresh list.
        /// </summary>
        public override void Read(XmlReader reader, GetImItemsType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ContactIds":
                            // The container gets its own subtree reader, so the inner while loop
                            // walks only the ContactIds element and its descendants.
                            var contactIdsSubtree = reader.ReadSubtree();
                            // A new list is made for each ContactIds element, so a second
                            // container replaces the earlier array on obj instead of adding to it.
                            var contactIds = new List<BaseItemId>();
                            // The inner loop continues while HasSubtreeNodes reports more nodes in
                            // the container's subtree, and Advance moves the subtree reader at the
                            // end of every pass.
                            while (HasSubtreeNodes(contactIdsSubtree))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    // No default case: a child whose name is not one of the four
                                    // id kinds is skipped without adding anything to the list.
                                    switch (contactIdsSubtree.LocalName)
                                    {
                                        case "RecurringMasterItemId":
                                            // Each id kind has its own cached reader, and all four
                                            // results are added to a single list typed as
                                            // BaseItemId.
                                            recurringMasterItemIdReader = RecurringMasterItemIdReader.GetReader("RecurringMasterItemId");
                                            // The cast throws InvalidCastException if the nested
                                            // reader returns something that is not an BaseItemId.
                                            contactIds.Add(recurringMasterItemIdReader.Read(contactIdsSubtree.ReadSubtree()));
                                            SkipToEndElement(reader, "RecurringMasterItemId");
                                            break;
                                        case "RecurringMasterItemIdRanges":
                                            this.recurringMasterItemIdRangesReader = RecurringMasterItemIdRangesReader.GetReader("RecurringMasterItemIdRanges");
                                            // The nested reader gets a further subtree view of
                                            // just this child, taken from the container's subtree
                                            // reader.
                                            contactIds.Add(this.recurringMasterItemIdRangesReader.Read(contactIdsSubtree.ReadSubtree()));
                                            SkipToEndElement(reader, "RecurringMasterItemIdRanges");
                                            break;
                                        case "ItemId":
                                            // Plain ItemId children are parsed through the cache
                                            // entry registered as "ItemId", which differs from the
                                            // "GroupId" and "ContactId" entries.
                                            itemIdReader = ItemIdReader.GetReader("ItemId");
                                            contactIds.Add(itemIdReader.Read(contactIdsSubtree.ReadSubtree()));
                                            SkipToEndElement(reader, "ItemId");
                                            break;
                                        case "OccurrenceItemId":
                                            // Occurrence ids go into the same list as the other
                                            // kinds, in document order.
                                            this.occurrenceItemIdReader = OccurrenceItemIdReader.GetReader("OccurrenceItemId");
                                            contactIds.Add(this.occurrenceItemIdReader.Read(contactIdsSubtree.ReadSubtree()));
                                            SkipToEndElement(reader, "OccurrenceItemId");
                                            break;
                                    }
                                }
                                // The subtree reader moves forward once per pass whatever the
                                // branch above did.
                                Advance(contactIdsSubtree);
                            }
                            // ToArray turns the list into the stored array; a ContactIds element
                            // with no recognised children gives a zero-length array, not null.
                            obj.ContactIds = contactIds.ToArray();
                            break;
                        case "GroupIds":
                            // Same walk as for ContactIds, over a separate subtree view and into a
                            // separate list.
                            var groupIdsSubtree = reader.ReadSubtree();
                            var groupIds = new List<BaseItemId>();
                            while (HasSubtreeNodes(groupIdsSubtree))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    switch (groupIdsSubtree.LocalName)
                                    {
                                        // The same four id kinds are accepted here, only listed in
                                        // a different order; the order of cases does not change
                                        // the result.
                                        case "RecurringMasterItemIdRanges":
                                            this.recurringMasterItemIdRangesReader = RecurringMasterItemIdRangesReader.GetReader("RecurringMasterItemIdRanges");
                                            groupIds.Add(this.recurringMasterItemIdRangesReader.Read(groupIdsSubtree.ReadSubtree()));
                                            SkipToEndElement(reader, "RecurringMasterItemIdRanges");
                                            break;
                                        case "OccurrenceItemId":
                                            this.occurrenceItemIdReader = OccurrenceItemIdReader.GetReader("OccurrenceItemId");
                                            groupIds.Add(this.occurrenceItemIdReader.Read(groupIdsSubtree.ReadSubtree()));
                                            SkipToEndElement(reader, "OccurrenceItemId");
                                            break;
                                        case "RecurringMasterItemId":
                                            recurringMasterItemIdReader = RecurringMasterItemIdReader.GetReader("RecurringMasterItemId");
                                            groupIds.Add(recurringMasterItemIdReader.Read(groupIdsSubtree.ReadSubtree()));
                                            SkipToEndElement(reader, "RecurringMasterItemId");
                                            break;
                                        case "ItemId":
                                            itemIdReader = ItemIdReader.GetReader("ItemId");
                                            groupIds.Add(itemIdReader.Read(groupIdsSubtree.ReadSubtree()));
                                            SkipToEndElement(reader, "ItemId");
                                            break;
                                    }
                                }
                                // The subtree reader moves forward at the end of every pass over
                                // the GroupIds children.
                                Advance(groupIdsSubtree);
                            }
                            // Group ids keep their document order in the array, and earlier values
                            // of obj.GroupIds are replaced.
                            obj.GroupIds = groupIds.ToArray();
                            break;
                        case "ExtendedProperties":
                            // The extended properties container is walked through its own subtree
                            // view.
                            var propertiesSubtree = reader.ReadSubtree();
                            var properties = new List<PathToExtendedField>();
                            while (HasSubtreeNodes(propertiesSubtree))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    // Only children named ExtendedProperty are parsed; any other
                                    // child is passed over.
                                    if (propertiesSubtree.LocalName == "ExtendedProperty")
                                    {
                                        // Every ExtendedProperty child uses the same cached
                                        // PathToExtendedFieldReader instance.
                                        extendedPropertyReader = PathToExtendedFieldReader.GetReader("ExtendedProperty");
                                        properties.Add(extendedPropertyReader.Read(propertiesSubtree.ReadSubtree()));
                                        SkipToEndElement(reader, "ExtendedProperty");
                                    }
                                }
                                // The subtree reader moves once per pass.
                                Advance(propertiesSubtree);
                            }
                            // The array replaces obj.ExtendedProperties; with no ExtendedProperty
                            // children it is empty rather than null.
                            obj.ExtendedProperties = properties.ToArray();
                            break;
                        default:
                            // Any other name at the outer level goes to BaseRequestReader with the
                            // GetImItemsType object.
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for a GetImItemListType reply whose only field of its own is the ExtendedProperties array. Items
    /// are parsed the same way as in ImItemsReader.
    /// </summary>
    internal class ExtendedPropertiesReader : XmlObjectReader<GetImItemListType>
    {
        BaseRequestReader commonReader;
        /// <summary>
        /// Cached under "ExtendedProperty" and refetched for each child before use.
        /// </summary>
        PathToExtendedFieldReader extendedPropertyReader;

        public ExtendedPropertiesReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static ExtendedPropertiesReader GetReader(string name) { var instance = XmlReaderCache.Find<ExtendedPropertiesReader>(name); if (instance == null) { instance = new ExtendedPropertiesReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Collects one array from the ExtendedProperties container and delegates every other name.
        /// </summary>
        public override void Read(XmlReader reader, GetImItemListType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ExtendedProperties":
                            // The container is walked through its own subtree reader, so the inner
                            // loop ends at the container's end.
                            var propertiesSubtree = reader.ReadSubtree();
                            var properties = new List<PathToExtendedField>();
                            while (HasSubtreeNodes(propertiesSubtree))
                            {
                                if (reader.NodeType == XmlNodeType.Element)
                                {
                                    // Children with any other local name are ignored and add no
                                    // entry.
                                    if (propertiesSubtree.LocalName == "ExtendedProperty")
                                    {
                                        extendedPropertyReader = PathToExtendedFieldReader.GetReader("ExtendedProperty");
                                        // Each child is parsed from a further subtree view and
                                        // appended, so the array keeps document order.
                                        properties.Add(extendedPropertyReader.Read(propertiesSubtree.ReadSubtree()));
                                        SkipToEndElement(reader, "ExtendedProperty");
                                    }
                                }
                                Advance(propertiesSubtree);
                            }
                            // A new array replaces the old one each time an ExtendedProperties
                            // element is read.
                            obj.ExtendedProperties = properties.ToArray();
                            break;
                        default:
                            // Other names are delegated with the GetImItemListType object.
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for an AddDistributionGroupToImListType distribution group. The SMTP address and display name are stored as text,
    /// with no address format check.
    /// </summary>
    internal class DistributionGroupReader : XmlObjectReader<AddDistributionGroupToImListType>
    {
        /// <summary>
        /// Fallback for names other than SmtpAddress and DisplayName.
        /// </summary>
        BaseRequestReader commonReader;

        public DistributionGroupReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static DistributionGroupReader GetReader(string name) { var instance = XmlReaderCache.Find<DistributionGroupReader>(name); if (instance == null) { instance = new DistributionGroupReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Both fields are text values read from the node after their start tag.
        /// </summary>
        public override void Read(XmlReader reader, AddDistributionGroupToImListType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "SmtpAddress":
                            // An empty <SmtpAddress/> keeps the previous address; only an element
                            // with content moves the reader onto its text.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // Stored as the raw string from the XML.
                                obj.SmtpAddress = reader.Value;
                            }
                            break;
                        case "DisplayName":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // The display name is stored exactly as given; an empty element
                                // leaves it unchanged.
                                obj.DisplayName = reader.Value;
                            }
                            break;
                        default:
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for a AddImGroupType reply holding only a display name.
    /// </summary>
    internal class DisplayNameReader : XmlObjectReader<AddImGroupType>
    {
        BaseRequestReader commonReader;

        /// <summary>
        /// The constructor fetches the shared BaseRequestReader with a null name, like every reader
        /// here.
        /// </summary>
        public DisplayNameReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static DisplayNameReader GetReader(string name) { var instance = XmlReaderCache.Find<DisplayNameReader>(name); if (instance == null) { instance = new DisplayNameReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Handles the DisplayName element only; all other names are delegated.
        /// </summary>
        public override void Read(XmlReader reader, AddImGroupType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "DisplayName":
                            // Read is called only when the element has content, so an empty
                            // <DisplayName/> does not take the value of the node that follows it.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // The text is kept as is, without trimming or checking its length.
                                obj.DisplayName = reader.Value;
                            }
                            break;
                        default:
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for a RemoveImContactFromGroupType reply carrying both a contact id and a group id.
    /// </summary>
    internal class ImContactGroupReader : XmlObjectReader<RemoveImContactFromGroupType>
    {
        BaseRequestReader commonReader;
        /// <summary>
        /// One field serves both ContactId and GroupId. Each case fetches the right named instance
        /// just before using it, so the value left by an earlier case is never read.
        /// </summary>
        ItemIdReader itemIdReader;

        public ImContactGroupReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static ImContactGroupReader GetReader(string name) { var instance = XmlReaderCache.Find<ImContactGroupReader>(name); if (instance == null) { instance = new ImContactGroupReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Parses two nested ids, each through a subtree view handed to ItemIdReader.
        /// </summary>
        public override void Read(XmlReader reader, RemoveImContactFromGroupType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ContactId":
                            // Fetches the "ContactId" instance, which is then overwritten in the
                            // field if a GroupId element follows.
                            itemIdReader = ItemIdReader.GetReader("ContactId");
                            obj.ContactId = itemIdReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "ContactId");
                            break;
                        case "GroupId":
                            // The field is switched to the "GroupId" instance here; the order of
                            // the two elements in the XML does not matter.
                            itemIdReader = ItemIdReader.GetReader("GroupId");
                            obj.GroupId = itemIdReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "GroupId");
                            break;
                        default:
                            // All other names go to BaseRequestReader with the
                            // RemoveImContactFromGroupType object.
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for a AddImContactToGroupType reply. Its parsing is identical to ImContactGroupReader, but the target
    /// type differs.
    /// </summary>
    internal class ImContactMembershipReader : XmlObjectReader<AddImContactToGroupType>
    {
        BaseRequestReader commonReader;
        /// <summary>
        /// Holds whichever ItemIdReader was fetched last, for ContactId or GroupId.
        /// </summary>
        ItemIdReader itemIdReader;

        public ImContactMembershipReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static ImContactMembershipReader GetReader(string name) { var instance = XmlReaderCache.Find<ImContactMembershipReader>(name); if (instance == null) { instance = new ImContactMembershipReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Parses exactly as the RemoveImContactFromGroupType reader does, but writes to an
        /// AddImContactToGroupType object.
        /// </summary>
        public override void Read(XmlReader reader, AddImContactToGroupType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ContactId":
                            itemIdReader = ItemIdReader.GetReader("ContactId");
                            // The contact id is parsed from a subtree view, and the outer reader
                            // is then passed with "ContactId" to SkipToEndElement.
                            obj.ContactId = itemIdReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "ContactId");
                            break;
                        case "GroupId":
                            itemIdReader = ItemIdReader.GetReader("GroupId");
                            // The group id is handled the same way under its own cache key.
                            obj.GroupId = itemIdReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "GroupId");
                            break;
                        default:
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for a AddNewTelUriContactToGroupType contact: tel URI, SIP URI, telephone number and an optional group id. The
    /// strings are stored as they appear, with no URI validation.
    /// </summary>
    internal class TelUriContactReader : XmlObjectReader<AddNewTelUriContactToGroupType>
    {
        BaseRequestReader commonReader;
        /// <summary>
        /// Used only for GroupId and refetched each time before use.
        /// </summary>
        ItemIdReader itemIdReader;

        public TelUriContactReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static TelUriContactReader GetReader(string name) { var instance = XmlReaderCache.Find<TelUriContactReader>(name); if (instance == null) { instance = new TelUriContactReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Reads three text fields and one nested id; the GroupId is left unset when its element is
        /// absent.
        /// </summary>
        public override void Read(XmlReader reader, AddNewTelUriContactToGroupType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "TelUriAddress":
                            // Each text field is guarded the same way: an empty element keeps the
                            // previous value.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                obj.TelUriAddress = reader.Value;
                            }
                            break;
                        case "ImContactSipUriAddress":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // The SIP URI is copied as text, with no check of its scheme or
                                // form.
                                obj.ImContactSipUriAddress = reader.Value;
                            }
                            break;
                        case "ImTelephoneNumber":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // The telephone number text is not normalised or parsed.
                                obj.ImTelephoneNumber = reader.Value;
                            }
                            break;
                        case "GroupId":
                            itemIdReader = ItemIdReader.GetReader("GroupId");
                            // The group id is parsed by the shared "GroupId" ItemIdReader over a
                            // subtree view.
                            obj.GroupId = itemIdReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "GroupId");
                            break;
                        default:
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for an AddNewImContactToGroupType contact: IM address, display name and an optional group id.
    /// </summary>
    internal class ImContactReader : XmlObjectReader<AddNewImContactToGroupType>
    {
        BaseRequestReader commonReader;
        /// <summary>
        /// Fetched under "GroupId" whenever that element appears.
        /// </summary>
        ItemIdReader itemIdReader;

        public ImContactReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static ImContactReader GetReader(string name) { var instance = XmlReaderCache.Find<ImContactReader>(name); if (instance == null) { instance = new ImContactReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Reads two text fields and one optional nested group id.
        /// </summary>
        public override void Read(XmlReader reader, AddNewImContactToGroupType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ImAddress":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // The IM address is stored as the raw text from the XML.
                                obj.ImAddress = reader.Value;
                            }
                            break;
                        case "DisplayName":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // Display name text is copied unchanged; an empty element keeps
                                // the earlier value.
                                obj.DisplayName = reader.Value;
                            }
                            break;
                        case "GroupId":
                            itemIdReader = ItemIdReader.GetReader("GroupId");
                            // Each GroupId element replaces obj.GroupId with the result from the
                            // shared ItemIdReader.
                            obj.GroupId = itemIdReader.Read(reader.ReadSubtree());
                            SkipToEndElement(reader, "GroupId");
                            break;
                        default:
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for an DisableAppType disabled add-in entry: the ID text is kept as is, and the reason is passed
    /// to DisableReasonTypeParser.Parse.
    /// </summary>
    internal class DisabledAppReader : XmlObjectReader<DisableAppType>
    {
        /// <summary>
        /// Fallback for names other than ID and DisableReason.
        /// </summary>
        BaseRequestReader commonReader;

        public DisabledAppReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static DisabledAppReader GetReader(string name) { var instance = XmlReaderCache.Find<DisabledAppReader>(name); if (instance == null) { instance = new DisabledAppReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Reads the add-in ID as text and passes the reason text to DisableReasonTypeParser.
        /// </summary>
        public override void Read(XmlReader reader, DisableAppType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ID":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // The ID is stored as a string and is not parsed.
                                obj.ID = reader.Value;
                            }
                            break;
                        case "DisableReason":
                            // An empty <DisableReason/> skips DisableReasonTypeParser.Parse entirely and leaves CW at its
                            // previous value.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // The stored value is whatever DisableReasonTypeParser.Parse
                                // returns for the text; text it cannot map is handled inside that
                                // parser.
                                obj.DisableReason = DisableReasonTypeParser.Parse(reader.Value);
                            }
                            break;
                        default:
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for an UninstallAppType reply holding only the add-in ID as text.
    /// </summary>
    internal class AppIdReader : XmlObjectReader<UninstallAppType>
    {
        /// <summary>
        /// Fallback for every name other than ID.
        /// </summary>
        BaseRequestReader commonReader;

        public AppIdReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static AppIdReader GetReader(string name) { var instance = XmlReaderCache.Find<AppIdReader>(name); if (instance == null) { instance = new AppIdReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Reads only the ID text; every other name is delegated.
        /// </summary>
        public override void Read(XmlReader reader, UninstallAppType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "ID":
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // An empty <ID/> keeps the previous obj.ID instead of setting it
                                // to an empty string.
                                obj.ID = reader.Value;
                            }
                            break;
                        default:
                            // All remaining names go to BaseRequestReader with the
                            // UninstallAppType object.
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }

    /// <summary>
    /// Reader for an InstallAppType reply. The manifest arrives base64-encoded and is stored as decoded bytes.
    /// </summary>
    internal class AppManifestReader : XmlObjectReader<InstallAppType>
    {
        /// <summary>
        /// Fallback for every name other than Manifest.
        /// </summary>
        BaseRequestReader commonReader;

        public AppManifestReader(string name) : base(name) { this.commonReader = BaseRequestReader.GetReader(null); }

        public static AppManifestReader GetReader(string name) { var instance = XmlReaderCache.Find<AppManifestReader>(name); if (instance == null) { instance = new AppManifestReader(name); XmlReaderCache.Add(instance); } return instance; }

        /// <summary>
        /// Reads the base64 manifest text and stores it as decoded bytes.
        /// </summary>
        public override void Read(XmlReader reader, InstallAppType obj)
        {
            if (IsAtStart(reader)) Advance(reader);
            do
            {
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute)
                {
                    switch (reader.LocalName)
                    {
                        case "Manifest":
                            // An empty <Manifest/> leaves obj.Manifest unchanged, so it is not set
                            // to an empty array.
                            if (!reader.IsEmptyElement)
                            {
                                reader.Read();
                                // For example, "AQID" decodes to the three bytes 1, 2 and 3; text
                                // that is not valid base64 throws FormatException.
                                obj.Manifest = Convert.FromBase64String(reader.Value);
                            }
                            break;
                        default:
                            // Other names are delegated with the InstallAppType object.
                            this.commonReader.Read(reader, obj);
                            break;
                    }
                }
                // As in every reader here, the cursor moves only when NeedsAdvance is set, before
                // HasMoreNodes decides whether to loop again.
                if (NeedsAdvance) Advance(reader);
            } while (HasMoreNodes(reader));
        }
    }
    #endregion
}
