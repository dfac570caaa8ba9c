/*
 * Gives typed access to the library's localized strings: each property looks its name up through
 * one shared ResourceManager, using Culture when it is set.
 */
namespace Seagull.Scales.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The strings of Resources.resx.
    /// </summary>
    internal static class Resources
    {
        /// <summary>
        /// Created on the first read of ResourceManager and reused by every later lookup.
        /// </summary>
        private static ResourceManager _resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (_resourceManager == null)
                    _resourceManager = new ResourceManager("Seagull.Scales.Properties.Resources", typeof(Resources).Assembly);
                return _resourceManager;
            }
        }

        /// <summary>
        /// Left null, the lookups use the current UI culture.
        /// </summary>
        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// GetString returns null when the resources have no entry by this name.
        /// </summary>
        internal static string IdsNotEnoughDataException { get { return ResourceManager.GetString("IdsNotEnoughDataException", Culture); } }
        internal static string IdsNoDataInTimeWindowException { get { return ResourceManager.GetString("IdsNoDataInTimeWindowException", Culture); } }
        internal static string IdsNoUnitsReportedError { get { return ResourceManager.GetString("IdsNoUnitsReportedError", Culture); } }
        internal static string IdsUnitsDontMatchScaleSettingsError { get { return ResourceManager.GetString("IdsUnitsDontMatchScaleSettingsError", Culture); } }
        internal static string WeightName_Pounds { get { return ResourceManager.GetString("WeightName_Pounds", Culture); } }
        internal static string WeightName_Ounces { get { return ResourceManager.GetString("WeightName_Ounces", Culture); } }
    }
}
