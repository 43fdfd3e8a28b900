/*
 * Reads each file named on the command line as an SmfFile and aligns the timed lyric syllables in
 * each of its tracks with a plain-text lyric file beside it. For each track with timed lyrics, it
 * dumps the raw timings to a text file. It then diffs the lyric text character by character
 * against the timed syllables and turns the diff into text pieces, each paired with the timings it
 * should use. Matched runs give each piece exactly one timing, while unmatched text shares out the
 * unmatched timings by its letter and digit counts. Every finished track goes both to an AssWriter
 * writing the .ass file and to an XmlIO document saved as .xml, and options from an existing .xml
 * of that name carry over into the new one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using IxnoRa.SmfLibraries;
using IxnoRa.SmfToAssLibrary;
using IxnoRa.SmfToAssLibrary.TimedLyrics;
using IxnoRa.SmfToAssLibrary.XmledTimings;
using IxnoRa.Utilities;

namespace IxnoRa.SmfToAss
{
    static class Program
    {
        /// <summary>
        /// Processes each argument as a file path in order. The single try around the loop means
        /// the first exception stops all remaining files; after printing the exception, the program
        /// waits for a line of input before exiting.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            try
            {
                foreach (string fileName in args)
                {
                    MainProcess(fileName);
                }
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e);
                Console.ReadLine();
            }
        }

        /// <summary>
        /// Handles one input file end to end. Track numbers are gathered in a first pass because
        /// AssWriter takes them in its constructor, before any track is written, and the .xml is
        /// saved only after the writer has been disposed.
        /// </summary>
        private static void MainProcess(string fileName)
        {
            FileInfo fileInfo = new FileInfo(fileName);
            Console.WriteLine("\"{0}\"を処理しています。", fileInfo.FullName);

            SmfFile smfFile;
            TimedLyricPerFile timedLyrics;
            // The stream is needed only while parsing, so both the SmfFile and its timed lyrics
            // are built before it closes.
            using (Stream stream = fileInfo.OpenRead())
            {
                smfFile = new SmfFile(stream);
                timedLyrics = TimedLyricPerFile.Create(smfFile);
            }
            // Only Options are taken from a previous .xml, so the tracks saved at the end are just
            // the ones added in the loop below.
            XmlIO io = new XmlIO(smfFile.Ranges);
            FileInfo xmlInfo = new FileInfo(Path.ChangeExtension(fileInfo.FullName, ".xml"));
            if (xmlInfo.Exists)
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(xmlInfo.FullName);
                XmlIO previousIo = new XmlIO(doc);
                io.Options = previousIo.Options;
            }
            FileInfo assInfo = new FileInfo(Path.ChangeExtension(fileInfo.FullName, ".ass"));

            // Collects 1-based numbers of tracks with at least one timed lyric; for example,
            // lyrics only in indices 0 and 2 give {1, 3}. A track whose lyric file turns out to be
            // missing is still listed.
            List<int> targetTrackNumbers = new List<int>();
            for (int trackNumber = 0; trackNumber < timedLyrics.Count; ++trackNumber)
            {
                if (timedLyrics[trackNumber].Count > 0)
                {
                    targetTrackNumbers.Add(trackNumber + 1);
                }
            }

            using (AssWriter assWriter = new AssWriter(smfFile.Ranges, assInfo.Create(), io.Options, targetTrackNumbers.ToArray()))
            {
                for (int trackNumber = 0; trackNumber < timedLyrics.Count; ++trackNumber)
                {
                    Console.WriteLine("\tトラック{0}を処理中...", trackNumber + 1);
                    TimedLyricPerTrack track = timedLyrics[trackNumber];
                    if (track.Count > 0)
                    {
                        // The timing dump is written before the lyric file is looked up, so it is
                        // produced even for a track that is then skipped.
                        WriteTimingText(fileInfo, smfFile, trackNumber, track);

                        // The lyric file is sought beside the input with a two-digit, 1-based
                        // track number; for example, song.mid track 3 gives song.03.txt, and track
                        // 100 gives song.100.txt.
                        string lyricFileName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1:D2}.txt", Path.GetFileNameWithoutExtension(fileInfo.FullName), trackNumber + 1);
                        FileInfo lyricInfo = new FileInfo(Path.Combine(fileInfo.Directory.FullName, lyricFileName));
                        if (!lyricInfo.Exists)
                        {
                            Console.WriteLine("\t\t→対応する歌詞ファイルがみつかりません。");
                            continue;
                        }

                        string lyricText;
                        // A byte order mark, if present, picks the encoding; otherwise the system
                        // default is used. ReadLine accepts \r\n, \r and \n, and each line is
                        // re-joined with a single \n, the last line included, so later code only
                        // ever sees \n.
                        using (StreamReader sr = new StreamReader(lyricInfo.OpenRead(), System.Text.Encoding.Default, true))
                        {
                            System.Text.StringBuilder sb = new System.Text.StringBuilder();
                            string line;
                            while ((line = sr.ReadLine()) != null)
                            {
                                sb.AppendFormat("{0}\n", line);
                            }
                            lyricText = sb.ToString();
                        }

                        // Flattens the track into one entry per character, pairing it with its
                        // TimedLyric and its index in Lyric, so the diff aligns single characters
                        // while each still knows its timing.
                        var timingCharList = new List<Pair<TimedLyric, int>>();
                        foreach (TimedLyric timing in track)
                        {
                            for (int letterIndex = 0; letterIndex < timing.Lyric.Length; ++letterIndex)
                            {
                                timingCharList.Add(new Pair<TimedLyric, int>(timing, letterIndex));
                            }
                        }

                        Console.WriteLine("\t\t比較中...");
                        // Lyric-file characters form the X side and timed characters the Y side;
                        // letter case is ignored through UpperCaseEqualityComparer.
                        DiffResult<char, Pair<TimedLyric, int>> result = Diff.Compare(
                            lyricText.ToCharArray(),
                            timingCharList,
                            UpperCaseEqualityComparer.Default,
                            DiffOptions.IncludeEquals);

                        Console.WriteLine("\t\t対応を設定中...");
                        List<Pair<string, List<TimedLyric>>> correspondingParts = DiffResultToTimedStrings(result);

                        Console.WriteLine("\t\t出力中...");
                        // The same Track object goes to both the ASS writer and the XML document.
                        Track xmledTrack = new Track(trackNumber + 1, correspondingParts);
                        assWriter.WriteTrack(xmledTrack);
                        io.AddTrack(xmledTrack);
                    }
                }
            }
            io.GetDocument().Save(Path.ChangeExtension(fileInfo.FullName, ".xml"));
        }

        /// <summary>
        /// Walks the diff nodes in order, appending to one shared list, so the result follows the
        /// lyric text with each piece paired to its timings.
        /// </summary>
        private static List<Pair<string, List<TimedLyric>>> DiffResultToTimedStrings(DiffResult<char, Pair<TimedLyric, int>> result)
        {
            List<Pair<string, List<TimedLyric>>> timings = new List<Pair<string, List<TimedLyric>>>();
            foreach (DiffResultNode<char, Pair<TimedLyric, int>> node in result)
            {
                if (node.IsMatch)
                {
                    ProcessMatched(timings, node);
                }
                else
                {
                    ProcessNotMatched(timings, node);
                }
            }
            return timings;
        }

        /// <summary>
        /// X and Y are indexed together, so a matched run must hold as many lyric characters as
        /// timed ones. Consecutive characters that matched the same TimedLyric merge into one piece
        /// with that single timing, and the text comes from the lyric file, so its casing wins.
        /// Example: "kara" against timings "KA" and "RA" gives ("ka", [KA]) and ("ra", [RA]); an
        /// empty run adds nothing.
        /// </summary>
        private static void ProcessMatched(List<Pair<string, List<TimedLyric>>> timings, DiffResultNode<char, Pair<TimedLyric, int>> node)
        {
            TimedLyric previousTiming = null;
            System.Text.StringBuilder previousText = new System.Text.StringBuilder();
            for (int index = 0; index < node.X.Count; ++index)
            {
                // A change of timing closes the gathered text; the length check stops the first
                // character, when previousTiming is still null, from emitting an empty piece.
                if (previousTiming != node.Y[index].First && previousText.Length > 0)
                {
                    List<TimedLyric> list = new List<TimedLyric>();
                    list.Add(previousTiming);
                    timings.Add(new Pair<string, List<TimedLyric>>(previousText.ToString(), list));
                    previousText.Remove(0, previousText.Length);
                }
                previousTiming = node.Y[index].First;
                previousText.Append(node.X[index]);
            }
            if (previousTiming != null && previousText.Length > 0)
            {
                List<TimedLyric> list = new List<TimedLyric>();
                list.Add(previousTiming);
                timings.Add(new Pair<string, List<TimedLyric>>(previousText.ToString(), list));
            }
        }

        /// <summary>
        /// Here the lyric text and the timed syllables disagree, so the run's timings are shared
        /// out across the text. The text is cut at newlines, then into letter/digit runs and other
        /// runs, each weighted by its letter count, with 0 for spaces, punctuation and newlines.
        /// Example: "ab, c" with three distinct timings gives weights 2, 0, 1 and shares 2, 0, 1,
        /// so ", " gets an empty list. When X is empty no piece is added and its timings are
        /// dropped.
        /// </summary>
        private static void ProcessNotMatched(List<Pair<string, List<TimedLyric>>> timings, DiffResultNode<char, Pair<TimedLyric, int>> node)
        {
            string notMatchedText = new string(node.X.ToArray());
            List<string> lineSplitted = SeparateByNewLine(notMatchedText);
            List<Pair<string, int>> letterSplitted = SeparateByLetterOrDigits(lineSplitted);

            string[] parts = letterSplitted.ConvertAll(delegate(Pair<string, int> pair)
            {
                return pair.First;
            }).ToArray();
            int[] countList = letterSplitted.ConvertAll(delegate(Pair<string, int> pair)
            {
                return pair.Second;
            }).ToArray();

            List<TimedLyric> timingList = new List<TimedLyric>();
            TimedLyric previous = null;
            // Only adjacent repeats are merged, which is enough because each timing's characters
            // are consecutive in the flattened list built in MainProcess.
            foreach (Pair<TimedLyric, int> pair in node.Y)
            {
                if (previous != pair.First)
                {
                    previous = pair.First;
                    timingList.Add(previous);
                }
            }

            int[] timingCounts = SplitToDivisions(timingList.Count, countList);
            int targetIndex = 0;
            for (int currentIndex = 0; currentIndex < parts.Length; ++currentIndex)
            {
                List<TimedLyric> list = new List<TimedLyric>();
                // The targetIndex bound keeps the loop inside timingList even if the shares add up
                // to more than it holds.
                for (int divCount = 0; divCount < timingCounts[currentIndex] && targetIndex < timingList.Count; ++divCount, ++targetIndex)
                {
                    list.Add(timingList[targetIndex]);
                }
                timings.Add(new Pair<string, List<TimedLyric>>(parts[currentIndex], list));
            }
        }

        /// <summary>
        /// Returns each run with its weight: its length for a letter/digit run, 0 otherwise.
        /// Example: "ab, c" gives ("ab", 2), (", ", 0), ("c", 1), and the part "\n" gives ("\n",
        /// 0). State resets per line, so runs never span lines.
        /// </summary>
        private static List<Pair<string, int>> SeparateByLetterOrDigits(List<string> lineSplitted)
        {
            List<Pair<string, int>> parts = new List<Pair<string, int>>();
            foreach (string line in lineSplitted)
            {
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                // Starting as false lets a leading non-letter run simply accumulate; a leading
                // letter flips the mode while sb is still empty, so no empty run is emitted.
                bool isPrevLetter = false;
                foreach (char ch in line)
                {
                    if (isPrevLetter != char.IsLetterOrDigit(ch))
                    {
                        if (sb.Length > 0)
                        {
                            int count;
                            if (isPrevLetter)
                            {
                                count = sb.Length;
                            }
                            else
                            {
                                count = 0;
                            }
                            parts.Add(new Pair<string, int>(sb.ToString(), count));
                        }
                        isPrevLetter = char.IsLetterOrDigit(ch);
                        sb.Remove(0, sb.Length);
                    }
                    sb.Append(ch);
                }
                if (sb.Length > 0)
                {
                    int count;
                    if (isPrevLetter)
                    {
                        count = sb.Length;
                    }
                    else
                    {
                        count = 0;
                    }
                    parts.Add(new Pair<string, int>(sb.ToString(), count));
                }
            }
            return parts;
        }

        /// <summary>
        /// Keeps every newline as its own "\n" entry and skips empty text between newlines;
        /// "ab\n\ncd" gives "ab", "\n", "\n", "cd", and an empty string gives an empty list.
        /// </summary>
        private static List<string> SeparateByNewLine(string targetString)
        {
            List<string> lineSplitted = new List<string>();
            int startIndex = 0;
            int indexOfNewLine = targetString.IndexOf('\n');
            while (indexOfNewLine != -1)
            {
                if (startIndex != indexOfNewLine)
                {
                    lineSplitted.Add(targetString.Substring(startIndex, indexOfNewLine - startIndex));
                }
                lineSplitted.Add("\n");
                startIndex = indexOfNewLine + 1;
                indexOfNewLine = targetString.IndexOf('\n', startIndex);
            }
            if (startIndex != targetString.Length)
            {
                lineSplitted.Add(targetString.Substring(startIndex));
            }
            return lineSplitted;
        }

        #region UpperCase等長対応
        /// <summary>
        /// Compares a lyric-file character with the character at index Second of the paired
        /// timing's Lyric, equal either exactly or after invariant upper-casing, so 'a' matches
        /// 'A'.
        /// </summary>
        sealed class UpperCaseEqualityComparer : TwoTypesEqualityComparer<char, Pair<TimedLyric, int>>
        {
            public readonly static UpperCaseEqualityComparer Default = new UpperCaseEqualityComparer();
            public override bool Equals(char lhs, Pair<TimedLyric, int> rhs)
            {
                char rhsChar = rhs.First.Lyric[rhs.Second];
                return lhs == rhsChar || char.ToUpperInvariant(lhs) == char.ToUpperInvariant(rhsChar);
            }
        }
        #endregion

        #region タイミング分割
        /// <summary>
        /// Shares total among slots by ratio. Each slot first gets its rounded-up share; while the
        /// sum is too large, one unit comes off the slot with the largest excess, which is how far
        /// its share was rounded up, scaled by ratioTotal, with ties going to the later index.
        /// Slots at 1 get int.MinValue so they are cut last. Example: total 4, ratios [1, 1, 1]
        /// give 2, 2, 2 with excess 2 each; index 2 then index 1 drop to 1, giving [2, 1, 1].
        /// </summary>
        private static int[] SplitToDivisions(int total, int[] ratios)
        {
            int ratioTotal = 0;
            foreach (int ratio in ratios)
            {
                ratioTotal += ratio;
            }
            int[] results = new int[ratios.Length];
            if (ratioTotal == 0)
            {
                return results;
            }
            int[] excessScore = new int[ratios.Length];
            int count = 0;
            for (int index = 0; index < ratios.Length; ++index)
            {
                // Integer ceiling of total * ratio / ratioTotal; a ratio of 0 always gives 0.
                results[index] = (total * ratios[index] + ratioTotal - 1) / ratioTotal;
                if (results[index] == 1)
                {
                    excessScore[index] = int.MinValue;
                }
                else
                {
                    excessScore[index] = results[index] * ratioTotal - total * ratios[index];
                }
                count += results[index];
            }
            while (count > total)
            {
                int selectedIndex = 0;
                for (int compIndex = 1; compIndex < results.Length; ++compIndex)
                {
                    if (excessScore[compIndex] >= excessScore[selectedIndex])
                    {
                        selectedIndex = compIndex;
                    }
                }
                --results[selectedIndex];
                if (results[selectedIndex] == 1)
                {
                    excessScore[selectedIndex] = int.MinValue;
                }
                else
                {
                    excessScore[selectedIndex] -= ratioTotal;
                }
                --count;
            }
            return results;
        }
        #endregion

        private static double GetRatio(DiffResult<char, Pair<TimedLyric, int>> result)
        {
            return result.Ratio;
        }

        /// <summary>
        /// Overwrites name.NN.Timing.txt beside the input in UTF-8 with one line per timed
        /// syllable: start - end (length) : lyric.
        /// </summary>
        private static void WriteTimingText(FileInfo file, SmfFile smfFile, int trackNumber, TimedLyricPerTrack track)
        {
            string timingFileName = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0}.{1:D2}.Timing.txt", Path.GetFileNameWithoutExtension(file.FullName), trackNumber + 1);
            FileInfo timingFile = new FileInfo(Path.Combine(file.Directory.FullName, timingFileName));
            using (TextWriter tw = new StreamWriter(timingFile.Create(), System.Text.Encoding.UTF8))
            {
                foreach (TimedLyric timing in track)
                {
                    // GetTime yields microseconds; dividing by 10000 gives hundredths of
                    // a second. Start is rounded down and end up so each span covers the whole
                    // syllable.
                    long startTime = smfFile.Ranges.GetTime(timing.StartTime) / 10000;
                    // For example, 1234567 gives a start of 123 but an end of (1234567 + 9999) /
                    // 10000 = 124.
                    long endTime = (smfFile.Ranges.GetTime(timing.EndTime) + 9999) / 10000;
                    long length = endTime - startTime;
                    // With times in hundredths, 372345 gives 372345 / 100 = 3723 s, so hours 1,
                    // minutes 62 % 60 = 2, seconds 3 and 45 hundredths, printed as 1:02:03.45; the
                    // length is right-aligned in three columns.
                    tw.WriteLine("{0}:{1:D2}:{2:D2}.{3:D2} - {4}:{5:D2}:{6:D2}.{7:D2} ({8,3}) : {9}",
                        startTime / 100 / 60 / 60,
                        startTime / 100 / 60 % 60,
                        startTime / 100 % 60,
                        startTime % 100,
                        endTime / 100 / 60 / 60,
                        endTime / 100 / 60 % 60,
                        endTime / 100 % 60,
                        endTime % 100,
                        length,
                        timing.Lyric);
                }
            }
        }
    }
}
