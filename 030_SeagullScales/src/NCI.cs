using System.Diagnostics;

namespace Seagull.Scales
{
    /// <summary>
    /// Summary for NCI.
    /// This class extends the Generic class and overrides all implemented 
    /// IScale (and relevent IDeviceBase) methods to properly work with 
    /// the NCI device.
    /// </summary>
    public class NCI : Generic
    {
        private const string ZeroingErrorFieldName = "ZeroingError";
        private const string OverCapacityFieldName = "OverCapacity";
        private const string UnderCapacityFieldName = "UnderCapacity";

        /// <summary>
        /// The response has three framed parts: LF, weight or a run of '-', '^' or '_' for zeroing,
        /// over- and under-capacity errors, then CR; LF, a status text, then CR; then ETX (0x03).
        /// The field-name constants above must match these group names.
        /// </summary>
        private const string pattern = @"(?:\x0A(?:(?:"
                           + @"(?<Weight>\.?\d+(?:\x2E\d+)?)(?<Units>" +
                               "(?<mg>mg)|(?<g> g)|(?<kg>kg)|(?<dwt>dwt)|(?<ct>ct)|(?<oz>oz)|(?<ozt>ozt)|" +
                               "(?<Grain>gr)|(?<TaelHK>TL)|(?<Momme>mo)|(?<lb>lb)|(?<Newton> N)|(?<Tical>tical)|(?<Tola>tola)" +
                              ")" + @")" +
                           @"|" + @"(?<ZeroingError>-+)" +
                           @"|" + @"(?<OverCapacity>\x5E+)" +
                           @"|" + @"(?<UnderCapacity>_+)" +
                          @")" + @"\x0D)" +
                          @"(?:\x0A(?<Status>[^\x0A\x0D\x03]+)" + "\r)" +
                          @"(?:\x03)";

        /// <summary>
        /// Initializes a new instance of the <see cref="NCI"/> class.
        /// </summary>
        public NCI()
            : base("NCI")
        {
            // Only an immediate-weight command is set, so this scale is always polled for
            // immediate readings.
            ImmediateWeightCommand = new byte[] { 0x57, 0x0D };
            ImmediateWeightResponsePattern = pattern;
        }

        /// <summary>
        /// Create a deep copy of this protocol.
        /// </summary>
        public override object Clone()
        {
            NCI clone = null;

            return GenericClone(ref clone);
        }

        [Conditional("DEBUG")]
        protected void TestProtocol()
        {
        }
    }
}
