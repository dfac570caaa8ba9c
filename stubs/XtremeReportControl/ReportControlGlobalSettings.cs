// Stand-in for the ActiveX report grid's global settings interface.
namespace XtremeReportControl
{
    public interface ReportControlGlobalSettings
    {
        /// <summary>Licence text the grid controls of this process are created under.</summary>
        string License { get; set; }
    }
}
