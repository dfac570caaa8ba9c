using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.Serialization;

namespace Seagull.Framework.Weights
{
    /// <summary>
    /// A weight value with its units. Add and Subtract change this instance, converting the other
    /// weight to these units first; the operators return new instances.
    /// </summary>
    [Serializable]
    public class Weight
    {
        public enum WeightUnits
        {
            FromScale, Unknown, Grams, Kilograms, Pounds, Ounces, Milligrams, MicroGrams, Carats, Newton,
            TroyOunces, Grain, Pennyweights, TaelHongKong, TaelSingapore, TaelTaiwan, Momme, Tical, Tola,
            Tons, LongTons, MetricTons, Mesghal, Baht, Drams
        }

        // Grams per unit, name and abbreviation of each concrete unit.
        private static readonly Dictionary<WeightUnits, double> GramsPerUnit = new Dictionary<WeightUnits, double>
        {
            { WeightUnits.Grams, 1.0 }, { WeightUnits.Kilograms, 1000.0 }, { WeightUnits.Pounds, 453.59237 },
            { WeightUnits.Ounces, 28.349523125 }, { WeightUnits.Milligrams, 0.001 }, { WeightUnits.MicroGrams, 0.000001 },
            { WeightUnits.Carats, 0.2 }, { WeightUnits.Newton, 1000.0 / 9.80665 }, { WeightUnits.TroyOunces, 31.1034768 },
            { WeightUnits.Grain, 0.06479891 }, { WeightUnits.Pennyweights, 1.55517384 }, { WeightUnits.TaelHongKong, 37.799364167 },
            { WeightUnits.TaelSingapore, 37.7994 }, { WeightUnits.TaelTaiwan, 37.5 }, { WeightUnits.Momme, 3.75 },
            { WeightUnits.Tical, 15.244 }, { WeightUnits.Tola, 11.6638038 }, { WeightUnits.Tons, 907184.74 },
            { WeightUnits.LongTons, 1016046.9088 }, { WeightUnits.MetricTons, 1000000.0 }, { WeightUnits.Mesghal, 4.6083 },
            { WeightUnits.Baht, 15.244 }, { WeightUnits.Drams, 1.7718451953125 }
        };

        private static readonly Dictionary<WeightUnits, string[]> UnitNames = new Dictionary<WeightUnits, string[]>
        {
            { WeightUnits.FromScale, new[] { "From scale", "" } }, { WeightUnits.Unknown, new[] { "Unknown", "" } },
            { WeightUnits.Grams, new[] { "Grams", "g" } }, { WeightUnits.Kilograms, new[] { "Kilograms", "kg" } },
            { WeightUnits.Pounds, new[] { "Pounds", "lb" } }, { WeightUnits.Ounces, new[] { "Ounces", "oz" } },
            { WeightUnits.Milligrams, new[] { "Milligrams", "mg" } }, { WeightUnits.MicroGrams, new[] { "Micrograms", "\u00b5g" } },
            { WeightUnits.Carats, new[] { "Carats", "ct" } }, { WeightUnits.Newton, new[] { "Newtons", "N" } },
            { WeightUnits.TroyOunces, new[] { "Troy ounces", "ozt" } }, { WeightUnits.Grain, new[] { "Grains", "gr" } },
            { WeightUnits.Pennyweights, new[] { "Pennyweights", "dwt" } }, { WeightUnits.TaelHongKong, new[] { "Taels (Hong Kong)", "tl" } },
            { WeightUnits.TaelSingapore, new[] { "Taels (Singapore)", "tl" } }, { WeightUnits.TaelTaiwan, new[] { "Taels (Taiwan)", "tl" } },
            { WeightUnits.Momme, new[] { "Momme", "mom" } }, { WeightUnits.Tical, new[] { "Ticals", "ti" } },
            { WeightUnits.Tola, new[] { "Tolas", "t" } }, { WeightUnits.Tons, new[] { "Tons", "tn" } },
            { WeightUnits.LongTons, new[] { "Long tons", "LT" } }, { WeightUnits.MetricTons, new[] { "Metric tons", "t" } },
            { WeightUnits.Mesghal, new[] { "Mesghals", "msg" } }, { WeightUnits.Baht, new[] { "Baht", "bt" } },
            { WeightUnits.Drams, new[] { "Drams", "dr" } }
        };

