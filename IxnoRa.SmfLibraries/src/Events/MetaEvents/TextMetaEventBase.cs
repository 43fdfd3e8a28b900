/*
 * Shared base for meta events whose payload is text. The bytes are decoded once, at construction,
 * with Encoding.Default, so the resulting string depends on the platform's default encoding.
 */
using System.Text;
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries.Events.MetaEvents {
	public abstract class TextMetaEventBase: MetaEventBase {
		private readonly string _text;

		protected TextMetaEventBase(long tick, string name, byte eventType, byte[] data):
		base(tick, name, eventType) {
			_text = Encoding.Default.GetString(data);
		}

		/// <summary>
		/// このメタイベントが格納する文字列を取得します。
		/// </summary>
		public string Text {
			get { return _text; }
		}
	}
}
