namespace Rebex.Exchange {
    using System;
    using System.Collections.Generic;
    using System.Xml;

    /// <summary>
    /// Reads an Items list, dispatching each child element by name to the cached reader for that
    /// item type and collecting the results as AWY.
    /// </summary>
    internal class SH : BE<OWY> {

        private XI meetingMessageReader;

        private CalendarItemReader calendarItemReader;

        private RB acceptSharingInvitationReader;

        private DB meetingResponseReader;

        private ZH messageReader;

        private YB postItemReader;

        private HB postReplyItemReader;

        private IB removeItemReader;

        private EB replyAllToItemReader;

        private SB replyToItemReader;

        private QB suppressReadReceiptReader;

        private OB taskReader;

        private BB tentativelyAcceptItemReader;

        private ZI contactReader;

        private CB meetingRequestReader;

        private LB cancelCalendarItemReader;

        private VB declineItemReader;

        private GF distributionListReader;

        private NB forwardItemReader;

        private VH itemReader;

        private MI meetingCancellationReader;

        private FH acceptItemReader;

        public SH(string elementName) : base(elementName) {
        }

        /// <summary>
        /// Returns the reader cached for this element name, creating and registering one on first
        /// use.
        /// </summary>
        public static SH UE(string elementName) {
            SH instance = ZE.R<SH>(elementName);
            if (instance == null) {
                instance = new SH(elementName);
                ZE.Q(instance);
            }
            return instance;
        }

