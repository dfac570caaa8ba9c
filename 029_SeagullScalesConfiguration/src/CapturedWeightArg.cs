/*
 * Carries one captured weight reading as event data. Net, tare and gross are fixed when the object
 * is built, so all three stay consistent for every reader.
 */
using System;
using Seagull.Framework.Weights;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// Event arguments that expose the captured net, tare and gross weights
    /// as read only properties.
    /// </summary>
    public class CapturedWeightArg : EventArgs
    {
        private Weight _netWeight;
        private Weight _tareWeight;
        private Weight _grossWeight;

        public CapturedWeightArg(Weight netWeight)
            : this(netWeight, null)
        {
        }

        public CapturedWeightArg(Weight netWeight, Weight tareWeight)
        {
            _netWeight = netWeight;
            // A missing tare becomes zero in the net weight's units, so gross then equals net.
            // netWeight must not be null, because its Units are read here.
            _tareWeight = tareWeight ?? new Weight(0, netWeight.Units);
            // Gross is computed once here. The fields have no setters, so gross always equals the
            // net and tare passed in.
            _grossWeight = _netWeight + _tareWeight;
        }

        public Weight NetWeight
        {
            get { return _netWeight; }
        }

        public Weight TareWeight
        {
            get { return _tareWeight; }
        }

        public Weight GrossWeight
        {
            get { return _grossWeight; }
        }
    }
}
