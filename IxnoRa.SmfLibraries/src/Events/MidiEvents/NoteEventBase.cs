/*
 * Shared base for key-based channel messages such as note off and polyphonic key pressure. It
 * stores the key and builds the display string from the subclass's event name and its second
 * value.
 */
namespace IxnoRa.SmfLibraries.Events.MidiEvents {
	/// <summary>
	/// “ノートオフ”または“ノートオン”メッセージを示すイベントを表します。
	/// </summary>
	public abstract class NoteEventBase: MidiEventBase {
		private readonly int    _key;
		private readonly string _toString;

		protected NoteEventBase(byte status, long tick, int key, int additionalValue, string eventName, string additionalName):
		base(status, tick, eventName) {
			_key = key;
			// The second value is only printed here; each subclass keeps its own copy of it for
			// its typed property.
			_toString = string.Format(
				"{0} (チャネル{1}, キー{2}, {3}{4})", eventName, status & 0x0F, key, additionalName, additionalValue);
		}

		/// <summary>
		/// このイベントのキー値を取得します。
		/// </summary>
		public int Key {
			get { return _key; }
		}

		/// <summary>
		/// 現在のオブジェクトを表す文字列を返します。
		/// </summary>
		public override string ToString() {
			return _toString;
		}
	}
}
