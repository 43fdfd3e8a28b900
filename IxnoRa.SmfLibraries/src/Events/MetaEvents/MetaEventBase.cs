/*
 * Base for meta events (status 0xFF) and the parser that turns one meta event's bytes into a typed
 * object. SmfEventBase.LoadFrom uses IsMetaEventStatusCode and then calls LoadFrom once the status
 * is known. LoadFrom reads the type byte, a variable-length length and exactly that many data
 * bytes, then picks a subclass by type. Types with a fixed payload size are length-checked before
 * construction, and text types accept any length. Unrecognised types fall back to
 * UnknownMetaEvent, which keeps the raw bytes.
 */
using System;
using System.IO;
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MetaEvents {
	public abstract class MetaEventBase: SmfEventBase {
		/// <summary>
		/// The meta event type byte, kept apart from the shared 0xFF status held by SmfEventBase.
		/// </summary>
		private byte _eventType;

		protected MetaEventBase(long tick, string name, byte eventType):
		base(0xFF, tick, name) {
			_eventType = eventType;
		}

		/// <summary>
		/// このメタイベントの種類を取得します。
		/// </summary>
		public byte Type {
			get { return _eventType; }
		}

		internal static bool IsMetaEventStatusCode(byte status) {
			return status == 0xFF;
		}

		internal static MetaEventBase LoadFrom(byte status, long tick, BinaryReaderEx reader) {
			byte type = reader.ReadByte();
			int length = reader.Read7BitEncodedBigEndianInt();
			byte[] data = reader.ReadBytes(length);
			// A short read raises EndOfStreamException before any type is examined, so a truncated
			// payload never produces an event.
			if (data.Length != length) {
				throw new EndOfStreamException();
			}

			switch (type) {
			case SequenceNumberMetaEvent.EventType:
				// A fixed-size type must carry exactly EventLength bytes; any other length throws
				// NotSupportedException naming the event and the size it expects.
				if (data.Length != SequenceNumberMetaEvent.EventLength) {
					throw new NotSupportedException(string.Format(
						"{0}メタイベントのデータ長は{1}バイトでなければなりません。",
						SequenceNumberMetaEvent.EventName, SequenceNumberMetaEvent.EventLength)
					);
				}
				return new SequenceNumberMetaEvent(tick, data);

			case TextMetaEvent.EventType:
				return new TextMetaEvent(tick, data);
			case CopyrightMetaEvent.EventType:
				return new CopyrightMetaEvent(tick, data);
			case TrackNameMetaEvent.EventType:
				return new TrackNameMetaEvent(tick, data);
			case InstrumentalMetaEvent.EventType:
				return new InstrumentalMetaEvent(tick, data);
			case LyricMetaEvent.EventType:
				return new LyricMetaEvent(tick, data);
			case MarkerMetaEvent.EventType:
				return new MarkerMetaEvent(tick, data);
			case CuePointMetaEvent.EventType:
				return new CuePointMetaEvent(tick, data);

			case MidiChannelPrefixMetaEvent.EventType:
				if (data.Length != MidiChannelPrefixMetaEvent.EventLength) {
					throw new NotSupportedException(string.Format(
						"{0}メタイベントのデータ長は{1}バイトでなければなりません。",
						MidiChannelPrefixMetaEvent.EventName, MidiChannelPrefixMetaEvent.EventLength)
					);
				}
				return new MidiChannelPrefixMetaEvent(tick, data);

			case EndOfTrackMetaEvent.EventType:
				if (data.Length != EndOfTrackMetaEvent.EventLength) {
					throw new NotSupportedException(string.Format(
						"{0}メタイベントのデータ長は{1}バイトでなければなりません。",
						EndOfTrackMetaEvent.EventName, EndOfTrackMetaEvent.EventLength)
					);
				}
				// End of track keeps no payload, so only the tick is passed on.
				return new EndOfTrackMetaEvent(tick);

			case SetTempoMetaEvent.EventType:
				if (data.Length != SetTempoMetaEvent.EventLength) {
					throw new NotSupportedException(string.Format(
						"{0}メタイベントのデータ長は{1}バイトでなければなりません。",
						SetTempoMetaEvent.EventName, SetTempoMetaEvent.EventLength)
					);
				}
				return new SetTempoMetaEvent(tick, data);
			case BeatMetaEvent.EventType:
				if (data.Length != BeatMetaEvent.EventLength) {
					throw new NotSupportedException(string.Format(
						"{0}メタイベントのデータ長は{1}バイトでなければなりません。",
						BeatMetaEvent.EventName, BeatMetaEvent.EventLength)
					);
				}
				return new BeatMetaEvent(tick, data);
			case TonalityMetaEvent.EventType:
				if (data.Length != TonalityMetaEvent.EventLength) {
					throw new NotSupportedException(string.Format(
						"{0}メタイベントのデータ長は{1}バイトでなければなりません。",
						TonalityMetaEvent.EventName, TonalityMetaEvent.EventLength)
					);
				}
				return new TonalityMetaEvent(tick, data);
			}

			// Any type not matched above, for example 0x7F, is kept as UnknownMetaEvent with its
			// type and raw bytes instead of failing.
			return new UnknownMetaEvent(tick, type, data);
		}
	}
}
