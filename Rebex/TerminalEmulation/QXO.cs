/*
 * Wraps an RDA screen by installing itself as the screen's PR handler while keeping the previous
 * handler to pass notifications and requests on to. Characters passed to FT are buffered in
 * pendingText and written in one screen FT(string) call when a control character, a pending
 * carriage return, the last column, a screen operation or a screen event forces a flush.
 * cursorColumn tracks the column as if the buffered text were already on screen and is re-read
 * from the screen after each flush. Empty protected virtual methods are called around these steps
 * and can be overridden.
 */
using System;
using System.Text;

#region Reflection obfuscation
#pragma warning disable IDE0060
#pragma warning disable IDE0022
#pragma warning disable IDE0019
#pragma warning disable IDE1006
#pragma warning disable IDE0007
#pragma warning disable IDE0057
#pragma warning disable IDE0008
#endregion
namespace Rebex.TerminalEmulation
{
	internal class QXO : JXO, RXO
	{
		private readonly RDA screen;
		private readonly RXO previousHandler;
		/// <summary>
		/// The screen's own HR object serves as the lock here.
		/// </summary>
		private readonly object syncRoot;
		private StringBuilder pendingText;
		private int cursorColumn;
		/// <summary>
		/// Set when '\r' is buffered. The flush waits for the next character, a cursor query or
		/// another flush, so a CR followed by an LF reaches the screen in a single call.
		/// </summary>
		private bool carriageReturnPending;
		/// <summary>
		/// Set by an AJ call; VK passes it to previousHandler and clears it.
		/// </summary>
		private bool notificationPending;
		private object notificationLock;

		public QXO(RDA target)
		{
			screen = target;
			syncRoot = screen.HR;
			previousHandler = screen.PR;
			// Calls that this object does not handle itself are passed to previousHandler.
			screen.PR = this;
			pendingText = new StringBuilder();
			cursorColumn = screen.ST;
			carriageReturnPending = false;
			screen.TY += OnScreenChanging;
			screen.JY += OnScreenChanged;
			notificationLock = new object();
		}

		int JXO.TT
		{
			get
			{
				return screen.TT;
			}
			set
			{
				lock (syncRoot)
				{
					// Each setter flushes first, so buffered text is written under the state in
					// effect before the change.
					FlushPending();
					screen.TT = value;
				}
			}
		}

		int JXO.JT
		{
			get
			{
				return screen.JT;
			}
			set
			{
				lock (syncRoot)
				{
					FlushPending();
					screen.JT = value;
				}
			}
		}

		ConsoleUnderline JXO.RT
		{
			get
			{
				return screen.RT;
			}
			set
			{
				lock (syncRoot)
				{
					FlushPending();
					screen.RT = value;
				}
			}
		}

		IDA JXO.QT
		{
			get
			{
				return screen.QT;
			}
			set
			{
				lock (syncRoot)
				{
					FlushPending();
					screen.QT = value;
				}
			}
		}

		FDA JXO.AT
		{
			get
			{
				return screen.AT;
			}
		}

		public BDA KT
		{
			get
			{
				return screen.KT;
			}
			set
			{
				lock (syncRoot)
				{
					FlushPending();
					screen.KT = value;
				}
			}
		}

		bool JXO.UT
		{
			get
			{
				return screen.UT;	
			}
			set
			{
				lock (syncRoot)
				{
					FlushPending();
					screen.UT = value;
				}
			}
		}

		public bool GT {
			get {
				return screen.GT;
			}
			set {
				screen.GT = value;
			}
		}
		public int NT
		{
			get
			{
				return screen.NT;
			}
		}

		public int ET
		{
			get
			{
				return screen.ET;
			}
		}

		int JXO.ST
		{
			get
			{
				lock (syncRoot)
				{
					// A cursor query forces out a pending carriage return, so the returned column
					// reflects it.
					if (carriageReturnPending)
					{
						FlushPending();
						XJ();
					}
					return cursorColumn;
				}
			}
		}

		public int VT
		{
			get
			{
				lock (syncRoot)
				{
					if (carriageReturnPending)
					{
						FlushPending();
						XJ();
					}
					// Clamped to the last column. With NT at 80, a cursorColumn of 80 after the
					// last cell has been written reports 79.
					return (cursorColumn >= screen.NT) ? (screen.NT - 1) : cursorColumn;
				}
			}
		}

		public int ZT
		{
			get
			{
				lock (syncRoot)
				{
					if (carriageReturnPending)
					{
						FlushPending();
						XJ();
					}
					return screen.ZT;
				}
			}
		}

		int JXO.HT
		{
			get
			{
				return screen.HT;
			}
		}

		int JXO.PT
		{
			get
			{
				return screen.PT;
			}
		}

		/// <summary>
		/// Flushes before the screen changes, so buffered text lands ahead of the change.
		/// </summary>
		private void OnScreenChanging(object sender, EventArgs e)
		{
			FlushPending();
			WR();
		}

		private void OnScreenChanged(object sender, EventArgs e)
		{
			// The change may have moved the cursor, so the tracked column is re-read from the
			// screen.
			cursorColumn = screen.ST;
			XJ();
			YR();
			OR();
		}

