/*
 * One stretch of constant tempo. It maps ticks from StartTick to EndTick onto microseconds
 * measured from tick 0. TickRanges builds these ranges in tick order and chains them by passing
 * each range's EndTime as the next range's StartTime.
 */
using System;
using System.Globalization;
using IxnoRa.SmfLibraries.Events.MetaEvents;

namespace IxnoRa.SmfLibraries {
	[Serializable]
	sealed internal class TickRange: IComparable<TickRange> {
		private readonly long _startTick;
		private readonly long _startTime;
		private readonly long _endTick;
		private readonly long _endTime;
		private readonly int  _tempo;
		private readonly int  _division;

		public TickRange(long startTick, long startTime, long endTick, int tempo, int division) {
			_startTick = startTick;
			_startTime = startTime;
			_endTick   = endTick;
			_tempo     = tempo;
			_division  = division;

			// When the product overflows, as it does for an EndTick of long.MaxValue with a tempo
			// such as 500000, EndTime becomes long.MaxValue.
			_endTime = GetTime(_endTick);
		}

		public long StartTick {
			get { return _startTick; }
		}

		public long StartTime {
			get { return _startTime; }
		}

		public long EndTick {
			get { return _endTick; }
		}

		public long EndTime {
			get { return _endTime; }
		}

		public int Tempo {
			get { return _tempo; }
		}

		public int Division {
			get { return _division; }
		}

		public bool IsIn(long tick) {
			return tick >= StartTick && tick <= EndTick;
		}

		/// <summary>
		/// Tempo is microseconds per quarter note and Division is ticks per quarter note. With
		/// tempo 500000, division 480 and StartTime 0, a tick 960 past StartTick maps to
		/// 960*500000/480 = 1000000 microseconds.
		/// </summary>
		public long GetTime(long tick) {
			try {
				long tickFromStart = checked(tick - StartTick);
				long diffTime = checked((tickFromStart * Tempo) / Division);
				return checked(StartTime + diffTime);
			} catch (OverflowException) {
				return long.MaxValue;
			}
		}

		#region IComparable<TickRange> メンバ

		/// <summary>
		/// Orders by StartTick only; a null other sorts before this range.
		/// </summary>
		public int CompareTo(TickRange other) {
			if (other == null) {
				return 1;
			}

			if (StartTick < other.StartTick) {
				return -1;
			}
			if (StartTick > other.StartTick) {
				return 1;
			}

			return 0;
		}

		#endregion

		/// <summary>
		/// Shows the tempo as quarter notes per minute (500000 gives 120) and each time as
		/// hours:minutes:seconds.hundredths, so 61230000 microseconds prints as 0:01:01.23.
		/// </summary>
		public override string ToString() {
			var culture = CultureInfo.CurrentCulture;
			return string.Format(
				culture,
				"4分音符 = {0}, From {1}:{2:D2}:{3:D2}.{4:D2} to {5}:{6:D2}:{7:D2}.{8:D2}",
				Math.Round(60000000.0 / this._tempo, 1),
				_startTime / (60L * 60 * 1000 * 1000),
				(_startTime / (60 * 1000 * 1000)) % 60,
				(_startTime / (1000 * 1000)) % 60,
				_startTime / 10 / 1000 % 100, // 小数部
				_endTime / (60L * 60 * 1000 * 1000),
				(_endTime / (60 * 1000 * 1000)) % 60,
				(_endTime / (1000 * 1000)) % 60,
				_endTime / 10 / 1000 % 100 // 小数部
			);
		}
	}
}
