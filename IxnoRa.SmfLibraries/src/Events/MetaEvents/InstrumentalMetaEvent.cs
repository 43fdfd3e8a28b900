/*
 * Represents the type 0x04 meta event. Its payload is decoded as text by TextMetaEventBase,
 * MetaEventBase.LoadFrom creates it, and it is shown as its name plus the quoted text.
 */
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MetaEvents {
	public sealed class InstrumentalMetaEvent: TextMetaEventBase {
		public const byte   EventType   = 0x04;
		public const string EventName   = "楽器名";

		internal InstrumentalMetaEvent(long tick, byte[] data): base(tick, EventName, EventType, data) {
		}

		public override string ToString() {
			return string.Format("{0} \"{1}\"", EventName, Text);
		}

		public override void Accept(ISmfEventVisitor visitor) {
			visitor.Visit(this);
		}
	}

}
