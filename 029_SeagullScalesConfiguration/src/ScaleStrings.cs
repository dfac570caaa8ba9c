using System.Windows.Forms;
using Seagull.Scales.Configuration.Properties;

namespace Seagull.Scales.Configuration
{
    /// <summary>
    /// Display names of the tare and stable-weight methods.
    /// </summary>
    public static class ScaleStrings
    {
        public static string GetTareMethodName(TareMethod tareMethod)
        {
            switch (tareMethod)
            {
                case TareMethod.Automatic: return Resources.ScaleFeatureUsage_Auto;
                case TareMethod.UseScale: return Resources.ScaleFeatureUsage_UseScale;
                case TareMethod.Simulate: return Resources.ScaleFeatureUsage_UsePC;
                default: return Resources.IdsNone;
            }
        }

        public static string GetStableWeightMethodName(StableWeightMethod stableWeightMethod)
        {
            switch (stableWeightMethod)
            {
                case StableWeightMethod.ScaleBuiltIn: return Resources.ScaleFeatureUsage_UseScale;
                case StableWeightMethod.ImmediateWeight: return Resources.ScaleFeatureUsage_UsePC;
                default: return Resources.ScaleFeatureUsage_Auto;
            }
        }
    }

    /// <summary>A tare method in a list, shown by its display name.</summary>
    public class TareMethodItem : ComboBoxItem
    {
        private readonly TareMethod _tareMethod;

        public TareMethodItem(TareMethod tareMethod, string name) : base(name)
        {
            _tareMethod = tareMethod;
        }

        public TareMethod TareMethod { get { return _tareMethod; } }
    }

    /// <summary>A stable-weight method in a list, shown by its display name.</summary>
    public class StableWeightMethodItem : ComboBoxItem
    {
        private readonly StableWeightMethod _stableWeightMethod;

        public StableWeightMethodItem(StableWeightMethod stableWeightMethod, string name) : base(name)
        {
            _stableWeightMethod = stableWeightMethod;
        }

        public StableWeightMethod StableWeightMethod { get { return _stableWeightMethod; } }
    }

    /// <summary>
    /// Help for the scale dialogs, opened from the help file set by the host.
    /// </summary>
    public static class HelpUtility
    {
        public static void InitializeHelpPath(string helpPath)
        {
            Seagull.Framework.Utility.HelpUtility.HelpPath = helpPath;
        }

        public static void ShowTopic(Control parent, string topic)
        {
            Seagull.Framework.Utility.HelpUtility.ShowTopic(parent, topic);
        }
    }
}
