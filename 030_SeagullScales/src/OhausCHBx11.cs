namespace Seagull.Scales
{
    /// <summary>
    /// Class OhausCHBx11.
    /// This class extends the Generic class and overrides all implemented 
    /// IScale (and relevent IDeviceBase) methods to properly work with 
    /// the OhausCHBx11 device.
    /// </summary>
    public class OhausCHBx11 : OhausAdventurer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OhausCHBx11"/> class.
        /// </summary>
        public OhausCHBx11()
            : base("Ohaus CHBx11")
        {
        }

        /// <summary>
        /// Passing the concrete type keeps the copy an OhausCHBx11 instead of an OhausAdventurer.
        /// </summary>
        public override object Clone()
        {
            OhausCHBx11 clone = null;

            return GenericClone<OhausCHBx11>(ref clone);
        }
    }
}
