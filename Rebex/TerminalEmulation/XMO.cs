/*
 * Pumps characters from a shell channel reader through an interpreter that drives a state machine,
 * one batch per call to AC. AC binds the active terminal, runs RunSingle, then clears per-call
 * state and hands the recorded sequence and command logs to the sequencer and an optional
 * callback. RunSingle reads characters until the reader has none left, a count limit passes, or
 * the nested FMO raises the idle signal through YR. When a diagnostics writer is attached, raw
 * output, timing marks and interpreter notes go to it, and notes are queued while the
 * interpreter's RO flag is set.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;

namespace Rebex.TerminalEmulation {
	internal class XMO {
		private readonly IShellChannelReader m_valueBuffering;
		private TMO m_activeTerminal;

		private readonly JMO m_terminalStateMachine;

		private readonly QMO m_terminalInterpret;

		private readonly DDA m_sequencer;

		/// <summary>
		/// Set by FMO.YR from the active terminal's Z result. It stops the read loop early, is
		/// returned by AC, and is reset in AC's finally block.
		/// </summary>
		private bool m_terminalIdleSignal;

		private readonly StringBuilder m_outputLog;
		private readonly StringBuilder m_commandLog;
		private readonly StringBuilder m_sequenceLog;
		private TextWriter m_outputDiagnosticsWriter;

		/// <summary>
		/// Tick of the last timing mark. It is null until the first character arrives after a
		/// writer is attached.
		/// </summary>
		private int? m_lastTick;
		/// <summary>
		/// Holds diagnostic text written while the interpreter's RO is true, so it can be written
		/// in order once RO clears.
		/// </summary>
		private readonly Queue<string> m_sequencerQueue;

		public XMO(IShellChannelWriter inputValueReader, IShellChannelReader outputValueWriter, RDA dataBus, DDA sequencer) {
			m_terminalStateMachine = new FMO(this, dataBus);
			m_valueBuffering = outputValueWriter;
			m_sequencer = sequencer;
			m_terminalInterpret = new LMO(m_terminalStateMachine, inputValueReader);

			m_outputLog = new StringBuilder();
			m_commandLog = new StringBuilder();
			m_sequenceLog = new StringBuilder();

			m_sequencerQueue = new Queue<string>();
		}

		public QMO Z {
			get { return m_terminalInterpret; }
		}

		public JMO I {
			get { return m_terminalStateMachine; }
		}

		internal void B(TerminalOptions value) {
			m_terminalInterpret.JO = value;
		}

		public int? M {
			get { return m_valueBuffering.QC; }
		}

		public void DC() {
			m_valueBuffering.KC();
		}

		public bool WC {
			get { return m_valueBuffering.M; }
		}

		/// <summary>
		/// A positive value is taken as seconds, so 3 becomes 3000. Zero or a negative value
		/// becomes 1.
		/// </summary>
		public int YC(int timeout) {
			if (timeout > 0) {
				timeout *= 1000;
			} else {
				timeout = 1;
			}
			return m_valueBuffering.AC(timeout);
		}

		private void RunSingle() {
			if (m_valueBuffering.UC()) RC(ACA.C(m_valueBuffering.GC));

			char currentChar;
			int maxCount;
			if (!m_valueBuffering.RC(out currentChar, out maxCount)) return;

			var now = Environment.TickCount;
			OutputDiagTick(now);

			// The reader's reported count picks the state machine modes. For example, 500 calls XR
			// and ZK, and 2000 calls XR and DQ.
			if (maxCount > 16)
				m_terminalStateMachine.XR();
			if (maxCount > 1024)
				m_terminalStateMachine.DQ();
			else
				m_terminalStateMachine.ZK();

			m_outputLog.Length = 0;

			// The loop breaks once count goes negative, so at most maxCount+1 characters are
			// handled in one batch.
			var count = maxCount;

			do {
				if (m_outputDiagnosticsWriter != null) m_outputLog.Append(currentChar);
				if (m_sequencer.UC) m_sequenceLog.Append(currentChar);

				m_terminalInterpret.KO(currentChar);
				m_terminalStateMachine.VK();

				// Flushing runs after each character because interpreting it may have cleared RO.
				FlushDiagnosticsQueue();

				// The idle signal ends the batch after the current character, and any remaining
				// characters stay in the reader.
				if (m_terminalIdleSignal) {
					m_terminalStateMachine.FK();
					break;
				}

				count--;
				if (count < 0)
					break;
			} while (m_valueBuffering.RC(out currentChar, out maxCount));

			if (m_outputDiagnosticsWriter != null) {
				m_outputDiagnosticsWriter.Write(m_outputLog.ToString());
				m_outputLog.Length = 0;
			}

			m_terminalStateMachine.NK();
			m_terminalStateMachine.MR();
			m_terminalStateMachine.CQ();
		}

		public bool AC(TMO activeTerminal, Action<StringBuilder> sequenceTraceCallback) {
			try {
				m_activeTerminal = activeTerminal;
				m_terminalStateMachine.WQ();
				RunSingle();
				return m_terminalIdleSignal;
			} finally {
				m_terminalStateMachine.YQ();
				m_terminalIdleSignal = false;
				m_activeTerminal = null;
				if (m_sequenceLog.Length > 0) {
					m_sequencer.GC(m_sequenceLog, m_commandLog);
				}
				// The command log is cleared right after the callback returns, so its contents are
				// valid only during the call.
				if (sequenceTraceCallback != null) sequenceTraceCallback.Invoke(m_commandLog);
				m_sequenceLog.Length = 0;
				m_commandLog.Length = 0;
			}
		}

		public void TC(TextWriter writer) {
			// Passing the same writer again does nothing. A new writer restarts timing and first
			// receives the interpreter's QO text.
			if (ReferenceEquals(m_outputDiagnosticsWriter, writer)) return;
			m_outputDiagnosticsWriter = writer;
			m_lastTick = null;

			if (writer != null) m_outputDiagnosticsWriter.Write(m_terminalInterpret.QO);
		}

		public void JC() {
			string conditionValue = string.Format("{0}{1}{2}", ACA.O, ((LMO)m_terminalInterpret).LO, ACA.A);
			RC(conditionValue);
		}

		public void RC(string text) {
			if (m_outputDiagnosticsWriter == null)
				return;

			if (!m_terminalInterpret.RO)
				m_outputDiagnosticsWriter.Write(text);
			else
				m_sequencerQueue.Enqueue(text);
		}

		private void OutputDiagTick(int now) {
			if (m_outputDiagnosticsWriter != null) {
				if (m_lastTick.HasValue) {
					// A mark is written only for gaps of at least 40. With a last tick of 1000, a
					// tick of 1050 writes a mark for 50. A tick of 1030 writes nothing and keeps
					// 1000 as the base.
					int diff = now - m_lastTick.Value;
					if (diff >= 40) {
						RC(ACA.D(diff));
						m_lastTick = now;
					}
				} else {
					m_lastTick = now;
				}
			}
		}

		private void FlushDiagnosticsQueue() {
			if (m_terminalInterpret.RO)
				return;

			if (m_outputDiagnosticsWriter != null) {
				while (m_sequencerQueue.Count > 0) {
					string output = m_sequencerQueue.Dequeue();
					m_outputDiagnosticsWriter.Write(output);
				}
			}
		}

		private class FMO : JMO {
			private readonly XMO m_valueStreamDecoder;

			public FMO(XMO valueStreamDecoder, RDA dataBus)
				: base(dataBus) {
				m_valueStreamDecoder = valueStreamDecoder;
			}

			/// <summary>
			/// Each character goes to the active terminal's events with ZT and VT before base
			/// handling. It is then recorded in the command log that AC passes to the sequencer.
			/// </summary>
			public override void FT(char currentChar) {
				TMO activeTerminal = m_valueStreamDecoder.m_activeTerminal;
				if (activeTerminal != null) {
					activeTerminal.Events.OC(currentChar, ZT, VT);
				}

				base.FT(currentChar);

				m_valueStreamDecoder.m_commandLog.Append(currentChar);
			}

			protected override void YR() {
				TMO activeTerminal = m_valueStreamDecoder.m_activeTerminal;
				if (activeTerminal != null) {
					m_valueStreamDecoder.m_terminalIdleSignal = activeTerminal.Z();
				}
			}

			/// <summary>
			/// A note built from the interpreter's LO is written to diagnostics, and then the new
			/// NT by ET size is reported to the terminal.
			/// </summary>
			protected override void OR() {
				m_valueStreamDecoder.JC();

				if (m_valueStreamDecoder.m_activeTerminal != null)
					m_valueStreamDecoder.m_activeTerminal.Events.WC(new Size(NT, ET));
			}
		}
	}
}
