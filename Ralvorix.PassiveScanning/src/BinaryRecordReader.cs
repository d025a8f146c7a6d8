internal static partial class BinaryRecordReader {
	
	private sealed partial class RecordIdEnumerator : System.Collections.Generic.IEnumerable<System.String>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerator<System.String>, System.Collections.IEnumerator, System.IDisposable {
		
		[System.Diagnostics.DebuggerHidden()]
		public RecordIdEnumerator(int c) {
			this.state = c;
			this.initialThreadId = System.Environment.CurrentManagedThreadId;
		}
		
		bool System.Collections.IEnumerator.MoveNext() {
			switch (this.state) {
			// State 0 starts a fresh pass at offset 0, state 1 resumes after a yielded record, and
			// -1 marks running or finished so any other call returns false.
			case 0:
				this.state = -1;
				this.offset = 0;
				break;
			case 1:
				this.state = -1;
				break;
			default:
				return false;
			}
			if ((this.offset < this.data.Length)) {
				// Each record needs a 2-byte id and a 2-byte length, so fewer than four trailing
				// bytes end enumeration silently.
				if (((this.data.Length - this.offset) < 4)) {
					return false;
				}
				short recordId = Ralvorix.PassiveScanning.Tools.BigEndianBitConverter.ToShort(this.data, this.offset);
				this.offset = (this.offset + 2);
				short recordLength = Ralvorix.PassiveScanning.Tools.BigEndianBitConverter.ToShort(this.data, this.offset);
				// Reinterpreting as unsigned keeps lengths from 0 to 65535, never negative.
				int payloadLength = (ushort)recordLength;
				// With 10 bytes and offset 2, six bytes follow the length field; a declared length
				// of 8 jumps offset to 10, so this record is still yielded as the last.
				if ((payloadLength > ((this.data.Length - this.offset) - 2))) {
					this.offset = this.data.Length;
				} else {
					this.offset = (this.offset + (2 + payloadLength));
				}
				this.current = recordId.ToString();
				this.state = 1;
				return true;
			}
			return false;
		}
	}
}
