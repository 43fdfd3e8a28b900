/*
 * Converts each XML file named on the command line into an .ass file beside it. Tracks are
 * enumerated twice: first to collect their distinct numbers for the AssWriter constructor, then to
 * write each one.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;
namespace IxnoRa.XmlToAss {
	using IxnoRa.SmfLibraries;
	using IxnoRa.SmfToAssLibrary;
	using IxnoRa.SmfToAssLibrary.XmledTimings;
	class Program {
		static void Main(string[] args) {
			try {
				foreach (string fileName in args) {
					MainProcess(fileName);
				}
			} catch(Exception e) {
				// The first failing file stops all remaining files; ReadLine waits for Enter so
				// the error stays visible.
				Console.Error.WriteLine(e);
				Console.ReadLine();
			}
		}
		static void MainProcess(string fileName) {
			XmlDocument xmlDocument = new XmlDocument();
			// With no resolver, external DTDs and entities are not fetched during Load.
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(fileName);
			XmlIO xmlIO = new XmlIO(xmlDocument);
			List<int> trackNumbers = new List<int>();
			foreach (Track track in xmlIO) {
				if (!trackNumbers.Contains(track.Number)) {
					trackNumbers.Add(track.Number);
				}
			}
			using (AssWriter assWriter = new AssWriter(xmlIO.Ranges, Path.ChangeExtension(fileName, ".ass"), xmlIO.Options, trackNumbers.ToArray())) {
				foreach (Track track in xmlIO) {
					assWriter.WriteTrack(track);
				}
			}
		}
		
		
		
	}
}
