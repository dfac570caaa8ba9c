/*
 * Names seven filter kinds as fixed integer codes, None through Custom.
 */
namespace Seagull.DataViewer.UserActions
{
    enum FilterTypes
    {
        None = 0,
        All = 1,
        ByAction = 2,
        ByUser = 3,
        ByComputer = 4,
        Denied = 5,
        Custom = 6,
    }
}
