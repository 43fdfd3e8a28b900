/*
 * Represents a per-key pressure message with status 0xA0–0xAF. MidiEventBase.LoadFrom dispatches
 * here. LoadFrom checks the high nibble again and reads the key and pressure bytes, and
 * NoteEventBase stores the key and the display string.
 */
using System;
using System.IO;
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MidiEvents {
	/// <summary>
	/// ”ポリフォニック・キー・プレッシャ”メッセージを示すイベントを表します。
	/// </summary>
	public sealed class PolyphonicKeyPressureEvent: NoteEventBase {
		public const byte StatusBase = 0xA0;

		private readonly int _pressure;

		private PolyphonicKeyPressureEvent(byte status, long tick, int key, int pressure):
		base(status, tick, key, pressure, "ポリフォニック・キー・プレッシャ", "プレッシャ") {
			_pressure = pressure;
		}

		/// <summary>
		/// このイベントのプレッシャを取得します。
		/// </summary>
		public int Pressure {
			get { return _pressure; }
		}

		public override void Accept(ISmfEventVisitor visitor) {
			visitor.Visit(this);
		}

		internal static PolyphonicKeyPressureEvent LoadFrom(byte status, long tick, BinaryReaderEx reader) {
			// This repeats the dispatcher's test, so a direct call with another status fails
			// before any byte is consumed.
			if ((status & 0xF0) != StatusBase) {
				throw new ArgumentOutOfRangeException("status", status, "ポリフォニック・キー・プレッシャメッセージのステータス値は0xA0から0xAFまでです。");
			}

			byte[] data = reader.ReadBytes(2);
			if (data.Length != 2) {
				throw new EndOfStreamException();
			}

			return new PolyphonicKeyPressureEvent(status, tick, data[0], data[1]);
		}
	}
}
