using System;
using System.ComponentModel;
using System.Globalization;
using Seagull.Controls;
using Seagull.Scales.Configuration.Properties;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// Links the settings of a scale display with a property grid; derived classes add the
    /// settings of one display type.
    /// </summary>
    internal class ScalePropertyGridData
    {
        protected ScaleInput _scaleInput;

        internal ScalePropertyGridData(ScaleInput scaleInput, Weight.WeightUnits weightUnits)
        {
            _scaleInput = scaleInput;
        }

        /// <summary>Saves the settings shared by all display types.</summary>
        public virtual void SavePropertyGridData(ScaleAppearanceSettings appearanceSettings)
        {
            appearanceSettings.DecimalPlaces = _scaleInput.DigitsAfterDecimalPoint;
            appearanceSettings.ShowWeightUnits = _scaleInput.WeightUnitsVisible;
        }
    }

    /// <summary>A property name looked up in the resources by its id.</summary>
    internal class ScaleDisplayNameAttribute : DisplayNameAttribute
    {
        private readonly string _stringId;

        public ScaleDisplayNameAttribute(string stringId)
        {
            _stringId = stringId;
        }

        public override string DisplayName
        {
            get { return Resources.ResourceManager.GetString(_stringId) ?? _stringId; }
        }
    }

    /// <summary>Shows the border styles by their display names in a property grid.</summary>
    public class ScaleBorderConverter : EnumConverter
    {
        public ScaleBorderConverter()
            : base(typeof(ScaleDisplayBorderStyle))
        {
        }

        private static string GetName(ScaleDisplayBorderStyle style)
        {
            switch (style)
            {
                case ScaleDisplayBorderStyle.Solid: return Resources.BorderStyleName_FixedSingle;
                case ScaleDisplayBorderStyle.Fixed3D: return Resources.BorderStyleName_Fixed3D;
                default: return Resources.BorderStyleName_None;
            }
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is ScaleDisplayBorderStyle)
                return GetName((ScaleDisplayBorderStyle)value);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            foreach (ScaleDisplayBorderStyle style in Enum.GetValues(typeof(ScaleDisplayBorderStyle)))
            {
                if (GetName(style) == value as string)
                    return style;
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
