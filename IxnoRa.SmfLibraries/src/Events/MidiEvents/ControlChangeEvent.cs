/*
 * Represents an ordinary controller message, one whose first data byte is 0x00–0x77, on status
 * 0xBn. ControlChangeEventBase.LoadFrom peeks that byte and sends such messages to LoadFrom here,
 * which reads the two data bytes as control number and value.
 */
using System.IO;
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MidiEvents {
	/// <summary>
	/// ”コントロール・チェンジ”メッセージを示すイベントを表します。
	/// </summary>
	/// <remarks>
	/// これはチャネルメッセージです。
	/// </remarks>
	public sealed class ControlChangeEvent: ControlChangeEventBase {
		private ControlChangeEvent(byte status, long tick, int controlNumber, int controlValue):
		base(status, tick, controlNumber, controlValue, "コントロール・チェンジ") {
			if (0x79 <= Channel) {
				throw new System.ArgumentOutOfRangeException("controlNumber", controlNumber, "値は0x78以下である必要があります。");
			}
		}

		/// <summary>
		/// 指定した訪問者を受け入れます。
		/// </summary>
		/// <param name="visitor">訪問者を表す<see cref="ISmfEventVisitor"/>を指定します。</param>
		public override void Accept(ISmfEventVisitor visitor) {
			visitor.Visit(this);
		}

		/// <summary>
		/// If fewer than two bytes remain, this throws EndOfStreamException. The constructor is
		/// private, so this method is the only way to create the event.
		/// </summary>
		internal static ControlChangeEvent LoadFrom(byte status, long tick, BinaryReaderEx reader) {
			byte[] data = reader.ReadBytes(2);
			if (data.Length != 2) {
				throw new EndOfStreamException();
			}

			return new ControlChangeEvent(status, tick, data[0], data[1]);
		}
	}
}
