/*
 * Declares a scale protocol as data plus parsers: the byte commands sent to a scale, the regex
 * patterns its replies should match, Has… flags telling which commands and patterns exist, and
 * Parse… methods that turn a received byte buffer into a weight with net, gross and tare
 * out-values. ProtocolSettings.Validate and ScaleDefinition.GuessWeightUnits read only the flags,
 * patterns and CanUseScaleTare, never the parsers.
 */
namespace Seagull.Scales
{
    /// <summary>
    /// A scale protocol: the commands sent to the scale and the parsers of its replies.
    /// </summary>
    public interface IScale
    {
        string Name { get; }
        bool BuiltIn { get; set; }
        Weight.WeightUnits CurrentUnit { get; set; }

        byte[] StableWeightCommand { get; }
        byte[] ImmediateWeightCommand { get; }
        byte[] ZeroCommand { get; }
        byte[] TareCommand { get; }
        byte[] ClearTareWeightCommand { get; }
        byte[] GetTareWeightCommand { get; }

        string StableWeightResponsePattern { get; }
        string ImmediateWeightResponsePattern { get; }
        string TareResponsePattern { get; }
        string GetTareWeightResponsePattern { get; }
        string ClearTareWeightResponsePattern { get; }

        /// <summary>
        /// Validate checks HasStableWeightCommand and HasImmediateWeightCommand before keeping a
        /// stability method, and GuessWeightUnits reads a response pattern only when its
        /// Has…ResponsePattern flag is true.
        /// </summary>
        bool HasStableWeightCommand { get; }
        bool HasImmediateWeightCommand { get; }
        bool HasStableWeightResponsePattern { get; }
        bool HasImmediateWeightResponsePattern { get; }
        bool HasTareCommand { get; }
        bool HasClearTareWeightCommand { get; }
        bool HasGetTareWeightCommand { get; }

        Weight ParseImmediateWeight(byte[] inBoundData, int inBoundByteCount, out Weight netWeight, out Weight grossWeight, out Weight tareWeight);
        Weight ParseStableWeight(byte[] inBoundData, int inBoundByteCount, out Weight netWeight, out Weight grossWeight, out Weight tareWeight);
        Weight ParseTareWeight(byte[] inBoundData, int inBoundByteCount, out Weight netWeight, out Weight grossWeight, out Weight tareWeight);
        bool? ParseTareAcknowledgment(byte[] inBoundData, int inBoundByteCount);

        bool IsLastParsedWeightStable();
        bool IsLastParsedNetWeightStable();
        bool IsLastParsedGrossWeightStable();
        bool IsLastParsedTareWeightStable();
        /// <summary>
        /// Validate keeps TareMethod.UseScale only when this returns true, else resets it to
        /// Automatic.
        /// </summary>
        bool CanUseScaleTare();
        void ClearDataBuffer();
    }
}
