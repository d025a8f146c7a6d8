using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceProcess;
using System.Text;

namespace Rebex.TerminalEmulation
{
    //<summary>
    // specification of the set of terminal emulation events
    //</summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ScriptEvent
    {
        private YMO id;
        private ScriptEvent first;
        private ScriptEvent second;
        private string text;
        private System.Text.RegularExpressions.Regex regex;
        private System.Drawing.Point position;
        private System.Drawing.Size regionSize;
        private int miliseconds;
        private OMO options;
        private object tag;
        private static ScriptEvent line;
        private static ScriptEvent prompt;
        private static ScriptEvent timeout;
        private static ScriptEvent anyText;
        private static ScriptEvent charEvent;
        private static ScriptEvent closed;
        /// <summary>
        /// Built-in events are created once and shared. Prompt is an And node, so ToString and
        /// Describe find it by structural Equals, not by Id.
        /// </summary>
        static ScriptEvent()
        {
            AnyText = new ScriptEvent(YMO.M);
            Char = new ScriptEvent(YMO.Z);
            Line = new ScriptEvent(YMO.J);
            // Both halves of Prompt carry OMO.C. Evaluate does not report a match position for
            // nodes with that option, so neither half records its own match.
            var promptText = new ScriptEvent(YMO.T, OMO.C);
            var promptDelay = new ScriptEvent(YMO.B, OMO.C);
            // A prompt counts only when the prompt text has matched and this 50 ms delay has also
            // passed.
            promptDelay.Miliseconds = 50;
            Prompt = promptText & promptDelay;
            Timeout = new ScriptEvent(YMO.A);
            Closed = new ScriptEvent(YMO.I);
        }
        private ScriptEvent(YMO id)
        {
            Id = id;
        }
        private ScriptEvent(YMO id, OMO options)
        {
            Id = id;
            Options = options;
        }
        private ScriptEvent(YMO id, ScriptEvent first, ScriptEvent second)
        {
            Id = id;
            First = first;
            Second = second;
        }
        private ScriptEvent(YMO id, ScriptEvent first, ScriptEvent second, OMO options)
        {
            Id = id;
            First = first;
            Second = second;
            Options = options;
        }
        private ScriptEvent(YMO id, string text)
        {
            Id = id;
            Text = text;
        }
        private ScriptEvent(YMO id, System.Text.RegularExpressions.Regex regex)
        {
            Id = id;
            Regex = regex;
        }
        internal YMO Id
        {
            get { return id; }
            private set { id = value; }
        }
        internal ScriptEvent First
        {
            get { return first; }
            private set { first = value; }
        }
        internal ScriptEvent Second
        {
            get { return second; }
            private set { second = value; }
        }
        internal string Text
        {
            get { return text; }
            private set { text = value; }
        }
        internal System.Text.RegularExpressions.Regex Regex
        {
            get { return regex; }
            private set { regex = value; }
        }
        internal System.Drawing.Point Position
        {
            get { return position; }
            private set { position = value; }
        }
        internal System.Drawing.Size RegionSize
        {
            get { return regionSize; }
            // This setter is not private because the matcher fills in the region size for
            // whole-screen events.
            set { regionSize = value; }
        }
        internal int Miliseconds
        {
            get { return miliseconds; }
            set { miliseconds = value; }
        }
        internal OMO Options
        {
            get { return options; }
            set { options = value; }
        }
        public object Tag
        {
            get { return tag; }
            set { tag = value; }
        }
        //<summary>
        // Creates a combined ScriptEvent of the specified ScriptEvents. The combined event occurs when both of the events occur.
        //</summary>
        //<param name="e1">First ScriptEvent.</param>
        //<param name="e2">Second ScriptEvent.</param>
        //<returns>Combined ScriptEvent.</returns>
        public static ScriptEvent operator &(ScriptEvent e1, ScriptEvent e2)
        {
            return ScriptEvent.And(e1, e2);
        }
        //<summary>
        // Creates a combined ScriptEvent of the specified ScriptEvents. The combined event occurs when at least one of the events occurs.
        //</summary>
        //<param name="e1">First ScriptEvent.</param>
        //<param name="e2">Second ScriptEvent.</param>
        //<returns>Combined ScriptEvent.</returns>
        public static ScriptEvent operator |(ScriptEvent e1, ScriptEvent e2)
        {
            return ScriptEvent.Or(e1, e2);
        }
        //<summary>
        // Returns a ScriptEvent that represents the negration of the enclosed event. 
        //</summary>
        //<param name="e">Original event.</param>
        //<returns>Negated ScriptEvent.</returns>
        //<remarks>The negated event occurs when the original one does not occur.</remarks>
        public static ScriptEvent operator !(ScriptEvent e)
        {
            return ScriptEvent.Not(e);
        }
        //<summary>
        // Returns a ScriptEvent from the specified string.
        //</summary>
        //<param name="text">String text.</param>
        //<returns>A new ScriptEvent instance.</returns>
        public static implicit operator ScriptEvent(string text)
        {
            return new ScriptEvent(YMO.R, text);
        }
        //<summary>
        // Returns a ScriptEvent from the specified regular expression.
        //</summary>
        //<param name="regex">System.Text.RegularExpressions.Regex instance.</param>
        //<returns>A new ScriptEvent instance.</returns>
        public static implicit operator ScriptEvent(System.Text.RegularExpressions.Regex regex)
        {
            return new ScriptEvent(YMO.Q, regex);
        }
        //<summary>
        // Returns a combined ScriptEvent of the specified ScriptEvents. The combined event occurs when both of the events occur.
        //</summary>
        //<param name="e1">First ScriptEvent.</param>
        //<param name="e2">Second ScriptEvent.</param>
        //<returns>Combined ScriptEvent.</returns>
        public static ScriptEvent And(ScriptEvent e1, ScriptEvent e2)
        {
            return new ScriptEvent(YMO.D, e1, e2);
        }
        //<summary>
        // Returns a combined ScriptEvent of the specified ScriptEvents. The combined event occurs when at least one of the events occurs.
        //</summary>
        //<param name="e1">First ScriptEvent.</param>
        //<param name="e2">Second ScriptEvent.</param>
        //<returns>Combined ScriptEvent.</returns>
        public static ScriptEvent Or(ScriptEvent e1, ScriptEvent e2)
        {
            return new ScriptEvent(YMO.C, e1, e2);
        }
        //<summary>
        // Returns a combined ScriptEvent of a list of ScriptEvents. The combined event occurs when at least one of the events occurs. 
        //</summary>
        //<param name="events">List of ScriptEvents.</param>
        //<returns>Combined ScriptEvent.</returns>
        public static ScriptEvent Or(params ScriptEvent[] events)
        {
            // With one event, the loop below does not run and that event is returned as it is,
            // without an Or wrapper.
            if (events == null)
            {
                throw new System.ArgumentNullException("events", "Value cannot be null.");
            }
            if (events.Length == 0)
            {
                throw new System.ArgumentException("Specify at least one event.", "events");
            }
            // The list is folded from the right. For example, {a, b, c} becomes Or(a, Or(b, c)),
            // so the order of the tree follows the order of the arguments.
            ScriptEvent result = events[events.Length - 1];
            for (int i = events.Length - 2; i >= 0; i--)
            {
                result = ScriptEvent.Or(events[i], result);
            }
            return result;
        }
        //<summary>
        // Returns a ScriptEvent that represents the negration of the enclosed event. 
        //</summary>
        //<param name="e">Original event.</param>
        //<returns>Negated ScriptEvent.</returns>
        //<remarks>The negated event occurs when the original one does not occur.</remarks>
        public static ScriptEvent Not(ScriptEvent e)
        {
            if (e == null)
            {
                throw new System.ArgumentNullException("e");
            }
            // Second is left null, so the matcher never builds a right child for a negation.
            return new ScriptEvent(YMO.O, e, null);
        }
        //<summary>
        // ScriptEvent from received line.
        //</summary>
        public static ScriptEvent Line
        {
            get { return line; }
            private set { line = value; }
        }
        //<summary>
        // ScriptEvent from received prompt.
        //</summary>
        public static ScriptEvent Prompt
        {
            get { return prompt; }
            private set { prompt = value; }
        }
        //<summary>
        // ScriptEvent from timeout.
        //</summary>
        public static ScriptEvent Timeout
        {
            get { return timeout; }
            private set { timeout = value; }
        }
        //<summary>
        // ScriptEvent for any received text.
        //</summary>
        public static ScriptEvent AnyText
        {
            get { return anyText; }
            private set { anyText = value; }
        }
        //<summary>
        // ScriptEvent for any character received or cursor position changed on the same cursor row.
        //</summary>
        internal static ScriptEvent Char
        {
            get { return charEvent; }
            private set { charEvent = value; }
        }
        //<summary>
        // ScriptEvent from closed connection.
        //</summary>
        public static ScriptEvent Closed
        {
            get { return closed; }
            private set { closed = value; }
        }
        //<summary>
        // ScriptEvent for received text on the current cursor line.
        //</summary>
        //<param name="text">String text.</param>
        //<returns>The new ScriptEvent instance.</returns>
        public static ScriptEvent TextOnCursorLine(string text)
        {
            if (text == null)
            {
                throw new System.ArgumentNullException("text");
            }
            if (text.Length == 0)
            {
                throw new System.ArgumentException("Text should not be empty.", "text");
            }
            return new ScriptEvent(YMO.V, text);
        }
        //<summary>
        // ScriptEvent for received text at the specified position.
        //</summary>
        //<param name="text">String text.</param>
        //<param name="row">Row position.</param>
        //<param name="column">Column position.</param>
        //<returns>The new ScriptEvent instance.</returns>
        public static ScriptEvent TextAtPosition(string text, int row, int column)
        {
            if (text == null)
            {
                throw new System.ArgumentNullException("text");
            }
            if (text.Length == 0)
            {
                throw new System.ArgumentException("Text should not be empty.", "text");
            }
            if (row < 0)
            {
                throw new System.ArgumentOutOfRangeException("row", "Row must be greater than equal to 0.");
            }
            if (column < 0)
            {
                throw new System.ArgumentOutOfRangeException("column", "Column must be greater than equal to 0.");
            }
            // Point takes (x, y), so the column goes into X and the row into Y. This is the
            // reverse of the parameter order.
            ScriptEvent result = new ScriptEvent(YMO.L, text);
            result.Position = new System.Drawing.Point(column, row);
            return result;
        }
        //<summary>
        // ScriptEvent for received text in the specified screen region.
        //</summary>
        //<param name="text">String text.</param>
        //<param name="row">Row position.</param>
        //<param name="column">Column position.</param>
        //<param name="width">Region width.</param>
        //<param name="height">Region height.</param>
        //<returns>The new ScriptEvent instance.</returns>
        public static ScriptEvent TextInRegion(string text, int row, int column, int width, int height)
        {
            if (text == null)
            {
                throw new System.ArgumentNullException("text");
            }
            if (text.Length == 0)
            {
                throw new System.ArgumentException("Text should not be empty.", "text");
            }
            if (row < 0)
            {
                throw new System.ArgumentOutOfRangeException("row", "Row must be greater than or equal to 0.");
            }
            if (column < 0)
            {
                throw new System.ArgumentOutOfRangeException("column", "Column must be greater than equal to 0.");
            }
            if (width <= 0)
            {
                throw new System.ArgumentOutOfRangeException("width", "Width must be greater than 0.");
            }
            if (height <= 0)
            {
                throw new System.ArgumentOutOfRangeException("height", "Height must be greater than 0.");
            }
            // Only the origin's lower bounds and the size are checked here. Whether the region
            // fits the screen is checked by the matcher when it evaluates the event.
            ScriptEvent result = new ScriptEvent(YMO.N, text);
            result.Position = new System.Drawing.Point(column, row);
            result.RegionSize = new System.Drawing.Size(width, height);
            return result;
        }
        //<summary>
        // ScriptEvent for received text on the entire screen.
        //</summary>
        //<param name="text">String text.</param>
        //<returns>The new ScriptEvent instance.</returns>
        public static ScriptEvent TextOnScreen(string text)
        {
            if (text == null)
            {
                throw new System.ArgumentNullException("text");
            }
            if (text.Length == 0)
            {
                throw new System.ArgumentException("Text must not be empty.", "text");
            }
            ScriptEvent result = new ScriptEvent(YMO.U, text);
            // Only the origin is set here. The region size is taken from the console dimensions
            // when the event is matched.
            result.Position = new System.Drawing.Point(0, 0);
            return result;
        }
        //<summary>
        // Returns a ScriptEvent from the specified string.
        //</summary>
        //<param name="text">String text.</param>
        //<returns>A new ScriptEvent instance.</returns>
        public static ScriptEvent FromString(string text)
        {
            if (text == null)
            {
                throw new System.ArgumentNullException("text");
            }
            // This goes through the implicit string conversion. Unlike the text factories above,
            // it accepts an empty string.
            return text;
        }
        //<summary>
        // Returns a ScriptEvent from the specified regular expression.
        //</summary>
        //<param name="regex">System.Text.RegularExpressions.Regex instance.</param>
        //<returns>A new ScriptEvent instance.</returns>
        public static ScriptEvent FromRegex(System.Text.RegularExpressions.Regex regex)
        {
            if (regex == null)
            {
                throw new System.ArgumentNullException("regex");
            }
            return regex;
        }
        //<summary>
        // Returns a ScriptEvent from the specified regular expression.
        //</summary>
        //<param name="pattern">String regular expression.</param>
        //<returns>A new ScriptEvent instance.</returns>
        public static ScriptEvent FromRegex(string pattern)
        {
            if (pattern == null)
            {
                throw new System.ArgumentNullException("regex");
            }
            if (pattern.Length == 0)
            {
                throw new System.ArgumentException("Regular expression pattern must not be empty.", "pattern");
            }
            // A new Regex is built on each call. Equality for Q events compares the Regex objects,
            // so two events built from the same pattern are not equal.
            return new ScriptEvent(YMO.Q, new System.Text.RegularExpressions.Regex(pattern));
        }
        //<summary>
        // Delay event.
        //</summary>
        //<param name="miliseconds">Duration of delay in miliseconds.</param>
        //<returns>The new ScriptEvent instance.</returns>
        public static ScriptEvent Delay(int miliseconds)
        {
            if (miliseconds <= 0)
            {
                throw new System.ArgumentOutOfRangeException("miliseconds", "Duration must be greater than 0.");
            }
            // Evaluate compares Miliseconds against the owner's ElapsedDelay.
            ScriptEvent result = new ScriptEvent(YMO.B);
            result.Miliseconds = miliseconds;
            return result;
        }
        //<summary>
        // ScriptEvent occurs when no text or character is received for the specified time interval. The counting starts after the last received data.
        //</summary>
        //<param name="miliseconds">TextReceiveTime in miliseconds.</param>
        //<returns>The new ScriptEvent instance.</returns>
        public static ScriptEvent Duration(int miliseconds)
        {
            if (miliseconds <= 0)
            {
                throw new System.ArgumentOutOfRangeException("miliseconds", "Duration time must be greater than 0.");
            }
            // Evaluate compares this value with the time since the owner's ProcessStartedAt tick
            // count.
            ScriptEvent result = new ScriptEvent(YMO.YC);
            result.Miliseconds = miliseconds;
            return result;
        }
        //<summary>
        // Cursor at specified position event.
        //</summary>
        //<param name="row">Row number.</param>
        //<param name="column">Column number.</param>
        //<returns>The new ScriptEvent instance.</returns>
        public static ScriptEvent CursorAtPosition(int row, int column)
        {
            if (row < 0)
            {
                throw new System.ArgumentOutOfRangeException("row", "Row must be greater than or equal to 0.");
            }
            if (column < 0)
            {
                throw new System.ArgumentOutOfRangeException("column", "Column must be greater than or equal to 0.");
            }
            ScriptEvent result = new ScriptEvent(YMO.DC);
            // As in the text factories, the column goes into X and the row into Y.
            result.Position = new System.Drawing.Point(column, row);
            return result;
        }
        //<summary>
        // Cursor in specified area event.
        //</summary>
        //<param name="row">Row number.</param>
        //<param name="column">Column number.</param>
        //<param name="width">Region width.</param>
        //<param name="height">Region height.</param>
        //<returns>The new ScriptEvent instance.</returns>
        public static ScriptEvent CursorInArea(int row, int column, int width, int height)
        {
            if (row < 0)
            {
                throw new System.ArgumentOutOfRangeException("row", "Row must be greater than or equal to 0.");
            }
            if (column < 0)
            {
                throw new System.ArgumentOutOfRangeException("column", "Column must be greater than or equal to 0.");
            }
            if (width <= 0)
            {
                throw new System.ArgumentOutOfRangeException("width", "Width must be greater than 0.");
            }
            if (height <= 0)
            {
                throw new System.ArgumentOutOfRangeException("height", "Height must be greater than 0.");
            }
            ScriptEvent result = new ScriptEvent(YMO.WC);
            result.Position = new System.Drawing.Point(column, row);
            result.RegionSize = new System.Drawing.Size(width, height);
            return result;
        }
        //<summary>
        // Sets tagged value to this instance.
        //</summary>
        //<param name="tag">Tag data.</param>
        //<returns>Returns "this" instance.</returns>
        public ScriptEvent SetTag(object tag)
        {
            Tag = tag;
            return this;
        }
        /// <summary>
        /// Equality is structural by kind. Tag and Options are ignored, and children are compared
        /// in order, so a &amp; b is not equal to b &amp; a.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is ScriptEvent))
            {
                return false;
            }
            ScriptEvent other = (ScriptEvent)obj;
            if (Id != other.Id)
            {
                return false;
            }
            switch (Id)
            {
                case YMO.D: case YMO.C:
                    return First.Equals(other.First) & Second.Equals(other.Second);
                case YMO.O:
                    return First.Equals(other.First);
                // These kinds carry no data, so any two events of the same kind are equal.
                case YMO.T: case YMO.J: case YMO.Z: case YMO.I: case YMO.M: case YMO.A:
                    return true;
                case YMO.R: case YMO.V: case YMO.U:
                    return Text.Equals(other.Text);
                case YMO.Q:
                    return Regex.Equals(other.Regex);
                case YMO.L:
                    return Text.Equals(other.Text) && Position.Equals(other.Position);
                case YMO.N:
                    return Text.Equals(other.Text) && Position.Equals(other.Position) && RegionSize.Equals(other.RegionSize);
                case YMO.DC:
                    return Position.Equals(other.Position);
                case YMO.WC:
                    return Position.Equals(other.Position) && RegionSize.Equals(other.RegionSize);
                // Delay and receive-time events are equal when their millisecond values match.
                case YMO.B: case YMO.YC:
                    return Miliseconds.Equals(other.Miliseconds);
                default:
                    return false;
            }
        }
        /// <summary>
        /// Equal events give equal hashes. Position and size are left out, so events that differ
        /// only in where they look share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            switch (Id)
            {
                case YMO.D: case YMO.C:
                    return Id.GetHashCode() ^ First.GetHashCode() ^ Second.GetHashCode();
                case YMO.O:
                    // A negation hashes as the bitwise complement of its operand's hash, so !e and
                    // e usually hash differently.
                    return ~First.GetHashCode();
                case YMO.R: case YMO.V: case YMO.U: case YMO.N: case YMO.L:
                    return Id.GetHashCode() ^ Text.GetHashCode();
                case YMO.Q:
                    return Regex.GetHashCode();
                default:
                    return Id.GetHashCode();
            }
        }
        /// <summary>
        /// Describe works like ToString, but it also fills in the actual prompt text and the
        /// timeout value for log messages.
        /// </summary>
        internal string Describe(string promptText, int timeout)
        {
            // This check comes before the switch. Otherwise the prompt would print as its And
            // node, showing the prompt text part and "delay: 50".
            if (Equals(ScriptEvent.Prompt)) return string.Format("prompt: '{0}'", promptText);
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            switch (Id)
            {
                case YMO.D:
                    builder.Append("(").Append(First.Describe(promptText, timeout)).Append(" & ").Append(Second.Describe(promptText, timeout)).Append(")");
                    break;
                case YMO.C:
                    builder.Append("(").Append(First.Describe(promptText, timeout)).Append(" | ").Append(Second.Describe(promptText, timeout)).Append(")");
                    break;
                case YMO.O:
                    builder.Append("!").Append(First.Describe(promptText, timeout));
                    break;
                case YMO.A:
                    builder.Append("timeout: ").Append(timeout);
                    break;
                default:
                    builder.Append(this.ToString());
                    break;
            }
            return builder.ToString();
        }
        /// <summary>
        /// Kinds not listed in the switch give an empty string.
        /// </summary>
        public override string ToString()
        {
            if (Equals(ScriptEvent.Prompt)) return "prompt";
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            switch (Id)
            {
                case YMO.D:
                    builder.Append("(").Append(First.ToString()).Append(" & ").Append(Second.ToString()).Append(")");
                    break;
                case YMO.C:
                    builder.Append("(").Append(First.ToString()).Append(" | ").Append(Second.ToString()).Append(")");
                    break;
                case YMO.O:
                    builder.Append("!").Append(First.ToString());
                    break;
                case YMO.A:
                    builder.Append("timeout");
                    break;
                case YMO.J:
                    builder.Append("Line");
                    break;
                case YMO.R:
                    builder.Append("received text: '").Append(Text).Append("'");
                    break;
                case YMO.Q:
                    builder.Append("received regex: '").Append(Regex).Append("'");
                    break;
                case YMO.U:
                    builder.Append("text on screen: '").Append(Text).Append("'");
                    break;
                case YMO.L:
                    builder.Append("text at position: ").Append(Position.ToString()).Append(" '").Append(Text).Append("'");
                    break;
                case YMO.N:
                    builder.Append("text in region: ").Append(Position).Append("x").Append(RegionSize).Append(" '").Append(Text).Append("'");
                    break;
                case YMO.V:
                    builder.Append("text on cursor line: '").Append(Text).Append("'");
                    break;
                case YMO.Z:
                    builder.Append("char");
                    break;
                case YMO.I:
                    builder.Append("closed");
                    break;
                case YMO.B:
                    builder.Append("delay: ").Append(Miliseconds);
                    break;
                case YMO.YC:
                    builder.Append("receive time: ").Append(Miliseconds);
                    break;
                case YMO.M:
                    builder.Append("any text");
                    break;
                case YMO.DC:
                    builder.Append("cursor at position: ").Append(Position);
                    break;
                case YMO.WC:
                    builder.Append("cursor in area: ").Append(Position).Append("x").Append(RegionSize);
                    break;
                default:
                    break;
            }
            return builder.ToString();
        }
    }
}
