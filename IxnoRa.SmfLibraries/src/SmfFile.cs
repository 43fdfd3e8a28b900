/*
 * Loads a Standard MIDI File from a stream in the constructor. It checks the header chunk, reads
 * the format, track count and division, and builds one SmfTrack per declared track from the same
 * reader. Only formats 0 and 1 are accepted. The tick-to-time table is built last, after every
 * track is loaded, because TickToTimeConverter visits this file's events to find the tempo
 * changes.
 */
using System;
using System.IO;
using IxnoRa.SmfLibraries.Events;
using IxnoRa.SmfLibraries.Events.MetaEvents;
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries {
	public class SmfFile {
		private readonly int _format;
		private readonly SmfTrack[] _tracks;
		private readonly int _division;

		private readonly TickRanges _ranges;

		/// <summary>
		/// 指定されたストリームからSMFファイルを読み込んで初期化を行います。
		/// </summary>
		/// <param name="inputStream">SMFファイルが格納されたストリーム</param>
		public SmfFile(Stream inputStream) {
			if (inputStream == null) {
				throw new ArgumentNullException("inputStream");
			}
			if (!inputStream.CanRead) {
				throw new ArgumentException("inputStreamから読み込めません。", "inputStream");
			}

			using (var reader = new BinaryReaderEx(inputStream, BinaryReaderEx.Latin1)) {
				// ヘッダ情報
				var id = reader.ReadStringAsLatin1(4);
				if (id != "MThd") {
					throw new NotSupportedException("ヘッダ情報が不正です。");
				}
				// The header length field must be exactly 6; a longer header is rejected, not
				// skipped.
				if (reader.ReadBigEndianInt32() != 6) {
					throw new NotSupportedException("ヘッダサイズが6でないファイルには対応していません。");
				}

				_format = reader.ReadBigEndianInt16();
				// Values above 2 are unknown and 2 is recognised but not supported, so both paths
				// stop the load with NotSupportedException.
				if (_format < 0 || _format > 2) {
					throw new NotSupportedException(string.Format("フォーマット{0}は未知のフォーマットです。", _format));
				}
				if (_format == 2) {
					throw new NotSupportedException("フォーマット2には対応していません。");
				}

				int tracks = reader.ReadBigEndianInt16();
				// Division is kept as read; TickRange.GetTime later uses it as the
				// ticks-per-quarter-note divisor.
				_division = reader.ReadBigEndianInt16();

				// トラック情報
				_tracks = new SmfTrack[tracks];
				for (int i = 0; i < tracks; i++) {
					_tracks[i] = new SmfTrack(reader, i);
				}
			}

			_ranges = TickToTimeConverter.ConvertToMicroSeconds(this);
        }

		/// <summary>
		/// フォーマット
		/// </summary>
		/// <remarks>
		/// 0: 1つのトラックのみ<br />
		/// 1: 複数のトラック<br />
		/// 2: 独立した複数のトラック
		/// </remarks>
		public int Format {
			get { return _format; }
		}

		/// <summary>
		/// tick分解能
		/// </summary>
		public int Division {
			get { return _division; }
		}

		/// <summary>
		/// トラック数
		/// </summary>
		public int Count {
			get { return _tracks.Length; }
		}

		/// <summary>
		/// 各トラックを表す <see cref="IxnoRa.SmfLibraries.SmfTrack" />
		/// オブジェクトの配列を取得します。
		/// </summary>
		public SmfTrack[] Tracks {
			get { return _tracks; }
		}

		/// <summary>
		/// 指定された訪問者がこのファイル内のすべてのイベント対して実行できるようにします。
		/// </summary>
		/// <param name="visitor">このファイルを訪問するオブジェクト</param>
		public void Accept(ISmfEventVisitor visitor) {
			// A null visitor is ignored instead of throwing.
			if (visitor != null) {
				visitor.Visit(this);
			}
		}

        public TickRanges Ranges
		{
			get { return this._ranges; }
		}

    }
}
