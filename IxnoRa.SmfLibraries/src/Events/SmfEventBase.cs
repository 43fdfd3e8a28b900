/*
 * Root of the event hierarchy and the entry point for parsing one event after its delta time.
 * LoadFrom finds the status byte, reusing the previous event's status when the next byte is a data
 * byte. It turns the delta into an absolute tick and hands off to the MIDI, system exclusive or
 * meta parser according to the status.
 */
using System;
using IxnoRa.SmfLibraries.Events.MetaEvents;
using IxnoRa.SmfLibraries.Events.MidiEvents;
using IxnoRa.SmfLibraries.Events.SystemExclusiveEvents;
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events {
	/// <summary>
	/// SMFのイベントの基底クラスです。
	/// </summary>
	public abstract class SmfEventBase {
		private readonly byte   _status;
		private readonly long   _tick;
		private readonly string _name;

		public abstract void Accept(ISmfEventVisitor visitor);

		protected SmfEventBase(byte status, long tick, string name) {
			_status = status;
			_tick   = tick;
			_name   = name;
		}

		/// <summary>
		/// このイベントのステータス値を取得します。
		/// </summary>
		public byte Status {
			get { return _status; }
		}

		/// <summary>
		/// このイベントが存在する位置を取得します。
		/// </summary>
		public long Tick {
			get { return _tick; }
		}

		/// <summary>
		/// このイベントの名称を取得します。
		/// </summary>
		public string Name {
			get { return _name; }
		}

		/// <summary>
		/// このイベントがトラック終端を表すメタイベントであるかどうかを示す値を取得します。
		/// トラック終端を表すメタイベントである場合は true で、
		/// そうでない場合は false です。
		/// </summary>
		public virtual bool IsEndOfTrack {
			get { return false; }
		}

		internal static SmfEventBase LoadFrom(SmfEventBase prev, BinaryReaderEx reader, int relTick) {
			byte status;
			int nextData = reader.PeekChar();
			// A next byte of 0x80 or more is a status byte and is consumed. Otherwise the byte is
			// left for the event body and the previous event's status is reused; that fails with
			// ArgumentNullException when there is no previous event.
			if (nextData >= 0x80) {
				status = reader.ReadByte();
			} else {
				// ランニングステータス
				if (prev == null) {
					throw new ArgumentNullException("prev");
				}
				status = prev.Status;
			}

			long tick;
			// relTick is the delta from the previous event, so ticks accumulate: a previous tick
			// of 480 plus a delta of 120 gives 600. The first event's tick is its delta.
			if (prev == null) {
				tick = relTick;
			} else {
				tick = prev.Tick + relTick;
			}

			if (MidiEventBase.IsMidiEventStatusCode(status)) {
				return MidiEventBase.LoadFrom(status, tick, reader);
			}
			if (SystemExclusiveEvent.IsSystemExclusiveStatusCode(status)) {
				return SystemExclusiveEvent.LoadFrom(status, tick, reader);
			}
			if (MetaEventBase.IsMetaEventStatusCode(status)) {
				return MetaEventBase.LoadFrom(status, tick, reader);
			}

			// Statuses outside the three families, for example 0xF1, are rejected.
			throw new NotSupportedException(string.Format("ステータス値{0:X2}はサポートしていません。", status));
		}
	}
}
