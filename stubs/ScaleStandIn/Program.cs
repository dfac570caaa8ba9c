// Stand-in scale program: serves the protocol named on the command line and takes new values from standard input.
using System;
using System.Configuration;
using System.Globalization;

namespace ScaleStandIn
{
    public static class Program
    {
        /// <summary>
        /// ScaleStandIn.exe nci|ohaus|generic [--serial PORT]
        /// Listens on 127.0.0.1 at the port of the "Port" setting (or serves PORT), then reads lines:
        /// "weight 12.5", "unit lb", "stable", "unstable", "tare 1.5", "quit".
        /// </summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: ScaleStandIn.exe nci|ohaus|generic [--serial PORT]");
                return 1;
            }
            using (ScaleSimulator scale = new ScaleSimulator(args[0]))
            {
                if (args.Length > 2 && args[1] == "--serial")
                {
                    scale.StartSerial(args[2]);
                    Console.WriteLine("Scale stand-in ({0}) on {1}", args[0], args[2]);
                }
                else
                {
                    scale.Start(int.Parse(ConfigurationManager.AppSettings["Port"] ?? "7979", CultureInfo.InvariantCulture));
                    Console.WriteLine("Scale stand-in ({0}) on 127.0.0.1:{1}", args[0], scale.Port);
                }
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length == 0)
                        continue;
                    switch (words[0])
                    {
                        case "weight": scale.Gross = double.Parse(words[1], CultureInfo.InvariantCulture); break;
                        case "tare": scale.Tare = double.Parse(words[1], CultureInfo.InvariantCulture); break;
                        case "unit": scale.Unit = words[1]; break;
                        case "stable": scale.Stable = true; break;
                        case "unstable": scale.Stable = false; break;
                        case "quit": return 0;
                        default: Console.Error.WriteLine("unknown: " + line); break;
                    }
                }
            }
            return 0;
        }
    }
}
