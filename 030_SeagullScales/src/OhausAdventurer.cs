using System.Diagnostics;
using System.IO.Ports;
using System.Text.RegularExpressions;


namespace Seagull.Scales
{
    /// <summary>
    /// Summary for OhausAdventurer.
    /// This class extends the Generic class and overrides all implemented 
    /// IScale (and relevent IDeviceBase) methods to properly work with 
    /// the OhausAdventurer device.
    /// </summary>
    public class OhausAdventurer : Generic
    {
        /// <summary>
        /// One CR LF terminated line holding either a signed decimal weight followed by a unit
        /// token, or the "ES" error token; the group names are what the parser reads.
        /// </summary>
        private const string pattern
          = @"(?:" //   Start Group - Begin PostProcessing...
          + @"(?:" //   Start Group - Begin CombineRegex...
          + @"(?<Weight>-?\d+(?:\x2E\d+)?)" //   Parse: "$Weight"
          + @"(?<Units>" //   Start Group - Begin Units list
          + @"(?<mg>mg)|(?<g>g)|(?<kg>kg)|(?<ct>ct)|(?<lb>lb)|(?<Newton>N)|(?<oz>oz)|(?<ozt>oz t)|(?<Grain>GN)|(?<dwt>dwt)|(?<TaelHK>tael)|(?<Momme>mo)" //   Parse: Units
          + @")" //   End Group - End Units
          + @"|" //   Switch: Or
          + @"(?<Error>ES)" //   Parse: "$Error"
          + @")" //   End Group - End CombineRegex
          + @")" //   End Group - End PostProcessing...
          + @"(?:\x0D\x0A)" //    Match: CR LF
          ;

        /// <summary>
        /// Initializes a new instance of the <see cref="OhausAdventurer"/> class.
        /// </summary>
        public OhausAdventurer()
            : this("Ohaus Adventurer")
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OhausAdventurer"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        protected OhausAdventurer(string name)
            : base(name)
        {
            // The immediate and stable requests differ only in their first byte; both end with CR
            // LF, matching the response terminator.
            ImmediateWeightCommand = new byte[] { 0x4F, 0x53, 0x0D, 0x0A };
            StableWeightCommand = new byte[] { 0x31, 0x53, 0x0D, 0x0A };
            // The same pattern is used for both replies because the scale answers both requests in
            // one format.
            StableWeightResponsePattern = pattern;
            ImmediateWeightResponsePattern = pattern;
        }
        /// <summary>
        /// Create a deep copy of this protocol.
        /// </summary>
        public override object Clone()
        {
            OhausAdventurer clone = null;

            return GenericClone(ref clone);
        }

        [Conditional("DEBUG")]
        protected void TestProtocol()
        {
        }
    }
}
