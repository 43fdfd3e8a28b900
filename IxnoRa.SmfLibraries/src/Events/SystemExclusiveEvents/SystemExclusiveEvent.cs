/*
 * Represents a system exclusive event with status 0xF0 or 0xF7. LoadFrom reads a variable-length
 * byte count and then exactly that many bytes, which it keeps as Data.
 */
using System;
using System.IO;
using IxnoRa.SmfLibraries.Events.MetaEvents;
using IxnoRa.SmfLibraries.Events.MidiEvents;
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.SystemExclusiveEvents {
	public sealed class SystemExclusiveEvent : SmfEventBase {
		private readonly byte[] _data;

		private SystemExclusiveEvent(byte status, long tick, byte[] data):
		base(status, tick, "システム・エクスルーシブ・メッセージ") {
			_data = data;
		}

		/// <summary>
		/// Returns the stored array itself, so any change made through it is seen by everything
		/// holding this event.
		/// </summary>
		public byte[] Data {
			get { return _data; }
		}

		public override string ToString() {
			return "システム・エクスルーシブ・メッセージ";
		}

		public override void Accept(ISmfEventVisitor visitor) {
			visitor.Visit(this);
		}

		internal static bool IsSystemExclusiveStatusCode(byte status) {
			return status == 0xF0 || status == 0xF7;
		}

		internal static SystemExclusiveEvent LoadFrom(byte status, long tick, BinaryReaderEx reader) {
			if (!IsSystemExclusiveStatusCode(status)) {
				throw new ArgumentException("システム・エクスルーシブ・メッセージとして有効なステータス値は0xF0か0xF7です。", "status");
			}

			int length = reader.Read7BitEncodedBigEndianInt();
			byte[] data = reader.ReadBytes(length);

			// A read shorter than the declared length raises EndOfStreamException.
			if (data.Length != length) {
				throw new EndOfStreamException();
			}

			return new SystemExclusiveEvent(status, tick, data);
		}
	}
}
