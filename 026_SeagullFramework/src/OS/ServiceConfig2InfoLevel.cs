namespace Seagull.Framework.OS
{
    /// <summary>
    /// Contains the SERVICE_CONFIG_* defines from the winsvc.h file.
    /// </summary>
    public enum ServiceConfig2InfoLevel
    {
        SERVICE_CONFIG_DESCRIPTION         = 0x00000001,
        SERVICE_CONFIG_FAILURE_ACTIONS     = 0x00000002,
        /// <summary>
        /// Level 2 takes SERVICE_FAILURE_ACTIONS, and level 3 takes
        /// SERVICE_DELAYED_AUTO_START_INFO.
        /// </summary>
        SERVICE_CONFIG_DELAYED_AUTO_START_INFO = 0x00000003,
    }
}
