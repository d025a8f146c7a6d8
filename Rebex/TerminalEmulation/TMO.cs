using System.Collections.Generic;


namespace Rebex.TerminalEmulation
{
    /// <summary>
    /// Implements the actual script program.
    /// </summary>
    /// <exclude/>
    internal class TMO
    {
        /// <summary>
        /// Both lists hold distinct millisecond values, one for B events and one for YC events, and
        /// are sorted ascending once the constructor finishes; N and V rely on that order.
        /// </summary>
        private List<int> delayTimes = null;
        private List<int> durationTimes = null;
        private ScriptMatch match;
        private AMO events;
        private System.Text.RegularExpressions.Regex prompt;
        private JMO console;
        private int elapsedDelay;
        private int processStartedAt;

        /// <summary>
        /// Prompt and Console are assigned before Validate because the T, L, N, DC and WC checks
        /// read them. An invalid tree throws a TerminalException before Events, Match or the time
        /// lists are created.
        /// </summary>
        public TMO(ScriptEvent script, System.Text.RegularExpressions.Regex prompt, JMO console) {
            this.Prompt = prompt;
            this.Console = console;
            this.Validate(script);
            this.Events = new AMO(script, this);
            this.Match = new ScriptMatch();
            this.delayTimes = new List<int>();
            this.durationTimes = new List<int>();
            this.CollectTimes(script);
            this.delayTimes.Sort();
            this.durationTimes.Sort();
        }

        /// <summary>
        /// Mirrors Match.Success, which is rewritten on each call to Z.
        /// </summary>
        public bool U {
            get {
                return this.Match.Success;
            }
        }

        public ScriptMatch Match {
            get {
                return this.match;
            }
            private set {
                this.match = value;
            }
        }

        public AMO Events {
            get {
                return this.events;
            }
            private set {
                this.events = value;
            }
        }

        public System.Text.RegularExpressions.Regex Prompt {
            get {
                return this.prompt;
            }
            private set {
                this.prompt = value;
            }
        }

        public JMO Console {
            get {
                return this.console;
            }
            private set {
                this.console = value;
            }
        }

        public int ElapsedDelay {
            get {
                return this.elapsedDelay;
            }
            set {
                this.elapsedDelay = value;
            }
        }

        public int ProcessStartedAt {
            get {
                return this.processStartedAt;
            }
            set {
                this.processStartedAt = value;
            }
        }

        /// <summary>
        /// Walks the tree with the same shape as Validate: D and C recurse into First and Second, O
        /// into First only, and other ids add nothing. For example, delays 500, 200, 500 give [500,
        /// 200], which the constructor sorts to [200, 500].
        /// </summary>
        private void CollectTimes(ScriptEvent scriptEvent) {
            switch (scriptEvent.Id) {
                case YMO.D:
                case YMO.C:
                    this.CollectTimes(scriptEvent.First);
                    this.CollectTimes(scriptEvent.Second);
                    break;
                case YMO.O:
                    this.CollectTimes(scriptEvent.First);
                    break;
                case YMO.B:
                    if (!this.delayTimes.Contains(scriptEvent.Miliseconds)) {
                        this.delayTimes.Add(scriptEvent.Miliseconds);
                    }

                    break;
                case YMO.YC:
                    if (!this.durationTimes.Contains(scriptEvent.Miliseconds)) {
                        this.durationTimes.Add(scriptEvent.Miliseconds);
                    }

                    break;
            }
        }

        /// <summary>
        /// Returns the milliseconds left until the first duration that is strictly greater than
        /// elapsed, or int.MaxValue if there are no durations. For example, with [200, 1000] and
        /// elapsed 300, the result is 1000 - 300 = 700.
        /// </summary>
        public int N(int elapsed) {
            if (this.durationTimes.Count == 0) {
                return int.MaxValue;
            }
            else {
                for (int i = 0; i < this.durationTimes.Count; i++) {
                    if (elapsed < this.durationTimes[i]) {
                        return this.durationTimes[i] - elapsed;
                    }
                }

                // Once elapsed has reached every duration, a short wait is returned instead of a
                // large one. With [200, 1000] and elapsed 1200, this gives Min(50, 200) = 50.
                return System.Math.Min(50, this.durationTimes[0]);
            }
        }

        /// <summary>
        /// Works like N, but once elapsed has passed every delay, or when there are none, it
        /// returns int.MaxValue. Because the comparison is strict, with [200, 500] and elapsed 200
        /// the result is 500 - 200 = 300.
        /// </summary>
        public int V(int elapsed) {
            if (this.delayTimes.Count == 0) {
                return int.MaxValue;
            }
            else {
                for (int i = 0; i < this.delayTimes.Count; i++) {
                    if (elapsed < this.delayTimes[i]) {
                        return this.delayTimes[i] - elapsed;
                    }
                }

                return int.MaxValue;
            }
        }

        /// <summary>
        /// Stores the result of Events.RC in Match.Success. Only on failure are IsPrompt and IsLine
        /// cleared and Match.U called; on success those fields are left as they are here.
        /// </summary>
        public bool Z() {
            bool flag = this.Events.RC();
            this.Match.Success = flag;
            if (!flag) {
                this.Match.IsPrompt = false;
                this.Match.IsLine = false;
                this.Match.U();
            }

            return flag;
        }

        public bool I(YMO eventId) {
            bool flag = this.Events.JC(eventId);
            if (!flag) 
                return false;

            flag = this.Z();
            switch (eventId) {case YMO.A:
                    this.Match.IsTimeout = flag;
                    break;
                case YMO.I:
                    this.Match.IsClosed = flag;
                    break;
            }

            return flag;
        }

