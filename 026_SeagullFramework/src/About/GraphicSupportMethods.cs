namespace Seagull.Framework.About
{

    /// <summary>
    /// Specifies methods for handling graphic support in AboutControl and SplashControl.
    /// </summary>
    public enum GraphicSupportMethods
    {
        /// <summary>
        /// Use the default settings for handling graphic support.
        /// </summary>
        Default,
        
        /// <summary>
        /// Do not draw the Graphic Support Area.
        /// </summary>
        None,

        /// <summary>
        /// Use the custom settings for handling graphic support.
        /// </summary>
        Custom
    }
}
