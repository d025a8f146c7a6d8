using System.Text;


using Rebex;

namespace Rebex.TerminalEmulation
{
    /// <summary>
    /// Represents a text interface of a virtual terminal.
    /// </summary>
    /// <exclude/>
    internal class JMO :
        QXO, JXO
    {
        /// <summary>
        /// Set only for the duration of FT, under syncRoot.
        /// </summary>
        bool isWriting;

        /// <summary>
        /// Gets a copy of the text built from output received from the virtual terminal.
        /// </summary>
        /// <value>The copy of text built from output received from the virtual terminal.</value>
        public string HK
        {
            get
            {
                return this.rowText.ToString();
            }
        }

        /// <summary>
        /// Gets a copy of the text built from input entered using this instance methods.
        /// </summary>
        /// <value>The copy of text built from input entered using this instance methods.</value>
        public string PK
        {
            get
            {
                return this.inputText.ToString();
            }
        }

        private StringBuilder inputText;

        private StringBuilder rowText;

        /// <summary>
        /// Gets value indicating whether virual terminal is currently writing to the console.
        /// </summary>
        /// <value><b>true</b> if virtual terminal is currently writing to the console, <b>false</b> otherwise.</value>
        public bool IK
        {
            get
            {
                return this.isWriting;
            }
        }

        int savedPosition;
        int savedRow;
        private readonly RDA terminal;

        private readonly object syncRoot;

        /// <summary>
        /// The terminal is stored before XJ, which reads from it. The lock object is the terminal's
        /// own, shared with other users of that terminal.
        /// </summary>
        public JMO(RDA terminal)
            : base(terminal)
        {
            this.inputText = new StringBuilder();
            this.rowText = new StringBuilder();
            this.terminal = terminal;
            this.syncRoot = this.terminal.HR;
            this.XJ();
            this.FK();
        }

        private void SavePosition()
        {
            this.savedPosition = this.terminal.ST;
            this.savedRow = this.terminal.ZT;
        }

        /// <summary>
        /// The character is recorded in inputText before it reaches the terminal, under the same
        /// lock that XK uses.
        /// </summary>
        public override void FT(char character)
        {
            lock (this.syncRoot)
            {
                this.isWriting = true;
                this.inputText.Append(character);
                base.FT(character);
                this.isWriting = false;
            }
        }

        /// <summary>
        /// Clears the text built from input entered using this instance methods.
        /// </summary>
        public void FK()
        {
			this.DR();
        }

        protected override void WR()
        {
			this.SavePosition();
        }

        protected override void DR()
        {
            this.inputText.Length = 0;
        }

        /// <summary>
        /// Rebuilds the cache of the current row ZT from column 0 across the full width NT. MJ
        /// relies on this length to index by column.
        /// </summary>
        protected override void XJ()
        {
            this.rowText.Length = 0;
			this.terminal.FR(this.ZT, 0, this.NT, this.rowText);
        }

        /// <summary>
        /// Keeps the cached row in step with terminal output. VT must lie within 0 to NT-1, or the
        /// indexer throws.
        /// </summary>
        protected override void MJ(char character)
        {
			this.rowText[this.VT] = character;
        }

        /// <summary>
        /// Gets a copy of the text built from the result of formatting characters of the specified row of the console view that are
        /// in the range starting from the specified begining position and having the specified length.
        /// </summary>
        /// <param name="row">The index of the row from which to copy characters.</param>
        /// <param name="begining">The begining position of the range starting from which to copy characters.</param>
        /// <param name="length">The number of characters to copy.</param>
        /// <returns>The copy of characters from specified row of the buffer of the console view that are in the range starting from the 
        /// specified begining position and having the specified length.</returns>
        public string XK(int row, int begining, int length)
        {
            lock (this.syncRoot)
            {
                // The current row is served from the cache. Other rows are read from the terminal
                // each time. For the current row, begining plus length must stay within the cached
                // width.
                if (row == this.ZT)
				{
                    return this.rowText.ToString(begining, length);
                }
                else
                {
                    StringBuilder text = new StringBuilder();
                    this.terminal.FR(row, begining, length, text);
					return text.ToString();
                }
            }
        }

        public void WQ()
        {
			this.terminal.WQ();
        }

        public void YQ()
        {
			this.terminal.YQ();
        }
    }
}
