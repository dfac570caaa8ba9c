using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace Seagull.Scales
{
    /// <summary>
    /// How a weight is tared: automatic choice, the scale's own
    /// tare command, a tare emulated on the PC, or none.
    /// </summary>
    public enum TareMethod
    {
        Automatic,
        UseScale,
        Simulate,
        None
    }

    /// <summary>
    /// How stability is judged: the scale's stable-weight command when it has one, else readings
    /// over a period (StableWeightPeriod); always the scale (ScaleBuiltIn); or always immediate
    /// readings compared on the PC (ImmediateWeight).
    /// </summary>
    public enum StableWeightMethod
    {
        StableWeightPeriod,
        ScaleBuiltIn,
        ImmediateWeight
    }

    /// <summary>
    /// Polling, stability and tare settings of a scale.
    /// </summary>
    [Serializable]
    [XmlType(AnonymousType = true)]
    [DesignerCategory("code")]
    public class ProtocolSettings : ICloneable
    {
        private int _pollingInterval = 250;
        private int _stableWeightPeriod = 1000;
        private double _maximumPercentChange = 1.0;
        private Weight _minimumStableWeight = new Weight(0.0, Weight.WeightUnits.Grams);
        private TareMethod _tareMethod = TareMethod.Automatic;
        private StableWeightMethod _stableWeightMethod = StableWeightMethod.StableWeightPeriod;

        /// <summary>Milliseconds between polls.</summary>
        public int PollingInterval { get { return _pollingInterval; } set { _pollingInterval = value; } }

        /// <summary>Milliseconds of readings compared to judge stability.</summary>
        public int StableWeightPeriod { get { return _stableWeightPeriod; } set { _stableWeightPeriod = value; } }

        /// <summary>Largest spread, in percent, of readings that still count as stable.</summary>
        public double MaximumPercentChange { get { return _maximumPercentChange; } set { _maximumPercentChange = value; } }

        public Weight MinimumStableWeight { get { return _minimumStableWeight; } set { _minimumStableWeight = value; } }

        public TareMethod TareMethod { get { return _tareMethod; } set { _tareMethod = value; } }

        public StableWeightMethod StableWeightMethod { get { return _stableWeightMethod; } set { _stableWeightMethod = value; } }

        /// <summary>
        /// Throws ArgumentOutOfRangeException for a polling interval outside 10..1000 ms, a period
        /// outside 200..20000 ms or a negative percentage. Methods the protocol cannot do are set
        /// back to the automatic ones; the result tells whether nothing had to change.
        /// </summary>
        public bool Validate(IScale protocol)
        {
            if (_pollingInterval < 10 || _pollingInterval > 1000)
                throw new ArgumentOutOfRangeException("PollingInterval");
            if (_stableWeightPeriod < 200 || _stableWeightPeriod > 20000)
                throw new ArgumentOutOfRangeException("StableWeightPeriod");
            if (_maximumPercentChange < 0)
                throw new ArgumentOutOfRangeException("MaximumPercentChange");

            bool unchanged = true;
            if (protocol != null)
            {
                if (_tareMethod == TareMethod.UseScale && !protocol.CanUseScaleTare())
                {
                    _tareMethod = TareMethod.Automatic;
                    unchanged = false;
                }
                if ((_stableWeightMethod == StableWeightMethod.ScaleBuiltIn && !protocol.HasStableWeightCommand)
                    || (_stableWeightMethod == StableWeightMethod.ImmediateWeight && !protocol.HasImmediateWeightCommand))
                {
                    _stableWeightMethod = StableWeightMethod.StableWeightPeriod;
                    unchanged = false;
                }
            }
            return unchanged;
        }

        public object Clone()
        {
            ProtocolSettings clone = (ProtocolSettings)MemberwiseClone();
            if (_minimumStableWeight != null)
                clone._minimumStableWeight = new Weight(_minimumStableWeight);
            return clone;
        }
    }
}
