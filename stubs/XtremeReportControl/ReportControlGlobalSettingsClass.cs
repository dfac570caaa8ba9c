// Stand-in for the ActiveX report grid's global settings object: keeps the licence text for the process.
namespace XtremeReportControl
{
    public class ReportControlGlobalSettingsClass : ReportControlGlobalSettings
    {
        static string _license;

        public string License
        {
            get { return _license; }
            set { _license = value; }
        }

        /// <summary>A new, empty layout exchange.</summary>
        public PropExchange CreatePropExchange() { return new PropExchange(); }
    }
}