		/// <summary>
		/// Example with NT at 80 and cursorColumn at 78: 'a' is buffered and the column becomes 79.
		/// 'b' makes it 80, which reaches NT, so "ab" is flushed and the column is re-read from the
		/// screen. Control characters are buffered too and flush at once, except '\r', which waits
		/// for the next character.
		/// </summary>
		public virtual void FT(char c)
		{
			lock (syncRoot)
			{
				WR();
				pendingText.Append(c);
				if (IsControlChar(c))
				{
					if (c == '\r')
						carriageReturnPending = true;
					else
					{
						FlushPending();
						XJ();
					}
				}
				else if (carriageReturnPending)
				{
					FlushPending();
					XJ();
				}
				else
				{
					MJ(c);
					cursorColumn++;
					if (cursorColumn >= screen.NT)
					{
						FlushPending();
						XJ();
					}
				}
				YR();
				// After the flush and YR, backspace and DEL get an extra XJ, and a newline calls
				// DR before its XJ.
				switch (c)
				{
					case '\b':
					case '\u007f':
						XJ();
						break;
					case '\n':
						DR();
						XJ();
						break;
				}
			}
		}

		public void XR()
		{
			screen.XR();
		}

		public void MR()
		{
			screen.MR();
		}

		public void DQ()
		{
			screen.DQ();
		}

		public void CQ()
		{
			screen.CQ();
		}

		public void BT(int column, int row)
		{
			lock (syncRoot)
			{
				FlushPending();
				WR();
				screen.BT(column, row);
				cursorColumn = screen.ST;
				XJ();
				YR();
			}
		}

		public void XT(int x, int y, int width, int height)
		{
			lock (syncRoot)
			{
				FlushPending();
				WR();
				screen.XT(x, y, width, height);
				XJ();
				YR();
			}
		}

		public void MT(int sourceX, int sourceY, int width, int height, int targetX, int targetY)
		{
			lock (syncRoot)
			{
				FlushPending();
				WR();
				screen.MT(sourceX, sourceY, width, height, targetX, targetY);
				XJ();
				YR();
			}
		}

		public void DJ(DCA value)
		{
			lock (syncRoot)
			{
				FlushPending();
				WR();
				screen.DJ(value);
				XJ();
				YR();
			}
		}

		public void CJ(FDA value, bool flag)
		{
			lock (syncRoot)
			{
				FlushPending();
				WR();
				screen.CJ(value, flag);
				cursorColumn = screen.ST;	
				XJ();
				YR();
			}
		}

		public void YJ(MDA value)
		{
			lock (syncRoot)
			{
				FlushPending();
				WR();
				screen.YJ(value);
				YR();
			}
		}

		void JXO.IT(int column, int row)
		{
			screen.IT(column, row);
		}

		/// <summary>
		/// Flushes, then delivers any notification recorded by AJ.
		/// </summary>
		public void NK()
		{
			FlushPending();
			VK();
		}

		/// <summary>
		/// Takes syncRoot itself, which is fine for callers already holding it because Monitor
		/// locks are reentrant. carriageReturnPending is cleared even when nothing is buffered.
		/// </summary>
		private void FlushPending()
		{
			lock (syncRoot)
			{
				if (pendingText.Length > 0)
				{
					screen.FT(pendingText.ToString());
					pendingText.Length = 0;
					cursorColumn = screen.ST;
				}
				carriageReturnPending = false;
			}
		}

		protected virtual void XJ()
		{
		}

		protected virtual void MJ(char c)
		{
		}

		protected virtual void DR()
		{
		}

		protected virtual void WR()
		{
		}

		protected virtual void YR()
		{
		}

		protected virtual void OR()
		{
		}

		/// <summary>
		/// Only these six characters take the control path in FT; any other character is buffered
		/// and counted as one printable column.
		/// </summary>
		private static bool IsControlChar(char c)
		{
			switch (c)
			{
				case '\a':
				case '\b':
				case '\t':
				case '\n':
				case '\r':
				case '\u007f':
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// The unlocked read is a quick exit. The flag is then read and cleared under the lock, so
		/// an AJ arriving meanwhile either is delivered now or stays set for the next call.
		/// </summary>
		public void VK()
		{
			if (!notificationPending)
			{
				return;
			}
			bool pending;
			lock (notificationLock)
			{
				pending = notificationPending;
				notificationPending = false;
			}
			if (pending)
			{
				previousHandler.AJ();
			}
		}

		/// <summary>
		/// Only records the notification; it is delivered by VK or NK.
		/// </summary>
		void RXO.AJ()
		{
			lock (notificationLock)
			{
				notificationPending = true;
			}
		}

		public void ZK()
		{
			previousHandler.OJ();
		}

		void RXO.OJ()
		{
		}

		void RXO.RJ(ref int column, ref int row)
		{
			previousHandler.RJ(ref column, ref row);
		}

		void JXO.WJ(ActionRequestEventArgs e)
		{
			previousHandler.TJ(e);
		}

		void RXO.TJ(ActionRequestEventArgs e)
		{
		}

		ZDA JXO.LT
		{
			get
			{
				return screen.LT;
			}
			set
			{
				// previousHandler is told through JJ only when the value actually changes.
				if (screen.LT == value)
				{
					return;
				}
				screen.LT = value;
				previousHandler.JJ();
			}
		}

		void RXO.JJ()
		{
		}
	}
}
