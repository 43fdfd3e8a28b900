/*
 * Represents the type 0x06 meta event, a text event that only MetaEventBase.LoadFrom creates
 * through the internal constructor; it is printed as its name followed by the quoted text.
 */
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MetaEvents {
	public sealed class MarkerMetaEvent: TextMetaEventBase {
		public const byte   EventType   = 0x06;
		public const string EventName   = "マーカー";

		internal MarkerMetaEvent(long tick, byte[] data): base(tick, EventName, EventType, data) {
		}

		public override string ToString() {
			return string.Format("{0} \"{1}\"", EventName, Text);
		}

		public override void Accept(ISmfEventVisitor visitor) {
			visitor.Visit(this);
		}
	}

}
