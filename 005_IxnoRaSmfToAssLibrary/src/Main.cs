using System.IO;
using System.Security.Permissions;

using IxnoRa.SmfLibraries;

namespace IxnoRa.SmfToAssLibrary
{
    using TimedLyrics;

    /// <summary>
    /// Entry points that read a standard MIDI file and build its timed lyrics.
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
            // OpenWrite does not truncate, so bytes of a longer existing file past what is written
            // would remain.
            using ( Stream inputStream = inputFile.OpenRead() )
            using ( Stream outputStream = outputFile.OpenWrite() )
            {
                Process( inputStream, outputStream );
            }
        }

        /// <summary>
        /// The timed lyrics are built here, but nothing is written to outputStream.
        /// </summary>
        public static void Process( Stream inputStream, Stream outputStream )
        {
            SmfFile smfFile = new SmfFile( inputStream );

            TimedLyricPerFile timedLyrics = TimedLyricPerFile.Create( smfFile );
        }
    }
}
