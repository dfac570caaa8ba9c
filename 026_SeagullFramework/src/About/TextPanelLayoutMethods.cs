namespace Seagull.Framework.About
{

    /// <summary>
    /// Specifies methods for handling text panel layout in the AboutControl and
    /// SplashControl.
    /// </summary>
    public enum TextPanelLayoutMethods
    {
        /// <summary>
        /// Text panel goes under image.
        /// </summary>
        BottomOfImage,

        /// <summary>
        /// Text panel goes right of image.
        /// </summary>
        RightOfImage,

        /// <summary>
        /// Use a customly implemented text panel.
        /// </summary>
        Custom
    }
}
