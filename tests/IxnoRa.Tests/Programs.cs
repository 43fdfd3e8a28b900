/*
 * Runs a program's entry point through reflection with the console's output, error and input
 * replaced by in-memory writers and an empty reader, and returns what the program printed. Also
 * makes a fresh temporary folder for each test. It defines the "Console" xUnit collection, which
 * keeps tests that swap the process-wide console from running at the same time as other tests.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

namespace IxnoRa.Tests
{
    /// <summary>
    /// Runs a program's own entry point with the console swapped; stdin is empty, so the
    /// ReadLine after an error returns at once.
    /// </summary>
    static class Programs
    {
        public static string Run(string assemblyName, params string[] args)
        {
            string error;
            return Run(assemblyName, out error, args);
        }

        public static string Run(string assemblyName, out string error, params string[] args)
        {
            // The console streams are saved first so the finally block can put them back.
            TextWriter output = Console.Out;
            TextWriter errorOutput = Console.Error;
            TextReader input = Console.In;
            StringWriter outWriter = new StringWriter();
            StringWriter errorWriter = new StringWriter();
            try
            {
                Console.SetOut(outWriter);
                Console.SetError(errorWriter);
                Console.SetIn(new StringReader(string.Empty));
                // The args array is wrapped as the single element of the parameter array, matching
                // an entry point that takes string[].
                Assembly.Load(assemblyName).EntryPoint.Invoke(null, new object[] { args });
            }
            finally
            {
                // The streams are restored even when the entry point throws. Reflection wraps that
                // exception in a TargetInvocationException, and it leaves this method.
                Console.SetOut(output);
                Console.SetError(errorOutput);
                Console.SetIn(input);
            }
            // Printed text is returned only when the entry point finished without throwing.
            error = errorWriter.ToString();
            return outWriter.ToString();
        }

        public static string TempFolder()
        {
            // A new GUID in "N" format, 32 hex digits, gives each call its own folder.
            string folder = Path.Combine(Path.GetTempPath(), "ixnora-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }

    /// <summary>
    /// DisableParallelization keeps this collection from running alongside any other collection,
    /// which matters because Console.SetOut and the other setters change state shared by the whole
    /// process.
    /// </summary>
    [CollectionDefinition("Console", DisableParallelization = true)]
    public class ConsoleCollection
    {
    }
}
