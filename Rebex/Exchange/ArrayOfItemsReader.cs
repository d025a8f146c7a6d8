namespace Rebex.Exchange {
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Reads an Items list, dispatching each child element by name to the cached reader for that
    /// item type and collecting the results as Item.
    /// </summary>
    internal class ArrayOfItemsReader : XmlObjectReader<ArrayOfItems> {

        private MeetingMessageReader meetingMessageReader;

        private CalendarItemReader calendarItemReader;

        private AcceptSharingInvitationReader acceptSharingInvitationReader;

        private MeetingResponseReader meetingResponseReader;

        private MessageReader messageReader;

        private PostItemReader postItemReader;

        private PostReplyItemReader postReplyItemReader;

        private RemoveItemReader removeItemReader;

        private ReplyAllToItemReader replyAllToItemReader;

        private ReplyToItemReader replyToItemReader;

        private SuppressReadReceiptReader suppressReadReceiptReader;

        private TaskReader taskReader;

        private TentativelyAcceptItemReader tentativelyAcceptItemReader;

        private ContactReader contactReader;

        private MeetingRequestReader meetingRequestReader;

        private CancelCalendarItemReader cancelCalendarItemReader;

        private DeclineItemReader declineItemReader;

        private DistributionListReader distributionListReader;

        private ForwardItemReader forwardItemReader;

        private ItemReader itemReader;

        private MeetingCancellationReader meetingCancellationReader;

        private AcceptItemReader acceptItemReader;

        public ArrayOfItemsReader(string elementName) : base(elementName) {
        }

        /// <summary>
        /// Returns the reader cached for this element name, creating and registering one on first
        /// use.
        /// </summary>
        public static ArrayOfItemsReader GetReader(string elementName) {
            ArrayOfItemsReader instance = XmlReaderCache.Find<ArrayOfItemsReader>(elementName);
            if (instance == null) {
                instance = new ArrayOfItemsReader(elementName);
                XmlReaderCache.Add(instance);
            }
            return instance;
        }

        /// <summary>
        /// Items already in the Items array are kept and new ones are appended after them, so reading into the
        /// same object twice adds to the list rather than replacing it.
        /// </summary>
        public override void Read(XmlReader reader, ArrayOfItems item) {
            if (IsAtStart(reader)) {
                Advance(reader);
            }
            List<Item> items;
            // A null Items starts an empty list, so the result is never null, even when no child
            // element matches.
            if (item.Items == null) {
                items = new List<Item>();
            } else {
                items = new List<Item>(item.Items);
            }
            do {
                // Children are handled in document order, so the resulting array keeps the order
                // the server sent.
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    switch (reader.LocalName) {
                        case "MeetingMessage":
                            // Each case reads its element through a subtree, and SkipToEndElement then moves the
                            // outer reader past that element so the next item is not skipped.
                            this.meetingMessageReader = MeetingMessageReader.GetReader("MeetingMessage");
                            // The typed result is cast to Item; a reader whose item type does not
                            // derive from Item throws here.
                            items.Add(this.meetingMessageReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "MeetingMessage");
                            break;
                        case "CalendarItem":
                            this.calendarItemReader = CalendarItemReader.GetReader("CalendarItem");
                            items.Add(this.calendarItemReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "CalendarItem");
                            break;
                        case "AcceptSharingInvitation":
                            this.acceptSharingInvitationReader = AcceptSharingInvitationReader.GetReader("AcceptSharingInvitation");
                            items.Add(this.acceptSharingInvitationReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "AcceptSharingInvitation");
                            break;
                        case "MeetingResponse":
                            this.meetingResponseReader = MeetingResponseReader.GetReader("MeetingResponse");
                            items.Add(this.meetingResponseReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "MeetingResponse");
                            break;
                        case "Message":
                            this.messageReader = MessageReader.GetReader("Message");
                            items.Add(this.messageReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "Message");
                            break;
                        case "PostItem":
                            this.postItemReader = PostItemReader.GetReader("PostItem");
                            items.Add(this.postItemReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "PostItem");
                            break;
                        case "PostReplyItem":
                            this.postReplyItemReader = PostReplyItemReader.GetReader("PostReplyItem");
                            items.Add(this.postReplyItemReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "PostReplyItem");
                            break;
                        case "RemoveItem":
                            this.removeItemReader = RemoveItemReader.GetReader("RemoveItem");
                            items.Add(this.removeItemReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "RemoveItem");
                            break;
                        case "ReplyAllToItem":
                            this.replyAllToItemReader = ReplyAllToItemReader.GetReader("ReplyAllToItem");
                            items.Add(this.replyAllToItemReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "ReplyAllToItem");
                            break;
                        case "ReplyToItem":
                            this.replyToItemReader = ReplyToItemReader.GetReader("ReplyToItem");
                            items.Add(this.replyToItemReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "ReplyToItem");
                            break;
                        case "SuppressReadReceipt":
                            this.suppressReadReceiptReader = SuppressReadReceiptReader.GetReader("SuppressReadReceipt");
                            items.Add(this.suppressReadReceiptReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "SuppressReadReceipt");
                            break;
                        case "Task":
                            this.taskReader = TaskReader.GetReader("Task");
                            items.Add(this.taskReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "Task");
                            break;
                        case "TentativelyAcceptItem":
                            this.tentativelyAcceptItemReader = TentativelyAcceptItemReader.GetReader("TentativelyAcceptItem");
                            items.Add(this.tentativelyAcceptItemReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "TentativelyAcceptItem");
                            break;
                        case "Contact":
                            this.contactReader = ContactReader.GetReader("Contact");
                            items.Add(this.contactReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "Contact");
                            break;
                        case "MeetingRequest":
                            this.meetingRequestReader = MeetingRequestReader.GetReader("MeetingRequest");
                            items.Add(this.meetingRequestReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "MeetingRequest");
                            break;
                        case "CancelCalendarItem":
                            this.cancelCalendarItemReader = CancelCalendarItemReader.GetReader("CancelCalendarItem");
                            items.Add(this.cancelCalendarItemReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "CancelCalendarItem");
                            break;
                        case "DeclineItem":
                            this.declineItemReader = DeclineItemReader.GetReader("DeclineItem");
                            items.Add(this.declineItemReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "DeclineItem");
                            break;
                        case "DistributionList":
                            this.distributionListReader = DistributionListReader.GetReader("DistributionList");
                            items.Add(this.distributionListReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "DistributionList");
                            break;
                        case "ForwardItem":
                            this.forwardItemReader = ForwardItemReader.GetReader("ForwardItem");
                            items.Add(this.forwardItemReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "ForwardItem");
                            break;
                        case "Item":
                            // Item is the generic item type, and its reader already returns Item,
                            // so no cast is needed.
                            this.itemReader = ItemReader.GetReader("Item");
                            items.Add(this.itemReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "Item");
                            break;
                        case "MeetingCancellation":
                            this.meetingCancellationReader = MeetingCancellationReader.GetReader("MeetingCancellation");
                            items.Add(this.meetingCancellationReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "MeetingCancellation");
                            break;
                        case "AcceptItem":
                            this.acceptItemReader = AcceptItemReader.GetReader("AcceptItem");
                            items.Add(this.acceptItemReader.Read(reader.ReadSubtree()));
                            SkipToEndElement(reader, "AcceptItem");
                            break;
                    }
                }
                if (NeedsAdvance) {
                    Advance(reader);
                }
            } while (HasMoreNodes(reader));
            // Items is written once, after the loop, so an exception part way through leaves Items exactly
            // as it was before the call.
            item.Items = items.ToArray();
        }
    }
}