        private double _value;
        private WeightUnits _units;

        public Weight()
        {
        }

        public Weight(double value, WeightUnits units)
        {
            _value = value;
            _units = units;
        }

        public Weight(Weight weight)
            : this(weight.Value, weight.Units)
        {
        }

        [XmlElement("Value")]
        public double Value
        {
            get { return _value; }
            set { _value = value; }
        }

        [XmlElement("Units")]
        public WeightUnits Units
        {
            get { return _units; }
            set { _units = value; }
        }

        /// <summary>Adds the other weight, in these units, to this one; a null weight adds nothing.</summary>
        public void Add(Weight weight)
        {
            if (weight != null)
                _value += Convert(weight, _units).Value;
        }

        public void Subtract(Weight weight)
        {
            if (weight != null)
                _value -= Convert(weight, _units).Value;
        }

        /// <summary>Compares by value, the other weight converted to these units.</summary>
        public int CompareTo(Weight weight)
        {
            return weight == null ? 1 : _value.CompareTo(Convert(weight, _units).Value);
        }

        public static Weight operator +(Weight left, Weight right)
        {
            Weight result = new Weight(left);
            result.Add(right);
            return result;
        }

        public static Weight operator -(Weight left, Weight right)
        {
            Weight result = new Weight(left);
            result.Subtract(right);
            return result;
        }

        public static bool operator <(Weight left, Weight right) { return left.CompareTo(right) < 0; }
        public static bool operator >(Weight left, Weight right) { return left.CompareTo(right) > 0; }
        public static bool operator <=(Weight left, Weight right) { return left.CompareTo(right) <= 0; }
        public static bool operator >=(Weight left, Weight right) { return left.CompareTo(right) >= 0; }

        /// <summary>
        /// The weight in other units. FromScale and Unknown have no size, so a weight in or to them
        /// keeps its value.
        /// </summary>
        public static Weight Convert(Weight weight, WeightUnits units)
        {
            double from, to;
            if (weight.Units == units || !GramsPerUnit.TryGetValue(weight.Units, out from) || !GramsPerUnit.TryGetValue(units, out to))
                return new Weight(weight.Value, units);
            return new Weight(weight.Value * from / to, units);
        }

        public static string GetLocalizedUnitName(WeightUnits units)
        {
            return UnitNames[units][0];
        }

        /// <summary>The value with the given decimals, followed by the unit's abbreviation when asked for.</summary>
        public static string GetDisplayedWeight(double value, WeightUnits units, int digitsAfterDecimalPoint, bool showUnits)
        {
            string text = value.ToString("F" + Math.Max(0, digitsAfterDecimalPoint), CultureInfo.CurrentCulture);
            string abbreviation = UnitNames[units][1];
            return showUnits && abbreviation.Length > 0 ? text + " " + abbreviation : text;
        }

        /// <summary>FromScale followed by every concrete unit, for lists.</summary>
        public static WeightUnitsItem[] EnumerateWeightUnits()
        {
            List<WeightUnitsItem> items = new List<WeightUnitsItem>();
            foreach (WeightUnits units in Enum.GetValues(typeof(WeightUnits)))
            {
                if (units != WeightUnits.Unknown)
                    items.Add(new WeightUnitsItem(units, GetLocalizedUnitName(units)));
            }
            return items.ToArray();
        }

        public override string ToString()
        {
            return GetDisplayedWeight(_value, _units, 2, true);
        }
    }

    /// <summary>A list entry pairing weight units with their display name.</summary>
    public class WeightUnitsItem
    {
        private readonly Weight.WeightUnits _units;
        private readonly string _name;

        public WeightUnitsItem(Weight.WeightUnits units, string name)
        {
            _units = units;
            _name = name;
        }

        public Weight.WeightUnits Units { get { return _units; } }

        public override string ToString()
        {
            return _name;
        }
    }
}
