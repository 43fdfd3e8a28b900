/*
 * Common base for the two message kinds that share statuses 0xB0–0xBF: ordinary controller changes
 * and channel mode messages. MidiEventBase.LoadFrom routes every 0xBn status to LoadFrom here,
 * which chooses the concrete class from the first data byte; the chosen class then reads both data
 * bytes.
 */
using System;
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MidiEvents {
	/// <summary>
	/// ”コントロール・チェンジ”メッセージを示すイベントを表します。
	/// </summary>
	public abstract class ControlChangeEventBase: MidiEventBase {
		public  const byte StatusBase = 0xB0;

		private readonly int _controlNumber;
		private readonly int _controlValue;
		private readonly string _toString;

		protected ControlChangeEventBase(byte status, long tick, int controlNumber, int controlValue, string eventName):
		base(status, tick, eventName) {
			_controlNumber = controlNumber;
			_controlValue  = controlValue;
			// The display string is built once. Its channel comes from the low nibble of the
			// status, so status 0xB2 prints channel 2.
			_toString = string.Format(
				"{0} (チャネル{1}, コントロール番号{2}, コントロール値{3})", eventName, status & 0x0F, controlNumber, controlValue);
		}

		/// <summary>
		/// このイベントのコントロール番号を取得します。
		/// </summary>
		public int ControlNumber {
			get { return _controlNumber; }
		}

		/// <summary>
		/// このイベントのコントロール値を取得します。
		/// </summary>
		public int ControlValue {
			get { return _controlValue; }
		}

		/// <summary>
		/// 現在のオブジェクトを表す文字列を返します。
		/// </summary>
		public override string ToString() {
			return _toString;
		}

		internal static ControlChangeEventBase LoadFrom(byte status, long tick, BinaryReaderEx reader) {
			// ステータスが0xBXなのは両方どちらにも言えるので、一度データを見ないと判定できない
			int firstData = reader.PeekChar();
			if (firstData >= 0x00 && firstData <= 0x77) {
				return ControlChangeEvent.LoadFrom(status, tick, reader);
			}
			if (firstData >= 0x78 && firstData <= 0x7F) {
				return ChannelModeMessageEvent.LoadFrom(status, tick, reader);
			}

			// Any other peeked value, such as a byte of 0x80 or above, is rejected with
			// NotSupportedException.
			throw new NotSupportedException(
				string.Format("不正な第一バイトの値{0:X2}が見つかりました。", firstData));
		}
	}
}
