/*
 * Represents the type 0x00 meta event. MetaEventBase.LoadFrom guarantees a two-byte payload, which
 * the constructor reads big-endian, so the bytes 0x01 0x02 give Number 258.
 */
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MetaEvents {
	public sealed class SequenceNumberMetaEvent: MetaEventBase {
		public const byte   EventType   = 0x00;
		public const int    EventLength = 2;
		public const string EventName   = "シーケンス番号";

		private readonly int _number;

		internal SequenceNumberMetaEvent(long tick, byte[] data):
		base(tick, EventName, EventType) {
			_number = (data[0] << 8) | data[1];
		}

		/// <summary>
		/// このシーケンスを識別するに使用される番号を取得します。
		/// </summary>
		public int Number {
			get { return _number; }
		}

		public override string ToString() {
			return string.Format("{0} {1}", EventName, _number);
		}

		public override void Accept(ISmfEventVisitor visitor) {
			visitor.Visit(this);
		}
	}

}
