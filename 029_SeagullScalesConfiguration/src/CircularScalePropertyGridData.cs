/*
 * Lets a property grid edit the circular scale display's minimum and maximum values, major and
 * minor tick divisions and tick-mark text size. Each property reads and writes straight through to
 * the wrapped control, so a change in the grid appears on the display at once.
 * SavePropertyGridData runs the base save first, then copies those five live values into the scale
 * input's circular properties and stores them on the appearance settings.
 */
using System.ComponentModel;
using Seagull.Controls;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// The class used to link the circular scale control settings with a
    /// property grid.
    /// </summary>
    internal class CircularScalePropertyGridData : ScalePropertyGridData
    {
        /// <summary>
        /// The live display that the grid properties read from and write to; no separate copy of
        /// the values is kept here.
        /// </summary>
        CircularScaleBaseControl _circularScaleDisplay;

        internal CircularScalePropertyGridData(ScaleInput scaleInput, Weight.WeightUnits weightUnits, CircularScaleBaseControl circularScaleDisplay)
            : base(scaleInput, weightUnits)
        {
            _circularScaleDisplay = circularScaleDisplay;
        }

        /// <summary>
        /// Overridden SavePropertyGridData method.
        /// </summary>
        /// <param name="appearanceSettings">The ScaleAppearanceSettings to set.</param>
        public override void SavePropertyGridData(ScaleAppearanceSettings appearanceSettings)
        {
            // The base save runs first, and the circular block is then assigned on top of it.
            base.SavePropertyGridData(appearanceSettings);
            CircularScaleProperties circularScaleProperties; 
            DigitalScaleProperties digitalScaleProperties; 
            // Starts from the scale input's current circular properties, so any fields not
            // overwritten below keep their existing values.
            _scaleInput.GetScaleTypeProperties(out circularScaleProperties, out digitalScaleProperties);
            circularScaleProperties.MinValue = MinimumValue;
            circularScaleProperties.MaxValue = MaximumValue;
            circularScaleProperties.MajorTickDivisions = MajorTickDivisions;
            circularScaleProperties.MinorTickDivisions = MinorTickDivisions;
            circularScaleProperties.TickMarkTextPointSize = TickMarkTextPointSize;
            // Assigning the updated properties back is what carries the edits into the saved
            // appearance settings.
            appearanceSettings.CircularScaleProperties = circularScaleProperties;
        }

        /// <summary>
        /// The PropertyGrid uses DefaultValue to show values that differ from it in bold and to
        /// offer Reset; each default here should match the control's own initial value.
        /// </summary>
        [DefaultValueAttribute(0.0f)]
        [ScaleDisplayDescription("ScalePropertyGridPropertyDescription_MinimumValue")]
        [ScaleDisplayCategory("ScalePropertyGridCategory_ScaleDisplayOptions")]
        [ScaleDisplayName("ScalePropertyGridName_MinimumValue")]
        public float MinimumValue
        {
            get { return _circularScaleDisplay.MinValue; }
            set { _circularScaleDisplay.MinValue = value; }
        }

        [ScaleDisplayDescription("ScalePropertyGridPropertyDescription_MaximumValue")]
        [ScaleDisplayCategory("ScalePropertyGridCategory_ScaleDisplayOptions")]
        [DefaultValueAttribute(100.0f)]
        [ScaleDisplayName("ScalePropertyGridName_MaximumValue")]
        public float MaximumValue
        {
            get { return _circularScaleDisplay.MaxValue; }
            set { _circularScaleDisplay.MaxValue = value; }
        }

        /// <summary>
        /// The major tick count divides the range from MinimumValue to MaximumValue, for example 0
        /// to 100 with 10 divisions.
        /// </summary>
        [ScaleDisplayName("ScalePropertyGridName_MajorTickDivisions")]
        [DefaultValueAttribute(10)]
        [ScaleDisplayDescription("ScalePropertyGridPropertyDescription_MajorTickDivisions")]
        [ScaleDisplayCategory("ScalePropertyGridCategory_ScaleDisplayOptions")]
        public int MajorTickDivisions
        {
            get { return _circularScaleDisplay.MajorTickDivisions; }
            set { _circularScaleDisplay.MajorTickDivisions = value; }
        }

        [ScaleDisplayName("ScalePropertyGridName_MinorTickDivisions")]
        [ScaleDisplayCategory("ScalePropertyGridCategory_ScaleDisplayOptions")]
        [DefaultValueAttribute(2)]
        [ScaleDisplayDescription("ScalePropertyGridPropertyDescription_MinorTickDivisions")]
        public int MinorTickDivisions
        {
            get { return _circularScaleDisplay.MinorTickDivisions; }
            set { _circularScaleDisplay.MinorTickDivisions = value; }
        }

        [ScaleDisplayCategory("ScalePropertyGridCategory_ScaleDisplayOptions")]
        [ScaleDisplayName("ScalePropertyGridName_TickMarkTextPointSize")]
        [ScaleDisplayDescription("ScalePropertyGridPropertyDescription_TickMarkTextPointSize")]
        [DefaultValue(8.0f)]
        public float TickMarkTextPointSize
        {
            get { return _circularScaleDisplay.TickMarkTextPointSize; }
            set { _circularScaleDisplay.TickMarkTextPointSize = value; }
        }

    }
}
