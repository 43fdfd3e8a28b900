/*
 * Builds a file's TickRanges by collecting the tempo events a visit of the file reaches and
 * pairing them with the file's division. SmfFile calls ConvertToMicroSeconds once its tracks are
 * loaded.
 */
using System.Collections.Generic;
using IxnoRa.SmfLibraries.Events;
using IxnoRa.SmfLibraries.Events.MetaEvents;

namespace IxnoRa.SmfLibraries {
	static class TickToTimeConverter {
		public static TickRanges ConvertToMicroSeconds(SmfFile inputFile) {
            var visitor = new SetTempoVisitor();
		    var tempoEvents = visitor.GetTempoEvents(inputFile);
		    return new TickRanges(tempoEvents, inputFile.Division);
		}

		// テンポイベント一覧を取得するだけの訪問者
		private sealed class SetTempoVisitor : SmfEventVisitor {
			private List<SetTempoMetaEvent> _tempoEvents = new List<SetTempoMetaEvent>();

			public SetTempoMetaEvent[] GetTempoEvents(SmfFile file) {
				// Clearing first keeps results from an earlier call on the same visitor out of
				// this one.
				_tempoEvents.Clear();

				file.Accept(this);

				return _tempoEvents.ToArray();
			}

			public SetTempoMetaEvent[] GetTempoEvents(SmfTrack track) {
				_tempoEvents.Clear();

				track.Accept(this);

				return _tempoEvents.ToArray();
			}

			public override void Visit(SetTempoMetaEvent setTempoMetaEvent) {
				_tempoEvents.Add(setTempoMetaEvent);
			}
		}
	}
}
