using System;
using System.Diagnostics;
using com.sap.nw.nwbc.translation.api;

namespace example
{
    /// <summary>
    /// Usage: dotnet run --project example -- language codeKey [replacement ...]
    /// Loads the texts of the language and prints the text of the id with that code key.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("Usage: example <language> <code key> [replacement ...]");
                return 1;
            }

            Trace.Listeners.Add(new ConsoleTraceListener());
            Translation.Refilled += () => Console.WriteLine("Loaded language: " + Translation.CurrentLanguage);
            Translation.Refill_F(args[0]);

            var id = NwbcTextID.Get(args[1]);
            if (id == null)
            {
                Console.Error.WriteLine("Unknown code key: " + args[1]);
                return 1;
            }

            Console.WriteLine(Translation.Get(id, args[2..]));
            return 0;
        }
    }
}
