using System;
using System.Diagnostics;

namespace Seagull.Scales
{
    /// <summary>
    /// The raw texts that a parse found for one weight kind, and any units error.
    /// </summary>
    public class ParsedWeightData
    {
        public string Weight { get; set; }
        public string Units { get; set; }
        public string Sign { get; set; }
        public string StabilityFlag { get; set; }
        public string WeightError { get; set; }
    }

    /// <summary>
    /// Raised by a protocol after each parsed reply, with the raw texts of each weight kind.
    /// </summary>
    public class DataParsedEventArgs : EventArgs
    {
        private readonly ParsedWeightData _weight = new ParsedWeightData();
        private readonly ParsedWeightData _netWeight = new ParsedWeightData();
        private readonly ParsedWeightData _grossWeight = new ParsedWeightData();
        private readonly ParsedWeightData _tareWeight = new ParsedWeightData();

        public ParsedWeightData Weight { get { return _weight; } }
        public ParsedWeightData NetWeight { get { return _netWeight; } }
        public ParsedWeightData GrossWeight { get { return _grossWeight; } }
        public ParsedWeightData TareWeight { get { return _tareWeight; } }
    }

    /// <summary>
    /// The trace source of the scale library (switch "Seagull.Scales" in the application's .config).
    /// </summary>
    public static class LogUtility
    {
        private static readonly TraceSource _traceSource = new TraceSource("Seagull.Scales", SourceLevels.Warning);

        public static TraceSource TraceSource { get { return _traceSource; } }
    }
}
