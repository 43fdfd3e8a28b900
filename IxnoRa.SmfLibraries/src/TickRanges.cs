/*
 * Turns a file's tempo events into ordered TickRange segments and maps any tick to elapsed
 * microseconds. The constructor sorts the events by tick, keeps only the last of any events that
 * share a tick, fills the span before the first event with a default tempo, and ends the last
 * segment at long.MaxValue. _startTicks holds each segment's StartTick at the same index as
 * _ranges, so GetTime can binary-search it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IxnoRa.SmfLibraries.Events.MetaEvents;
using IxnoRa.SmfLibraries.IO;

namespace IxnoRa.SmfLibraries {
	[Serializable]
	public sealed class TickRanges {
		private const int Tempo100 = 60 * 1000 * 1000 / 100; // 1分 / 100 = 4分音符1つあたり0.6秒

		private readonly long[]     _startTicks;
		private readonly TickRange[] _ranges;

		/// <summary>
		/// Sorts two parallel collections by their keys, moving each value together with its key.
		/// Both collections must have the same count and must support Clear and Add.
		/// </summary>
		private static void Sort<K, V>(ICollection<K> keys, ICollection<V> values) {
			K[] keyArray = new K[keys.Count];
			V[] valueArray = new V[values.Count];
			keys.CopyTo(keyArray, 0);
			values.CopyTo(valueArray, 0);

			// OrderByは安定ソートなので、同じキーの要素は元の順のまま残る
			int[] order = Enumerable.Range(0, keyArray.Length).OrderBy(i => keyArray[i]).ToArray();

			keys.Clear();
			foreach (int i in order) {
				keys.Add(keyArray[i]);
			}
			values.Clear();
			foreach (int i in order) {
				values.Add(valueArray[i]);
			}
		}

		/// <summary>
		/// Orders tempo events by tick, with nulls first.
		/// </summary>
		private sealed class SetTempoComparer : IComparer<SetTempoMetaEvent> {
			public static readonly SetTempoComparer Default = new SetTempoComparer();

			#region IComparer<IxnoRa.SmfLibraries.Events.MetaEvents.SetTempoMetaEvent> メンバ

			public int Compare(SetTempoMetaEvent x, SetTempoMetaEvent y) {
				if (object.ReferenceEquals(x, y)) {
					return 0;
				}
				if (object.ReferenceEquals(x, null)) {
					return -1;
				}
				if (object.ReferenceEquals(y, null)) {
					return 1;
				}

				if (x.Tick < y.Tick) {
					return -1;
				}
				if (x.Tick > y.Tick) {
					return 1;
				}
				return 0;
			}

			#endregion
		}

		/// <summary>
		/// Used by DeserializeFrom; the arrays are taken as they are, without sorting or checks.
		/// </summary>
		private TickRanges(long[] startTicks, TickRange[] ranges) {
			_startTicks = startTicks;
			_ranges = ranges;
		}

		public TickRanges(ICollection<SetTempoMetaEvent> collection, int division) {
			if (collection.Count == 0) {
				// テンポ設定なしの場合はテンポ100とする
				_startTicks = new[] { 0L };
				_ranges = new[] { new TickRange(0L, 0L, long.MaxValue, Tempo100, division) };
				return;
			}

			var tempoList = new List<SetTempoMetaEvent>(collection);
			var startList = new List<long>();
			foreach (var tempo in tempoList) {
				startList.Add(tempo.Tick);
			}
			Sort(startList, tempoList);

			for (int i = 0; i < startList.Count - 1; i++) {
				// テンポ変更が同時に2件あった場合、前のテンポは無視
				if (startList[i] == startList[i + 1]) {
					startList.RemoveAt(i);
					tempoList.RemoveAt(i);
					i--;
				}
			}

			var list = new List<TickRange>();

			long time = 0;
			_startTicks = startList.ToArray();
			// The leading 0 goes only into _startTicks, because the default range has no tempo
			// event. startList is then restored so that startList[i] still lines up with
			// tempoList[i].
			if (startList[0] != 0) {
				// 最初の1件が0でない場合、デフォルトテンポ
				startList.Insert(0, 0L);
				_startTicks = startList.ToArray();
				startList.RemoveAt(0);

				var defaultRange = new TickRange(0L, 0L, startList[0], Tempo100, division);
				list.Add(defaultRange);
				time = defaultRange.EndTime;
			}
			// This end marker gives the last tempo range an end tick of long.MaxValue and ensures
			// startList[i + 1] exists in the loop below.
			startList.Add(long.MaxValue);

			for (int i = 0; i < tempoList.Count; i++) {
				var range = new TickRange(startList[i], time, startList[i + 1], tempoList[i].Tempo, division);
				list.Add(range);

				time = range.EndTime; // i++したら前のやつのEndTimeが次のスタートのTimeになる
			}

			_ranges = list.ToArray();
		}

		public long GetTime(long tick) {
			// When the tick is not found, the complement is the index of the first larger start,
			// and subtracting one selects the range that began before it. Starts 0 and 960 with
			// tick 500 give ~1, so index 0.
			int index = Array.BinarySearch(_startTicks, tick);
			if (index < 0) {
				index = ~index - 1;
			}

			return _ranges[index].GetTime(tick);
		}

		public void SerializeTo(Stream stream) {
			// Disposing the writer disposes only the NoCloseStream, so the caller's stream stays
			// open for further use.
			using (var writer = new BinaryWriter(new NoCloseStream(stream))) {
				writer.Write(_startTicks.Length);
				foreach (long startTick in _startTicks) {
					writer.Write(startTick);
				}
				writer.Write(_ranges.Length);
				foreach (var range in _ranges) {
					writer.Write(range.StartTick);
					writer.Write(range.StartTime);
					writer.Write(range.EndTick);
					writer.Write(range.Tempo);
					// EndTime is not written, because the TickRange constructor recomputes it from
					// EndTick.
					writer.Write(range.Division);
				}
				writer.Flush();
			}
		}

		public static TickRanges DeserializeFrom(Stream stream) {
			using (var reader = new BinaryReader(new NoCloseStream(stream))) {
				var startTicks = new long[reader.ReadInt32()];
				for (int i = 0; i < startTicks.Length; i++) {
					startTicks[i] = reader.ReadInt64();
				}
				var ranges = new TickRange[reader.ReadInt32()];
				for (int i = 0; i < ranges.Length; i++) {
					long startTick = reader.ReadInt64();
					long startTime = reader.ReadInt64();
					long endTick   = reader.ReadInt64();
					int  tempo     = reader.ReadInt32();
					int  division  = reader.ReadInt32();
					ranges[i] = new TickRange(startTick, startTime, endTick, tempo, division);
				}
				return new TickRanges(startTicks, ranges);
			}
		}
	}
}
