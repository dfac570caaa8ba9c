using System.ComponentModel;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// The style of the border that surrounds the scale display area.
    /// </summary>
    [TypeConverter(typeof(ScaleBorderConverter))]
    public enum ScaleDisplayBorderStyle
    {
        /// <summary>
        /// No border is displayed.
        /// </summary>
        None,

        /// <summary>
        /// A simple line border is displayed.
        /// </summary>
        Solid,

        /// <summary>
        /// A 3D border is displayed.
        /// </summary>
        Fixed3D
    }
}