        /// <summary>
        /// Items already in D are kept and new ones are appended after them, so reading into the
        /// same object twice adds to the list rather than replacing it.
        /// </summary>
        public override void WE(XmlReader reader, OWY item) {
            if (OE(reader)) {
                AE(reader);
            }
            List<AWY> items;
            // A null D starts an empty list, so the result is never null, even when no child
            // element matches.
            if (item.D == null) {
                items = new List<AWY>();
            } else {
                items = new List<AWY>((IEnumerable<AWY>)item.D);
            }
            do {
                // Children are handled in document order, so the resulting array keeps the order
                // the server sent.
                if (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Attribute) {
                    switch (reader.LocalName) {
                        case "MeetingMessage":
                            // Each case reads its element through a subtree, and TE then moves the
                            // outer reader past that element so the next item is not skipped.
                            this.meetingMessageReader = XI.UE("MeetingMessage");
                            // The typed result is cast to AWY; a reader whose item type does not
                            // derive from AWY throws here.
                            items.Add((AWY)this.meetingMessageReader.WE(reader.ReadSubtree()));
                            TE(reader, "MeetingMessage");
                            break;
                        case "CalendarItem":
                            this.calendarItemReader = CalendarItemReader.UE("CalendarItem");
                            items.Add((AWY)this.calendarItemReader.WE(reader.ReadSubtree()));
                            TE(reader, "CalendarItem");
                            break;
                        case "AcceptSharingInvitation":
                            this.acceptSharingInvitationReader = RB.UE("AcceptSharingInvitation");
                            items.Add((AWY)this.acceptSharingInvitationReader.WE(reader.ReadSubtree()));
                            TE(reader, "AcceptSharingInvitation");
                            break;
                        case "MeetingResponse":
                            this.meetingResponseReader = DB.UE("MeetingResponse");
                            items.Add((AWY)this.meetingResponseReader.WE(reader.ReadSubtree()));
                            TE(reader, "MeetingResponse");
                            break;
                        case "Message":
                            this.messageReader = ZH.UE("Message");
                            items.Add((AWY)this.messageReader.WE(reader.ReadSubtree()));
                            TE(reader, "Message");
                            break;
                        case "PostItem":
                            this.postItemReader = YB.UE("PostItem");
                            items.Add((AWY)this.postItemReader.WE(reader.ReadSubtree()));
                            TE(reader, "PostItem");
                            break;
                        case "PostReplyItem":
                            this.postReplyItemReader = HB.UE("PostReplyItem");
                            items.Add((AWY)this.postReplyItemReader.WE(reader.ReadSubtree()));
                            TE(reader, "PostReplyItem");
                            break;
                        case "RemoveItem":
                            this.removeItemReader = IB.UE("RemoveItem");
                            items.Add((AWY)this.removeItemReader.WE(reader.ReadSubtree()));
                            TE(reader, "RemoveItem");
                            break;
                        case "ReplyAllToItem":
                            this.replyAllToItemReader = EB.UE("ReplyAllToItem");
                            items.Add((AWY)this.replyAllToItemReader.WE(reader.ReadSubtree()));
                            TE(reader, "ReplyAllToItem");
                            break;
                        case "ReplyToItem":
                            this.replyToItemReader = SB.UE("ReplyToItem");
                            items.Add((AWY)this.replyToItemReader.WE(reader.ReadSubtree()));
                            TE(reader, "ReplyToItem");
                            break;
                        case "SuppressReadReceipt":
                            this.suppressReadReceiptReader = QB.UE("SuppressReadReceipt");
                            items.Add((AWY)this.suppressReadReceiptReader.WE(reader.ReadSubtree()));
                            TE(reader, "SuppressReadReceipt");
                            break;
                        case "Task":
                            this.taskReader = OB.UE("Task");
                            items.Add((AWY)this.taskReader.WE(reader.ReadSubtree()));
                            TE(reader, "Task");
                            break;
                        case "TentativelyAcceptItem":
                            this.tentativelyAcceptItemReader = BB.UE("TentativelyAcceptItem");
                            items.Add((AWY)this.tentativelyAcceptItemReader.WE(reader.ReadSubtree()));
                            TE(reader, "TentativelyAcceptItem");
                            break;
                        case "Contact":
                            this.contactReader = ZI.UE("Contact");
                            items.Add((AWY)this.contactReader.WE(reader.ReadSubtree()));
                            TE(reader, "Contact");
                            break;
                        case "MeetingRequest":
                            this.meetingRequestReader = CB.UE("MeetingRequest");
                            items.Add((AWY)this.meetingRequestReader.WE(reader.ReadSubtree()));
                            TE(reader, "MeetingRequest");
                            break;
                        case "CancelCalendarItem":
                            this.cancelCalendarItemReader = LB.UE("CancelCalendarItem");
                            items.Add((AWY)this.cancelCalendarItemReader.WE(reader.ReadSubtree()));
                            TE(reader, "CancelCalendarItem");
                            break;
                        case "DeclineItem":
                            this.declineItemReader = VB.UE("DeclineItem");
                            items.Add((AWY)this.declineItemReader.WE(reader.ReadSubtree()));
                            TE(reader, "DeclineItem");
                            break;
                        case "DistributionList":
                            this.distributionListReader = GF.UE("DistributionList");
                            items.Add((AWY)this.distributionListReader.WE(reader.ReadSubtree()));
                            TE(reader, "DistributionList");
                            break;
                        case "ForwardItem":
                            this.forwardItemReader = NB.UE("ForwardItem");
                            items.Add((AWY)this.forwardItemReader.WE(reader.ReadSubtree()));
                            TE(reader, "ForwardItem");
                            break;
                        case "Item":
                            // Item is the generic item type, and its reader already returns AWY,
                            // so no cast is needed.
                            this.itemReader = VH.UE("Item");
                            items.Add(this.itemReader.WE(reader.ReadSubtree()));
                            TE(reader, "Item");
                            break;
                        case "MeetingCancellation":
                            this.meetingCancellationReader = MI.UE("MeetingCancellation");
                            items.Add((AWY)this.meetingCancellationReader.WE(reader.ReadSubtree()));
                            TE(reader, "MeetingCancellation");
                            break;
                        case "AcceptItem":
                            this.acceptItemReader = FH.UE("AcceptItem");
                            items.Add((AWY)this.acceptItemReader.WE(reader.ReadSubtree()));
                            TE(reader, "AcceptItem");
                            break;
                    }
                }
                if (YE) {
                    AE(reader);
                }
            } while (RE(reader));
            // D is written once, after the loop, so an exception part way through leaves D exactly
            // as it was before the call.
            item.D = items.ToArray();
        }
    }
}
