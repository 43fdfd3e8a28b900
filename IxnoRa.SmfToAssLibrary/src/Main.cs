using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;

using IxnoRa.SmfLibraries;
using IxnoRa.Utilities;

namespace IxnoRa.SmfToAssLibrary
{
    using TimedLyrics;
    using XmledTimings;

    /// <summary>
    /// Entry points that read a standard MIDI file and write its timed lyrics as an ASS script.
    /// </summary>
    public static class Main
    {
        [FileIOPermission( SecurityAction.Demand )]
        public static void Process( string inputFileName, string outputFileName )
        {
            Process(
                new FileInfo( inputFileName ),
                new FileInfo( outputFileName )
                );
        }

        /// <summary>
        /// Both streams are disposed even when reading throws.
        /// </summary>
        public static void Process( FileInfo inputFile, FileInfo outputFile )
        {
            using ( Stream inputStream = inputFile.OpenRead() )
            using ( Stream outputStream = outputFile.Create() )
            {
                Process( inputStream, outputStream );
            }
        }

        /// <summary>
        /// Each track with lyrics becomes one line of one unit a syllable; tracks are numbered
        /// from 1. Disposing the writer closes outputStream.
        /// </summary>
        public static void Process( Stream inputStream, Stream outputStream )
        {
            SmfFile smfFile = new SmfFile( inputStream );

            TimedLyricPerFile timedLyrics = TimedLyricPerFile.Create( smfFile );

            List<int> trackNumbers = new List<int>();
            for ( int i = 0; i < timedLyrics.Count; i++ )
                if ( timedLyrics[i].Count > 0 )
                    trackNumbers.Add( i + 1 );

            using ( AssWriter assWriter = new AssWriter( smfFile.Ranges, outputStream, trackNumbers.ToArray() ) )
            {
                foreach ( int trackNumber in trackNumbers )
                {
                    List<Pair<string, List<TimedLyric>>> units = new List<Pair<string, List<TimedLyric>>>();
                    foreach ( TimedLyric timedLyric in timedLyrics[trackNumber - 1] )
                        units.Add( new Pair<string, List<TimedLyric>>( timedLyric.Lyric, new List<TimedLyric> { timedLyric } ) );

                    assWriter.WriteTrack( new Track( trackNumber, units ) );
                }
            }
        }
    }
}
