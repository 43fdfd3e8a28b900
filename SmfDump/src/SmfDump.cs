using System;
using System.IO;
using IxnoRa.SmfLibraries;
using IxnoRa.SmfLibraries.Events;
using IxnoRa.SmfLibraries.Events.MetaEvents;

namespace SmfDump
{
    class Program
    {
        static void Main(string[] args)
        {
            // One visitor and its writer are reused for every file named on the command line.
            Visitor visitor = new Visitor(Console.Out);
            foreach (string file in args)
            {
                visitor.Show(new FileInfo(file));
                Console.WriteLine();
            }
        }
    }

    class Visitor : SmfEventVisitor
    {
        private readonly TextWriter _writer;

        public Visitor(TextWriter writer)
        {
            _writer = writer;
        }

        public void Show(FileInfo file)
        {
            //アーカイブの読み込み
            SmfFile smfFile;
            // The stream is disposed as soon as SmfFile is constructed, before any track or event
            // is read from smfFile.
            using (Stream stream = file.OpenRead())
            {
                smfFile = new SmfFile(stream);
            }

            _writer.WriteLine("{0}", file.FullName);
            _writer.WriteLine("  :  Format{0}, {1} track(s), division {2}", smfFile.Format, smfFile.Count, smfFile.Division);

            //全Track走査
            foreach (SmfTrack track in smfFile.Tracks)
            {
                _writer.WriteLine("  Track No.{0}", track.TrackNumber);
                foreach (SmfEventBase smfEvent in track.Events)
                {
                    // GetTime's result is divided by 1000 before it fills the ms column, so a
                    // value of 250000 prints as 250.
                    _writer.WriteLine("    {0} ({1}ms) : {2}", smfEvent.Tick, smfFile.Ranges.GetTime(smfEvent.Tick)/1000, smfEvent);
                    // Accept dispatches back to the matching Visit overload on this visitor.
                    smfEvent.Accept(this);
                }
            }
        }

        /// <summary>
        /// The empty body means unknown meta events print nothing beyond their event line.
        /// </summary>
        public override void Visit(UnknownMetaEvent unknownMetaEvent)
        {
            // ignored
        }
    }
}
