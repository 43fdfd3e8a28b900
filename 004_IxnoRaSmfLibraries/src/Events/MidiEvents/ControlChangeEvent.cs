using System.IO;
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MidiEvents {
	/// <summary>
	/// ”コントロール・チェンジ”メッセージを示すイベントを表します。
	/// </summary>
	public sealed class ControlChangeEvent: ControlChangeEventBase {
		private ControlChangeEvent(byte status, long tick, int controlNumber, int controlValue):
		base(status, tick, controlNumber, controlValue, "コントロール・チェンジ") {
		}

		public override void Accept(ISmfEventVisitor visitor) {
			((IMidiEventVisitor)visitor).Visit(this);
		}

		internal static ControlChangeEvent LoadFrom(byte status, long tick, BinaryReaderEx reader) {
			byte[] data = reader.ReadBytes(2);
			if (data.Length != 2) {
				throw new EndOfStreamException();
			}

			return new ControlChangeEvent(status, tick, data[0], data[1]);
		}
	}
}
