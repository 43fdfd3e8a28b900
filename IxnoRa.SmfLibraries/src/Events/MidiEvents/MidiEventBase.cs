/*
 * Base for channel voice messages (statuses 0x80–0xEF) and their dispatcher. SmfEventBase.LoadFrom
 * checks IsMidiEventStatusCode and then calls LoadFrom, which switches on the high nibble to the
 * matching subclass's LoadFrom. The low nibble is kept as Channel.
 */
using System;
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MidiEvents {
	/// <summary>
	/// MIDIイベントの基底クラス
	/// </summary>
	public abstract class MidiEventBase: SmfEventBase {
		private readonly int _channel;

		protected MidiEventBase(byte status, long tick, string name):
		base(status, tick, name) {
			// Channel is the low nibble of the status, 0–15. For status 0x93 it is 3, while the
			// switch in LoadFrom sees 0x90.
			_channel = status & 0x0F;
		}

		public int Channel {
			get { return _channel; }
		}

		#region .LoadFrom(status, tick, reader)

		internal static bool IsMidiEventStatusCode(byte status) {
			return status >= 0x80 && status <= 0xEF;
		}

		internal static MidiEventBase LoadFrom(byte status, long tick, BinaryReaderEx reader) {
			switch(status & 0xF0) {
			case NoteOffEvent.StatusBase:
				return NoteOffEvent.LoadFrom(status, tick, reader);
			case NoteOnEvent.StatusBase:
				return NoteOnEvent.LoadFrom(status, tick, reader);
			case PolyphonicKeyPressureEvent.StatusBase:
				return PolyphonicKeyPressureEvent.LoadFrom(status, tick, reader);
			case ControlChangeEventBase.StatusBase:
				return ControlChangeEventBase.LoadFrom(status, tick, reader);
			case ProgramChangeEvent.StatusBase:
				return ProgramChangeEvent.LoadFrom(status, tick, reader);
			case ChannelPressureEvent.StatusBase:
				return ChannelPressureEvent.LoadFrom(status, tick, reader);
			case PitchBendChangeEvent.StatusBase:
				return PitchBendChangeEvent.LoadFrom(status, tick, reader);
			}

			// Reached for a status whose high nibble matches no case, such as 0xF0.
			throw new ArgumentOutOfRangeException("status", status,
				string.Format("ステータス値{0:X2}はMIDIイベントではありません。", status));
		}

		#endregion
	}
}
