/*
 * Represents the type 0x20 meta event. MetaEventBase.LoadFrom builds it only after checking that
 * the payload is exactly one byte, and that byte becomes Channel as its raw value.
 */
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MetaEvents {
	public sealed class MidiChannelPrefixMetaEvent: MetaEventBase {
		public const byte   EventType   = 0x20;
		public const int    EventLength = 1;
		public const string EventName   = "MIDIチャネル・プリフィックス";

		private readonly int _channel;

		internal MidiChannelPrefixMetaEvent(long tick, byte[] data):
		base(tick, EventName, EventType) {
			_channel = data[0];
		}

		/// <summary>
		/// 関係するチャネルを取得します。
		/// </summary>
		public int Channel {
			get { return _channel; }
		}

		public override string ToString() {
			return string.Format("{0} {1}", EventName, _channel);
		}

		public override void Accept(ISmfEventVisitor visitor) {
			visitor.Visit(this);
		}
	}

}
