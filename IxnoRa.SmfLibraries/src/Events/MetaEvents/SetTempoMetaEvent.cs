/*
 * Represents the type 0x51 tempo meta event, in microseconds per quarter note. The three checked
 * payload bytes are combined big-endian, so 0x07 0xA1 0x20 gives 500000, which is 120 quarter
 * notes per minute. TickRanges reads Tempo to convert ticks to time.
 */
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MetaEvents {
	public sealed class SetTempoMetaEvent: MetaEventBase {
		public const byte   EventType   = 0x51;
		public const int    EventLength = 3;
		public const string EventName   = "セット・テンポ";

		private readonly int _tempo;

		internal SetTempoMetaEvent(long tick, byte[] data): base(tick, EventName, EventType) {
			_tempo = (data[0] << 16) | (data[1] << 8) | data[2];
		}

		/// <summary>
		/// テンポをμ秒/4分音符単位で表した数値を取得します。
		/// </summary>
		public int Tempo {
			get { return _tempo; }
		}

		public override void Accept(ISmfEventVisitor visitor) {
			visitor.Visit(this);
		}

		public override string ToString() {
			return string.Format("{0} {1}μ秒/4分音符", EventName, _tempo);
		}
	}
}
