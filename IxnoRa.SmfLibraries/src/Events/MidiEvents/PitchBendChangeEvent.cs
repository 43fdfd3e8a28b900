/*
 * Represents a pitch bend message with status 0xE0–0xEF. LoadFrom reads two data bytes as one
 * 16-bit value and joins their 7-bit halves into a 14-bit bend value.
 */
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MidiEvents {
	/// <summary>
	/// ”ピッチ・ベンド・チェンジ”メッセージを示すイベントを表します。
	/// </summary>
	public sealed class PitchBendChangeEvent: MidiEventBase {
		public const byte StatusBase  = 0xE0;

		private readonly int _pitchBend;

		private PitchBendChangeEvent(byte status, long tick, int pitchBend):
		base(status, tick, "ピッチ・ベンド・チェンジ") {
			_pitchBend = pitchBend;
		}

		/// <summary>
		/// このイベントのピッチ・ベンド値を取得します。
		/// </summary>
		public int PitchBend {
			get { return _pitchBend; }
		}

		public override void Accept(ISmfEventVisitor visitor) {
			visitor.Visit(this);
		}

		/// <summary>
		/// 現在のオブジェクトを表す文字列を返します。
		/// </summary>
		public override string ToString() {
			return string.Format("ピッチ・ベンド・チェンジ (チャネル{0}, ピッチ・ベンド値{1})",
				Channel, _pitchBend);
		}

		internal static PitchBendChangeEvent LoadFrom(byte status, long tick, BinaryReaderEx reader) {
			// The 7 bits of the upper byte become bits 7–13, and the 7 bits of the lower byte stay
			// as bits 0–6. For example, 0x4000 gives 0x2000 (8192) and 0x7F7F gives 0x3FFF
			// (16383). Which file byte lands in the upper half depends on the byte order of
			// ReadInt16.
			int data = reader.ReadInt16();
			return new PitchBendChangeEvent(
				status,
				tick,
				((data & 0x7F00) >> 1) | (data & 0x7F)
			);
		}
	}

}
