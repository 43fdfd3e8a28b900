/*
 * Represents a note-off message with status 0x80–0x8F. MidiEventBase.LoadFrom dispatches here;
 * LoadFrom checks the high nibble again, then reads the key and velocity bytes that follow the
 * status.
 */
using System;
using System.IO;
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MidiEvents {
	/// <summary>
	/// ”ノートオフ”メッセージを示すイベントを表します。
	/// </summary>
	public sealed class NoteOffEvent: NoteEventBase {
		public  const byte StatusBase = 0x80;

		private readonly int _velocity;

		private NoteOffEvent(byte status, long tick, int key, int velocity):
		base(status, tick, key, velocity, "ノートオフ", "ベロシティ") {
			_velocity = velocity;
		}

		/// <summary>
		/// このイベントのベロシティ値を取得します。
		/// </summary>
		public int Velocity {
			get { return _velocity; }
		}

		public override void Accept(ISmfEventVisitor visitor) {
			visitor.Visit(this);
		}

		internal static NoteOffEvent LoadFrom(byte status, long tick, BinaryReaderEx reader) {
			if ((status & 0xF0) != StatusBase) {
				throw new ArgumentOutOfRangeException("status", status, "ノートオフメッセージのステータス値は0x80から0x8Fまでです。");
			}

			// A short read leaves fewer than two bytes, which raises EndOfStreamException instead
			// of building a partial event.
			byte[] data = reader.ReadBytes(2);
			if (data.Length != 2) {
				throw new EndOfStreamException();
			}

			return new NoteOffEvent(status, tick, data[0], data[1]);
		}
	}
}