        /// <summary>
        /// Applies the constructor's checks again to the tree held by Events, throwing on the first
        /// rule that fails.
        /// </summary>
        internal void B() {
            this.Validate(this.Events.Data);
        }

        /// <summary>
        /// Every failed rule throws a TerminalException with UnclassifiableError. Compound ids are
        /// checked by recursing into their children, so the first invalid leaf found aborts the
        /// whole check.
        /// </summary>
        private void Validate(ScriptEvent scriptEvent) {
            switch (scriptEvent.Id) {
                case YMO.D:
                case YMO.C:
                    this.Validate(scriptEvent.First);
                    this.Validate(scriptEvent.Second);
                    break;
                case YMO.O:
                    this.Validate(scriptEvent.First);
                    break;
                case YMO.T:
                    if (this.Prompt == null) {
                        throw new TerminalException(TerminalExceptionStatus.UnclassifiableError, "Cannot perform operation, please specify the Prompt property first.");
                    }

                    break;
                case YMO.L:
                    // Rows are bounded by Console.ET and columns by Console.NT, so valid positions
                    // are 0 to ET-1 and 0 to NT-1.
                    if (scriptEvent.Position.Y >= this.Console.ET || scriptEvent.Position.X >= this.Console.NT || scriptEvent.Position.Y < 0 || scriptEvent.Position.X < 0) {
                        throw new TerminalException(TerminalExceptionStatus.UnclassifiableError, "Position of the text is outside of bounds of terminal screen.");
                    }

                    if (scriptEvent.Text == null || scriptEvent.Text.Length == 0) {
                        throw new TerminalException(TerminalExceptionStatus.UnclassifiableError, "Text must not be null or empty.");
                    }

                    break;
                case YMO.N:
                    if (scriptEvent.Position.Y >= this.Console.ET || scriptEvent.Position.X >= this.Console.NT || scriptEvent.Position.Y < 0 || scriptEvent.Position.X < 0) {
                        throw new TerminalException(TerminalExceptionStatus.UnclassifiableError, "Position of the text is outside of bounds of terminal screen.");
                    }

                    // The region may end exactly at the edge. With NT 80 and X 70, a Width of 10
                    // reaches 80 and passes, while a Width of 11 reaches 81 and throws.
                    if (scriptEvent.Position.X + scriptEvent.RegionSize.Width > this.Console.NT) {
                        throw new TerminalException(TerminalExceptionStatus.UnclassifiableError, "Region exceeds the console width.");
                    }

                    if (scriptEvent.Position.Y + scriptEvent.RegionSize.Height > this.Console.ET) {
                        throw new TerminalException(TerminalExceptionStatus.UnclassifiableError, "Region exceeds the console height.");
                    }

                    if (scriptEvent.Text == null || scriptEvent.Text.Length == 0) {
                        throw new TerminalException(TerminalExceptionStatus.UnclassifiableError, "Text must not be null or empty.");
                    }

                    break;
                case YMO.DC:
                    if (scriptEvent.Position.Y >= this.Console.ET || scriptEvent.Position.X >= this.Console.NT || scriptEvent.Position.Y < 0 || scriptEvent.Position.X < 0) {
                        throw new TerminalException(TerminalExceptionStatus.UnclassifiableError, "Position of the cursor is outside of bounds of terminal screen.");
                    }

                    break;
                case YMO.WC:
                    if (scriptEvent.Position.Y >= this.Console.ET || scriptEvent.Position.X >= this.Console.NT || scriptEvent.Position.Y < 0 || scriptEvent.Position.X < 0) {
                        throw new TerminalException(TerminalExceptionStatus.UnclassifiableError, "Position of the cursor is outside of bounds of terminal screen.");
                    }

                    if (scriptEvent.Position.X + scriptEvent.RegionSize.Width > this.Console.NT) {
                        throw new TerminalException(TerminalExceptionStatus.UnclassifiableError, "Region exceeds the console width.");
                    }

                    if (scriptEvent.Position.Y + scriptEvent.RegionSize.Height > this.Console.ET) {
                        throw new TerminalException(TerminalExceptionStatus.UnclassifiableError, "Region exceeds the console height.");
                    }

                    break;
                case YMO.B:
                    if (scriptEvent.Miliseconds <= 0) {
                        throw new TerminalException(TerminalExceptionStatus.UnclassifiableError, "Delay must be greater than 0 miliseconds.");
                    }

                    break;
                case YMO.YC:
                    if (scriptEvent.Miliseconds <= 0) {
                        throw new TerminalException(TerminalExceptionStatus.UnclassifiableError, "Duration time must be greater than 0 miliseconds.");
                    }

                    break;
                case YMO.R:
                case YMO.U:
                case YMO.V:
                    if (scriptEvent.Text == null || scriptEvent.Text.Length == 0) {
                        throw new TerminalException(TerminalExceptionStatus.UnclassifiableError, "Text must not be null or empty.");
                    }

                    break;
                case YMO.Q:
                    // The check is made on the pattern text from Regex.ToString(), so only a
                    // pattern written as an empty string is rejected here.
                    if (scriptEvent.Regex == null || scriptEvent.Regex.ToString().Length == 0) {
                        throw new TerminalException(TerminalExceptionStatus.UnclassifiableError, "Regex must not be null or match empty string.");
                    }

                    break;
                // These ids need no checks. Any id not listed in this switch falls to the default
                // branch and throws NotImplementedException, so each new event id must be added
                // here.
                case YMO.A:
                case YMO.J:
                case YMO.Z:
                case YMO.I:
                case YMO.M:
                    break;
                default:
                    throw new System.NotImplementedException(string.Format("Forgotten implementation of validate for '{0}' ScriptEvent.", scriptEvent.Id));
            }
        }
    }
}
