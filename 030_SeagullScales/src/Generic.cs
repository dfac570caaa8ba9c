/*
 * Parses scale replies with regular expressions whose named groups carry the weight value, its
 * sign, unit, stability and error markers. Each Parse* override hands its response pattern to
 * ParseData. ParseData clears every result from the previous call, keeps only the last match in
 * the data, records that match's position, snapshots the groups listed in GroupsToMatch, and then
 * runs a delegate that fills the results. For weight replies the delegate reads four parallel sets
 * of group names: one unprefixed and one each with the Net_, Gross_ and Tare_ prefixes. It maps
 * unit groups to Weight.WeightUnits through static lookup tables. Results live in instance
 * properties, so callers must read them after one parse and before the next.
 */
namespace Seagull.Scales
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Xml.Serialization;

    using Seagull.Scales.Properties;

    /// <summary>
    /// Response patterns for this protocol must declare groups named exactly as the constants
    /// below, because every lookup is by those names. The parse results are marked XmlIgnore and
    /// are not part of the serialized state.
    /// </summary>
    [XmlType(AnonymousType = true)]
    [Serializable]
    [DesignerCategoryAttribute("code")]
    public class Generic : ProtocolBase
    {
        #region enums

        /// <summary>
        /// Enumeration of the accepted Unit designators for a
        /// Generic Protocol object.
        /// </summary>
        private static readonly UnitField[] UnitFields =
            {  new UnitField("g", Weight.WeightUnits.Grams), new UnitField("kg", Weight.WeightUnits.Kilograms),
               new UnitField("lb", Weight.WeightUnits.Pounds), new UnitField("mg", Weight.WeightUnits.Milligrams),
               new UnitField("ct", Weight.WeightUnits.Carats), new UnitField("Newton", Weight.WeightUnits.Newton),
               new UnitField("oz", Weight.WeightUnits.Ounces), new UnitField("ozt", Weight.WeightUnits.TroyOunces),
               new UnitField("Grain", Weight.WeightUnits.Grain), new UnitField("dwt", Weight.WeightUnits.Pennyweights),
               new UnitField("TaelHK", Weight.WeightUnits.TaelHongKong), new UnitField("TaelSG", Weight.WeightUnits.TaelSingapore),
               new UnitField("TaelTW", Weight.WeightUnits.TaelTaiwan), new UnitField("Momme", Weight.WeightUnits.Momme),
               new UnitField("Tical", Weight.WeightUnits.Tical), new UnitField("Tola", Weight.WeightUnits.Tola),
               new UnitField("Ton", Weight.WeightUnits.Tons),  new UnitField("LongTon", Weight.WeightUnits.LongTons),
               new UnitField("MicroG", Weight.WeightUnits.MicroGrams), new UnitField("Mesghal", Weight.WeightUnits.Mesghal),
               new UnitField("Baht", Weight.WeightUnits.Baht), new UnitField("MT", Weight.WeightUnits.MetricTons),
               new UnitField("Drams", Weight.WeightUnits.Drams)
            };

        /// <summary>
        /// Enumeration of the accepted Unit designators for a
        /// Generic Protocol object's NetState weight.
        /// </summary>
        private static readonly UnitField[] NetUnitFields =
            {   new UnitField("Net_g", Weight.WeightUnits.Grams), new UnitField("Net_kg", Weight.WeightUnits.Kilograms),
                new UnitField("Net_lb", Weight.WeightUnits.Pounds), new UnitField("Net_mg", Weight.WeightUnits.Milligrams),
                new UnitField("Net_ct", Weight.WeightUnits.Carats), new UnitField("Net_Newton", Weight.WeightUnits.Newton),
                new UnitField("Net_oz", Weight.WeightUnits.Ounces), new UnitField("Net_ozt", Weight.WeightUnits.TroyOunces),
                new UnitField("Net_Grain", Weight.WeightUnits.Grain), new UnitField("Net_dwt", Weight.WeightUnits.Pennyweights),
                new UnitField("Net_TaelHK", Weight.WeightUnits.TaelHongKong), new UnitField("Net_TaelSG", Weight.WeightUnits.TaelSingapore),
                new UnitField("Net_TaelTW", Weight.WeightUnits.TaelTaiwan), new UnitField("Net_Momme", Weight.WeightUnits.Momme),
                new UnitField("Net_Tical", Weight.WeightUnits.Tical), new UnitField("Net_Tola", Weight.WeightUnits.Tola),
                new UnitField("Net_Ton", Weight.WeightUnits.Tons), new UnitField("Net_LongTon", Weight.WeightUnits.LongTons),
                new UnitField("Net_MicroG", Weight.WeightUnits.MicroGrams), new UnitField("Net_Mesghal", Weight.WeightUnits.Mesghal),
                new UnitField("Net_Baht", Weight.WeightUnits.Baht), new UnitField("Net_MT", Weight.WeightUnits.MetricTons),
                new UnitField("Net_Drams", Weight.WeightUnits.Drams)
            };

        /// <summary>
        /// Enumeration of the accepted Unit designators for a
        /// Generic Protocol object's GrossState weight.
        /// </summary>
        private static readonly UnitField[] GrossUnitFields =
            {   new UnitField("Gross_g", Weight.WeightUnits.Grams), new UnitField("Gross_kg", Weight.WeightUnits.Kilograms),
                new UnitField("Gross_lb", Weight.WeightUnits.Pounds), new UnitField("Gross_mg", Weight.WeightUnits.Milligrams),
                new UnitField("Gross_ct", Weight.WeightUnits.Carats), new UnitField("Gross_Newton", Weight.WeightUnits.Newton),
                new UnitField("Gross_oz", Weight.WeightUnits.Ounces), new UnitField("Gross_ozt", Weight.WeightUnits.TroyOunces),
                new UnitField("Gross_Grain", Weight.WeightUnits.Grain), new UnitField("Gross_dwt", Weight.WeightUnits.Pennyweights),
                new UnitField("Gross_TaelHK", Weight.WeightUnits.TaelHongKong), new UnitField("Gross_TaelSG", Weight.WeightUnits.TaelSingapore),
                new UnitField("Gross_TaelTW", Weight.WeightUnits.TaelTaiwan), new UnitField("Gross_Momme", Weight.WeightUnits.Momme),
                new UnitField("Gross_Tical", Weight.WeightUnits.Tical), new UnitField("Gross_Tola", Weight.WeightUnits.Tola),
                new UnitField("Gross_Ton", Weight.WeightUnits.Tons), new UnitField("Gross_LongTon", Weight.WeightUnits.LongTons),
                new UnitField("Gross_MicroG", Weight.WeightUnits.MicroGrams), new UnitField("Gross_Mesghal", Weight.WeightUnits.Mesghal),
                new UnitField("Gross_Baht", Weight.WeightUnits.Baht), new UnitField("Gross_MT", Weight.WeightUnits.MetricTons),
                new UnitField("Gross_Drams", Weight.WeightUnits.Drams)
            };

        /// <summary>
        /// Enumeration of the accepted Unit designators for a
        /// Generic Protocol object's TareState weight.
        /// </summary>
        private static readonly UnitField[] TareUnitFields =
            {   new UnitField("Tare_g", Weight.WeightUnits.Grams), new UnitField("Tare_kg", Weight.WeightUnits.Kilograms),
                new UnitField("Tare_lb", Weight.WeightUnits.Pounds), new UnitField("Tare_mg", Weight.WeightUnits.Milligrams),
                new UnitField("Tare_ct", Weight.WeightUnits.Carats), new UnitField("Tare_Newton", Weight.WeightUnits.Newton),
                new UnitField("Tare_oz", Weight.WeightUnits.Ounces), new UnitField("Tare_ozt", Weight.WeightUnits.TroyOunces),
                new UnitField("Tare_Grain", Weight.WeightUnits.Grain), new UnitField("Tare_dwt", Weight.WeightUnits.Pennyweights),
                new UnitField("Tare_TaelHK", Weight.WeightUnits.TaelHongKong), new UnitField("Tare_TaelSG", Weight.WeightUnits.TaelSingapore),
                new UnitField("Tare_TaelTW", Weight.WeightUnits.TaelTaiwan), new UnitField("Tare_Momme", Weight.WeightUnits.Momme),
                new UnitField("Tare_Tical", Weight.WeightUnits.Tical), new UnitField("Tare_Tola", Weight.WeightUnits.Tola),
                new UnitField("Tare_Ton", Weight.WeightUnits.Tons), new UnitField("Tare_LongTon", Weight.WeightUnits.LongTons),
                new UnitField("Tare_MicroG", Weight.WeightUnits.MicroGrams), new UnitField("Tare_Mesghal", Weight.WeightUnits.Mesghal),
                new UnitField("Tare_Baht", Weight.WeightUnits.Baht), new UnitField("Tare_MT", Weight.WeightUnits.MetricTons),
                new UnitField("Tare_Drams", Weight.WeightUnits.Drams)
            };

        #endregion

        // Choose NOT to serialize in order to define our own scheme for serialization.
        private Weight m_weight = null;
        /// <summary>
        /// These hold the results of the last parse. ParseData sets all four to null before
        /// matching, and MatchWeightGroup fills only the kinds the match yields.
        /// </summary>
        private Weight m_netWeight = null;
        private Weight m_grossWeight = null;
        private Weight m_tareWeight = null;
        /// <summary>
        /// Tri-state result of a tare acknowledgment: null when nothing matched, otherwise set by
        /// MatchTareGroup.
        /// </summary>
        private bool? m_result = null;
        /// <summary>
        /// Static cache for FindUnitsPattern, shared by every instance and built on first read.
        /// </summary>
        static string m_findUnitsPattern = null;

        /// <summary>
        /// Gets the group pattern that finds all Unit identifier regular expressions.
        /// </summary>
        public static string FindUnitsPattern
        {
            // Builds the pattern text once and returns the cached string on every later read.
            get
            {
                if (m_findUnitsPattern == null)
                {
                    StringBuilder unitsPattern = new StringBuilder();

                    foreach (UnitField unitField in UnitFields)
                    {
                        // Each alternative matches the literal text that opens a named group, not
                        // scale data. For the name g it appends (\(\?\<g\>)|, which finds the
                        // characters (?<g> inside a response pattern string. The table names hold
                        // only letters and underscores, so they are inserted without escaping.
                        unitsPattern.Append(@"(" + @"\(\?\<" + unitField.Name + @"\>" + @")|");
                    }

                    foreach (UnitField unitField in NetUnitFields)
                    {
                        unitsPattern.Append(@"(" + @"\(\?\<" + unitField.Name + @"\>" + @")|");
                    }

                    // Only the unprefixed, Net_ and Gross_ tables are searched by this pattern.
                    foreach (UnitField unitField in GrossUnitFields)
                    {
                        unitsPattern.Append(@"(" + @"\(\?\<" + unitField.Name + @"\>" + @")|");
                    } 
                    
                    // The pound/ounce value groups are not in any unit table, so their plain, Net_
                    // and Gross_ forms are appended by hand.
                    unitsPattern.Append(@"(" + @"\(\?\<PoundValue\>" + @")|");
                    unitsPattern.Append(@"(" + @"\(\?\<OunceValue\>" + @")|");
                    unitsPattern.Append(@"(" + @"\(\?\<Net_PoundValue\>" + @")|");
                    unitsPattern.Append(@"(" + @"\(\?\<Net_OunceValue\>" + @")|");
                    unitsPattern.Append(@"(" + @"\(\?\<Gross_PoundValue\>" + @")|");
                    // The last alternative has no trailing bar, because an empty alternative at
                    // the end would match at every position.
                    unitsPattern.Append(@"(" + @"\(\?\<Gross_OunceValue\>" + @")");

                    m_findUnitsPattern = unitsPattern.ToString();
                }

                return m_findUnitsPattern;
            }
        }

        /// <summary>
        /// Sign groups capture a minus; MatchWeightGroup negates the value when the group for that
        /// weight kind took part in the match.
        /// </summary>
        protected const string SignFieldName = "Sign";
        protected const string NetSignFieldName = "NetSign";
        protected const string GrossSignFieldName = "GrossSign";
        protected const string TareSignFieldName = "TareSign";
        /// <summary>
        /// Groups holding the numeric text of each weight kind; one that matched decides whether
        /// MatchWeightGroup reads a unit or falls back to pound/ounce groups.
        /// </summary>
        protected const string WeightFieldName = "Weight";
        protected const string NetWeightFieldName = "NetWeight";
        protected const string GrossWeightFieldName = "GrossWeight";
        protected const string TareWeightFieldName = "TareWeight";
        protected const string UnitsFieldName = "Units";
        protected const string StatusFieldName = "Status";
        protected const string NetStatusFieldName = "NetStatus";
        protected const string MotionStatusFieldName = "MotionStatus";
        /// <summary>
        /// The constructor seeds the stable group names into GroupsToMatch, and the
        /// IsLastParsed*Stable overrides test them.
        /// </summary>
        protected const string StableFieldName = "Stable";
        protected const string NetStableFieldName = "NetStable";
        protected const string GrossStableFieldName = "GrossStable";
        protected const string TareStableFieldName = "TareStable";
        protected const string UnstableFieldName = "Unstable";
        /// <summary>
        /// MatchTareGroup reads this group to turn a matched tare reply into a false Result.
        /// </summary>
        protected const string ErrorFieldName = "Error";
        protected const string PoundOunceWeightFieldName = "PoundOunce";

        /// <summary>
        /// Each of these names equals the Name of an entry in UnitFields, so a matched group named
        /// kg is what marks a reading as kilograms.
        /// </summary>
        protected const string MilliGFieldName = "mg";
        protected const string GramFieldName = "g";
        protected const string KgFieldName = "kg";
        protected const string DwtFieldName = "dwt";
        protected const string CtFieldName = "ct";
        protected const string OunceFieldName = "oz";
        protected const string OunceTroyFieldName = "ozt";
        protected const string GrainFieldName = "Grain";
        protected const string TaelHKFieldName = "TaelHK";
        protected const string TaelSGFieldName = "TaelSG";
        protected const string TaelTWFieldName = "TaelTW";
        protected const string MommeFieldName = "Momme";
        protected const string PoundFieldName = "lb";
        protected const string NewtonFieldName = "Newton";
        protected const string TicalFieldName = "Tical";
        protected const string TolaFieldName = "Tola";
        protected const string TonFieldName = "Ton";
        protected const string LongTonFieldName = "LongTon";
        protected const string MicroGFieldName = "MicroG";
        protected const string MesghalFieldName = "Mesghal";
        protected const string BahtFieldName = "Baht";
        protected const string MTFieldName = "MT";
        protected const string DramsFieldName = "Drams";
        /// <summary>
        /// These groups carry the pound and ounce parts of a combined reading and are read only
        /// when the Weight group did not match.
        /// </summary>
        protected const string PoundValueFieldName = "PoundValue";
        protected const string OunceValueFieldName = "OunceValue";

        /// <summary>
        /// Prefixed copies that match the NetUnitFields names and the Net_ pound/ounce lookup in
        /// MatchWeightGroup.
        /// </summary>
        protected const string NetMilliGFieldName = "Net_mg";
        protected const string NetGramFieldName = "Net_g";
        protected const string NetKgFieldName = "Net_kg";
        protected const string NetDwtFieldName = "Net_dwt";
        protected const string NetCtFieldName = "Net_ct";
        protected const string NetOunceFieldName = "Net_oz";
        protected const string NetOunceTroyFieldName = "Net_ozt";
        protected const string NetGrainFieldName = "Net_Grain";
        protected const string NetTaelHKFieldName = "Net_TaelHK";
        protected const string NetTaelSGFieldName = "Net_TaelSG";
        protected const string NetTaelTWFieldName = "Net_TaelTW";
        protected const string NetMommeFieldName = "Net_Momme";
        protected const string NetPoundFieldName = "Net_lb";
        protected const string NetNewtonFieldName = "Net_Newton";
        protected const string NetTicalFieldName = "Net_Tical";
        protected const string NetTolaFieldName = "Net_Tola";
        protected const string NetTonFieldName = "Net_Ton";
        protected const string NetLongTonFieldName = "Net_LongTon";
        protected const string NetMicroGFieldName = "Net_MicroG";
        protected const string NetMesghalFieldName = "Net_Mesghal";
        protected const string NetBahtFieldName = "Net_Baht";
        protected const string NetMTFieldName = "Net_MT";
        protected const string NetDramsFieldName = "Net_Drams";
        protected const string NetPoundValueFieldName = "Net_PoundValue";
        protected const string NetOunceValueFieldName = "Net_OunceValue";

        /// <summary>
        /// Prefixed copies that match the GrossUnitFields names and the Gross_ pound/ounce lookup.
        /// </summary>
        protected const string GrossMilliGFieldName = "Gross_mg";
        protected const string GrossGramFieldName = "Gross_g";
        protected const string GrossKgFieldName = "Gross_kg";
        protected const string GrossDwtFieldName = "Gross_dwt";
        protected const string GrossCtFieldName = "Gross_ct";
        protected const string GrossOunceFieldName = "Gross_oz";
        protected const string GrossOunceTroyFieldName = "Gross_ozt";
        protected const string GrossGrainFieldName = "Gross_Grain";
        protected const string GrossTaelHKFieldName = "Gross_TaelHK";
        protected const string GrossTaelSGFieldName = "Gross_TaelSG";
        protected const string GrossTaelTWFieldName = "Gross_TaelTW";
        protected const string GrossMommeFieldName = "Gross_Momme";
        protected const string GrossPoundFieldName = "Gross_lb";
        protected const string GrossNewtonFieldName = "Gross_Newton";
        protected const string GrossTicalFieldName = "Gross_Tical";
        protected const string GrossTolaFieldName = "Gross_Tola";
        protected const string GrossTonFieldName = "Gross_Ton";
        protected const string GrossLongTonFieldName = "Gross_LongTon";
        protected const string GrossMicroGFieldName = "Gross_MicroG";
        protected const string GrossMesghalFieldName = "Gross_Mesghal";
        protected const string GrossBahtFieldName = "Gross_Baht";
        protected const string GrossMTFieldName = "Gross_MT";
        protected const string GrossDramsFieldName = "Gross_Drams";
        protected const string GrossPoundValueFieldName = "Gross_PoundValue";
        protected const string GrossOunceValueFieldName = "Gross_OunceValue";

        /// <summary>
        /// Prefixed copies that match the TareUnitFields names and the Tare_ pound/ounce lookup.
        /// </summary>
        protected const string TareMilliGFieldName = "Tare_mg";
        protected const string TareGramFieldName = "Tare_g";
        protected const string TareKgFieldName = "Tare_kg";
        protected const string TareDwtFieldName = "Tare_dwt";
        protected const string TareCtFieldName = "Tare_ct";
        protected const string TareOunceFieldName = "Tare_oz";
        protected const string TareOunceTroyFieldName = "Tare_ozt";
        protected const string TareGrainFieldName = "Tare_Grain";
        protected const string TareTaelHKFieldName = "Tare_TaelHK";
        protected const string TareTaelSGFieldName = "Tare_TaelSG";
        protected const string TareTaelTWFieldName = "Tare_TaelTW";
        protected const string TareMommeFieldName = "Tare_Momme";
        protected const string TarePoundFieldName = "Tare_lb";
        protected const string TareNewtonFieldName = "Tare_Newton";
        protected const string TareTicalFieldName = "Tare_Tical";
        protected const string TareTolaFieldName = "Tare_Tola";
        protected const string TareTonFieldName = "Tare_Ton";
        protected const string TareLongTonFieldName = "Tare_LongTon";
        protected const string TareMicroGFieldName = "Tare_MicroG";
        protected const string TareMesghalFieldName = "Tare_Mesghal";
        protected const string TareBahtFieldName = "Tare_Baht";
        protected const string TareMTFieldName = "Tare_MT";
        protected const string TareDramsFieldName = "Tare_Drams";
        protected const string TarePoundValueFieldName = "Tare_PoundValue";
        protected const string TareOunceValueFieldName = "Tare_OunceValue";

        // implement the commonly used patterns that match weight, netWeight, and grossWeight
        protected const string WeightGroupPattern = @"(?<Weight>\.?\d+(?:\x2E\d+)?)";
        /// <summary>
        /// Same number shape as WeightGroupPattern: an optional leading dot, digits, then an
        /// optional dot (\x2E) followed by digits. So 12, 12.50 and .5 all match.
        /// </summary>
        protected const string NetWeightGroupPattern = @"(?<NetWeight>\.?\d+(?:\x2E\d+)?)";
        protected const string GrossWeightGroupPattern = @"(?<GrossWeight>\.?\d+(?:\x2E\d+)?)";
        protected const string TareWeightGroupPattern = @"(?<TareWeight>\.?\d+(?:\x2E\d+)?)";

        // leave negative the only choice...
        protected const string NegativeGroupPattern = @"(?<Sign>-)";

        /// <summary>
        /// Callback that ParseData runs on the last match, letting each Parse* method choose how
        /// groups become results.
        /// </summary>
        protected delegate void MatchGroupDelegate(Match match);

        private string m_responsePattern = string.Empty;
        /// <summary>
        /// Maps group names to the groups captured by the last match. Values are null until a parse
        /// succeeds and are reset to null at the start of every parse.
        /// </summary>
        private Dictionary<string, Group> m_groupsToMatch = new Dictionary<string, Group>();

        #region Constructors

        /// <summary>
        /// Seeds the group names that IsGroupSuccessful later tests, with null values until a match
        /// stores real groups. Dictionary.Add throws on a repeated key, so code that registers more
        /// names must not repeat these five.
        /// </summary>
        public Generic(string name)
            : base(name)
        {
            GroupsToMatch.Add(ErrorFieldName, null);
            GroupsToMatch.Add(StableFieldName, null);

            GroupsToMatch.Add(NetStableFieldName, null);
            GroupsToMatch.Add(GrossStableFieldName, null);
            GroupsToMatch.Add(TareStableFieldName, null);
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the current weight after the last parse.
        /// This is null if the weight could not be found in the data.
        /// </summary>
        [XmlIgnore]
        public Weight Weight
        {
            // Written by MatchWeightGroup and set to null by ParseData; the same holds for
            // NetWeight, GrossWeight and TareWeight.
            get { return m_weight; }
            set { m_weight = value; }
        }

        /// <summary>
        /// Gets or sets the current net weigh after the last parse.
        /// This is null if the net weight could not be found in the data.
        /// </summary>
        [XmlIgnore]
        public Weight NetWeight
        {
            get { return m_netWeight; }
            set { m_netWeight = value; }
        }

        /// <summary>
        /// Gets or sets the current gross weight after the last parse.
        /// This is null if the gross weight could not be found in the data.
        /// </summary>
        [XmlIgnore]
        public Weight GrossWeight
        {
            get { return m_grossWeight; }
            set { m_grossWeight = value; }
        }

        /// <summary>
        /// Gets or sets the current Tare weight after the last parse.
        /// This is null if the Tare weight could not be found in the data.
        /// </summary>
        [XmlIgnore]
        public Weight TareWeight
        {
            get { return m_tareWeight; }
            set { m_tareWeight = value; }
        }

        /// <summary>
        /// Gets or sets the result of the last protocol operation.
        /// This is null if there was no valid special response.
        /// </summary>
        [XmlIgnore]
        public bool? Result
        {
            get { return m_result; }
            set { m_result = value; }
        }

        /// <summary>
        /// Keep a reference to the named match groups so that
        /// all pertinent information can be determined from the protocol.
        /// </summary>
        [XmlIgnore]
        public Dictionary<string, Group> GroupsToMatch
        {
            get { return m_groupsToMatch; }
            // A null assignment becomes an empty dictionary, so ParseData and IsGroupSuccessful
            // never dereference null.
            set { m_groupsToMatch = value ?? new Dictionary<string, Group>(); }
        }
        #endregion

        #region Overridden Methods

        public override bool IsLastParsedWeightStable()
        {
            // True only if the Stable group took part in the last successful match. After a failed
            // parse every stored group is null, so this returns false.
            return IsGroupSuccessful(StableFieldName);
        }

        public override bool IsLastParsedNetWeightStable()
        {
            // Same test as IsLastParsedWeightStable, using the NetStable group.
            return IsGroupSuccessful(NetStableFieldName);
        }

        public override bool IsLastParsedGrossWeightStable()
        {
            // Same test, using the GrossStable group.
            return IsGroupSuccessful(GrossStableFieldName);
        }

        public override bool CanUseScaleTare()
        {
            // These regexes search the text of the configured response patterns, not scale data.
            // <TareWeight, for instance, matches inside (?<TareWeight>.
            Regex grossPatternRegex = new Regex("<GrossWeight");
            Regex netPatternRegex = new Regex("<NetWeight");
            Regex tarePatternRegex = new Regex("<TareWeight");

            // Tare is usable when either response pattern declares a tare group, or declares both
            // net and gross groups. Because && binds tighter than ||, each Has*Pattern check
            // guards only the tests on its own pattern, so an absent pattern is never searched.
            bool result = (HasImmediateWeightResponsePattern && (tarePatternRegex.IsMatch(ImmediateWeightResponsePattern) || (netPatternRegex.IsMatch(ImmediateWeightResponsePattern) && grossPatternRegex.IsMatch(ImmediateWeightResponsePattern))) ||
                HasStableWeightResponsePattern && (tarePatternRegex.IsMatch(StableWeightResponsePattern) || (netPatternRegex.IsMatch(StableWeightResponsePattern) && grossPatternRegex.IsMatch(StableWeightResponsePattern))));

            // if there is a command to get the tare weight we can perform the clear tare command even if
            //  we did not find a tare weight response pattern.

            if (HasGetTareWeightCommand)
            {
                // A get-tare-weight command is enough on its own; the pattern-based result is then
                // ignored.
                return true;
            }
            else
            {
                return result;
            }
        }

        public override bool IsLastParsedTareWeightStable()
        {
            // Same test, using the TareStable group.
            return IsGroupSuccessful(TareStableFieldName);
        }

        public virtual bool IsGroupSuccessful(string groupName)
        {
            Group isStableGroup;
            // This returns false in three cases: the name was never registered in GroupsToMatch,
            // no match stored a group for it, or the group did not take part in the match. A group
            // declared in the pattern but not registered here also reads as false.
            return GroupsToMatch.TryGetValue(groupName, out isStableGroup)
                && isStableGroup != null
                && isStableGroup.Success;
        }

        protected override Weight ParseStableWeight(string data,
            ref int foundIndex, ref int foundLength,
            out Weight netWeight, out Weight grossWeight, out Weight tareWeight)
        {
            // ParseData clears and then refills the result properties, so each out value below is
            // null for every weight kind the last match did not yield.
            ParseData(data, StableWeightResponsePattern, new MatchGroupDelegate(MatchWeightGroup), ref foundIndex, ref foundLength);
            netWeight = NetWeight;
            tareWeight = TareWeight;
            grossWeight = GrossWeight;
            return Weight;
        }

        protected override Weight ParseImmediateWeight(string data,
            ref int foundIndex, ref int foundLength,
            out Weight netWeight, out Weight grossWeight, out Weight tareWeight)
        {
            // Same flow as ParseStableWeight, using the immediate-weight response pattern.
            ParseData(data, ImmediateWeightResponsePattern, new MatchGroupDelegate(MatchWeightGroup), ref foundIndex, ref foundLength);
            netWeight = NetWeight;
            tareWeight = TareWeight;
            grossWeight = GrossWeight;
            return Weight;
        }

        protected override Weight ParseTareWeight(string data,
            ref int foundIndex, ref int foundLength,
            out Weight netWeight, out Weight grossWeight, out Weight tareWeight)
        {
            // Same flow, using the get-tare-weight response pattern.
            ParseData(data, GetTareWeightResponsePattern, new MatchGroupDelegate(MatchWeightGroup), ref foundIndex, ref foundLength);
            netWeight = NetWeight;
            tareWeight = TareWeight;
            grossWeight = GrossWeight;
            return Weight;
        }

        protected override bool? ParseTareAcknowledgment(string data, ref int foundIndex, ref int foundLength)
        {
            // Result stays null when the tare response pattern finds no match. Otherwise
            // MatchTareGroup sets it to false or true.
            ParseData(data, TareResponsePattern, new MatchGroupDelegate(MatchTareGroup), ref foundIndex, ref foundLength);
            return Result;
        }

        protected virtual void ParseData(string data, string responsePattern, MatchGroupDelegate matchGroupDelegate,
            ref int foundIndex, ref int foundLength)
        {
            // Clearing every result first keeps values from an earlier reply from being returned
            // when this one does not match.
            Weight = null;
            NetWeight = null;
            GrossWeight = null;
            TareWeight = null;

            Result = null;
            // The keys are copied to a list so the loop does not write to the dictionary while
            // enumerating its live key collection.
            foreach (string key in new List<string>(GroupsToMatch.Keys))
            {
                GroupsToMatch[key] = null;
            }

            // Null or empty data leaves all results cleared and leaves foundIndex and foundLength
            // unchanged.
            if (!String.IsNullOrEmpty(data))
            {
                // The pattern is compiled on every call. A null pattern makes the Regex
                // constructor throw, but only when there is data to parse.
                Regex regularExpression = new Regex(responsePattern);
                MatchCollection matches = regularExpression.Matches(data);
                if ((matches != null) && (matches.Count > 0))
                {
                    // Only the last match is used. If the buffer holds two complete replies, such
                    // as 1.20 g followed by 1.25 g, the later reading wins and foundIndex and
                    // foundLength describe its position.
                    Match lastMatch = matches[matches.Count - 1];
                    foundIndex = lastMatch.Index;
                    foundLength = lastMatch.Length;
                    foreach (string key in new List<string>(GroupsToMatch.Keys))
                    {
                        // Groups[key] for a name the pattern does not declare returns a group
                        // whose Success is false. So after a match every registered name holds a
                        // non-null group.
                        GroupsToMatch[key] = lastMatch.Groups[key];
                    }
                    // The delegate runs after the snapshot, so MatchTareGroup can read the Error
                    // group through IsGroupSuccessful.
                    matchGroupDelegate(lastMatch);
                }
            }
        }

        /// <summary>
        /// Fills all four weight properties from one match and, when a handler is subscribed,
        /// reports the raw text of each reading through the DataParsed event.
        /// </summary>
        protected virtual void MatchWeightGroup(Match match)
        {
            DataParsedEventArgs dataParsed = null;
            // Event data is built only when a handler is subscribed. Otherwise null slots are
            // passed down and no text details are recorded.
            if (!IsDataParsedEventNull())
            {
                dataParsed = new DataParsedEventArgs();
            }

            // Each weight kind uses its own sign, weight and stable group names and its own unit
            // table, so a single reply can carry all four readings.
            Weight = MatchWeightGroup(match, match.Groups[SignFieldName], match.Groups[WeightFieldName],
                match.Groups[StableFieldName], UnitFields, dataParsed == null ? null : dataParsed.Weight);
            NetWeight = MatchWeightGroup(match, match.Groups[NetSignFieldName], match.Groups[NetWeightFieldName],
                match.Groups[NetStableFieldName], NetUnitFields, dataParsed == null ? null : dataParsed.NetWeight);
            GrossWeight = MatchWeightGroup(match, match.Groups[GrossSignFieldName], match.Groups[GrossWeightFieldName],
                match.Groups[GrossStableFieldName], GrossUnitFields, dataParsed == null ? null : dataParsed.GrossWeight);
            TareWeight = MatchWeightGroup(match, match.Groups[TareSignFieldName], match.Groups[TareWeightFieldName],
                match.Groups[TareStableFieldName], TareUnitFields, dataParsed == null ? null : dataParsed.TareWeight);

            if (dataParsed != null)
            {
                // The event is raised once, after all four kinds have been parsed, so handlers see
                // every slot filled.
                InvokeDataParsed(dataParsed);
            }
        }

        /// <summary>
        /// Turns one weight kind's groups into a Weight, or null. It records the matched text and
        /// any unit error into parsedWeightData when one is supplied.
        /// </summary>
        private Weight MatchWeightGroup(Match match, Group signGroup, Group weightGroup,
            Group stableGroup, UnitField[] unitFields, ParsedWeightData parsedWeightData)
        {
            Weight newWeight = null;
            // FromScale here means that no unit group has matched yet.
            Weight.WeightUnits parsedUnit = Weight.WeightUnits.FromScale;
            if (weightGroup.Success)
            {
                // record string value of weight
                if (parsedWeightData != null)
                {
                    parsedWeightData.Weight = weightGroup.Value;
                }

                // If more than one unit group matched, the one listed earlier in the table is
                // used.
                foreach (UnitField unitField in unitFields)
                {
                    Group unitIsGroup = match.Groups[unitField.Name];
                    if (unitIsGroup.Success)
                    {
                        parsedUnit = unitField.Unit;
                        if (parsedWeightData != null)
                        {
                            parsedWeightData.Units = unitIsGroup.Value;
                        }
                        break;
                    }
                }

                // A weight is built only when exactly one side supplies the unit: the reply names
                // a unit while CurrentUnit is FromScale, or the reply names none while CurrentUnit
                // is fixed. For example, with CurrentUnit FromScale, a weight of 12.5, a matched
                // kg group and a matched Sign group give -12.5 kg.
                if ((this.CurrentUnit == Weight.WeightUnits.FromScale && parsedUnit != Weight.WeightUnits.FromScale) ||
                    (this.CurrentUnit != Weight.WeightUnits.FromScale && parsedUnit == Weight.WeightUnits.FromScale))
                {
                    // The reply carried no unit, so the configured unit is applied to the number.
                    if (this.CurrentUnit != Weight.WeightUnits.FromScale && parsedUnit == Weight.WeightUnits.FromScale)
                        parsedUnit = CurrentUnit;

                    try
                    {
                        // Commas become dots and the value is read with the US number format, so
                        // 12,5 and 12.5 both give 12.5 whatever the thread culture. A failed parse
                        // is swallowed and leaves newWeight null.
                        newWeight = new Weight(Double.Parse(weightGroup.Value.Replace(',', '.'), ProtocolBase.USNumberFormatInfo) * (signGroup.Success ? -1 : 1), parsedUnit);
                    }
                    catch
                    {
                        // ignore the parse weight problem - it didn't fail because of not finding the weight
                    }
                }

                else if (parsedWeightData != null)
                {
                    // Neither side gave a unit here. The other branch covers both sides giving
                    // one, which yields no weight even when they name the same unit.
                    if (this.CurrentUnit == Weight.WeightUnits.FromScale && parsedUnit == Weight.WeightUnits.FromScale)
                        parsedWeightData.WeightError = Resources.IdsNoUnitsReportedError;
                    else
                        parsedWeightData.WeightError = String.Format(Resources.IdsUnitsDontMatchScaleSettingsError, Weight.GetLocalizedUnitName(CurrentUnit));
                }
            }
            else
            {
                // Pound/ounce replies are read only when the weight group did not match. Each
                // weight kind reads the pound/ounce groups that carry its own prefix.
                Group poundValueGroup = match.Groups[unitFields == NetUnitFields ? NetPoundValueFieldName :
                    unitFields == GrossUnitFields ? GrossPoundValueFieldName :
                    unitFields == TareUnitFields ? TarePoundValueFieldName : PoundValueFieldName];
                Group ounceValueGroup = match.Groups[unitFields == NetUnitFields ? NetOunceValueFieldName :
                    unitFields == GrossUnitFields ? GrossOunceValueFieldName :
                    unitFields == TareUnitFields ? TareOunceValueFieldName : OunceValueFieldName];
                // Both parts must match. A pounds value without an ounces value produces no
                // weight.
                if (poundValueGroup != null
                    && poundValueGroup.Success
                    && ounceValueGroup != null
                    && ounceValueGroup.Success)
                {
                    if (parsedWeightData != null)
                    {
                        parsedWeightData.Weight = poundValueGroup.Value + "/" + ounceValueGroup.Value;
                        parsedWeightData.Units = Resources.WeightName_Pounds + "/" + Resources.WeightName_Ounces;
                    }
                    // Pound/ounce readings are accepted only when CurrentUnit is FromScale, and
                    // they are always converted to ounces.
                    if (this.CurrentUnit == Weight.WeightUnits.FromScale)
                    {
                        try
                        {
                            // At 16 ounces per pound, 2 lb and 5.5 oz give 2 × 16 + 5.5 = 37.5 oz,
                            // which is negated if the Sign group matched.
                            double totalOunces = (Double.Parse(poundValueGroup.Value.Replace(',', '.'), ProtocolBase.USNumberFormatInfo) * 16.0) +
                                Double.Parse(ounceValueGroup.Value.Replace(',', '.'), ProtocolBase.USNumberFormatInfo);
                            newWeight = new Weight(totalOunces * (signGroup.Success ? -1 : 1), Weight.WeightUnits.Ounces);
                        }
                        catch
                        {
                            // ignore the parse weight problem
                        }
                    }
                    else
                    {
                        // A fixed unit setting rejects a pound/ounce reply and reports the
                        // configured unit in the error text.
                        if (parsedWeightData != null)
                            parsedWeightData.WeightError = String.Format(Resources.IdsUnitsDontMatchScaleSettingsError, Weight.GetLocalizedUnitName(CurrentUnit));
                    }
                }
            }

            // The stability flag is recorded inside the same check, so it is stored only for
            // readings whose Sign group matched.
            if (parsedWeightData != null && signGroup.Success)
            {
                // record sign
                parsedWeightData.Sign = signGroup.Value;

                // record stability flag
                if (stableGroup.Success)
                {
                    parsedWeightData.StabilityFlag = stableGroup.Value;
                }
            }

            // Null means this kind was absent from the reply, its unit could not be settled, or
            // its number failed to parse.
            return newWeight;
        }

        protected void MatchTareGroup(Match match)
        {
            // This runs only after the tare pattern matched, so a matched Error group gives false
            // and any other matching reply gives true.
            if (IsGroupSuccessful(ErrorFieldName))
            {
                Result = false;
            }
            else
            {
                Result = true;
            }
        }

        /// <summary>
        /// Clone Generic Protocol object.
        /// </summary>
        /// <returns>Cloned object.</returns>
        public override object Clone()
        {
            Generic dst = null;
            // Passing null asks the protected overload to create a new Generic with the same Name.
            return Clone(ref dst);
        }

        /// <summary>
        /// Protected clone method for copying Generic Protocol object.
        /// </summary>
        /// <param name="dst">Destination Generic Protocol object.</param>
        /// <returns>Cloned Generic Protocol object.</returns>
        protected object Clone(ref Generic dst)
        {
            // A destination supplied by the caller, for example by GenericClone, is filled in
            // place rather than replaced.
            if (dst == null)
                dst = new Generic(Name);

            // clone members of Shared/ProtocolBase
            ProtocolBase pb = dst;
            // Only the members copied by ProtocolBase.Clone are transferred. The parse results and
            // GroupsToMatch contents of this object are not, so the copy keeps whatever its own
            // constructor set up.
            base.Clone(ref pb);

            return dst;
        }

        /// <summary>
        /// Lets a derived type with a parameterless constructor clone itself as its own type. T is
        /// created first, so Clone(ref Generic) sees a non-null destination, skips creating a
        /// Generic, and only copies the ProtocolBase members into it.
        /// </summary>
        protected object GenericClone<T>(ref T dst) where T : Generic, new()
        {
            if (dst == null)
                dst = new T();

            // clone members of Shared/Generic/Generic.cs
            Generic generic = dst;
            Clone(ref generic);

            return dst;
        }
        #endregion

        #region Private Methods and Classes
        /// <summary>
        /// Immutable pairing of a regex group name with the unit it signals. Name must equal a
        /// group name in the response pattern exactly, since it is used directly as the key into
        /// Match.Groups.
        /// </summary>
        private class UnitField
        {
            #region Private data members
            private string m_name;
            private Weight.WeightUnits m_unit;
            #endregion

            #region Constructors
            public UnitField(string name, Weight.WeightUnits unit)
            {
                m_name = name;
                m_unit = unit;
            }
            #endregion

            #region Properties
            public string Name
            {
                get { return m_name; }
            }

            public Weight.WeightUnits Unit
            {
                get { return m_unit; }
            }
            #endregion
        }
        #endregion
    }
}
