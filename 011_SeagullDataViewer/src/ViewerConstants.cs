using System;
using Seagull.DataViewer.BarTender;

namespace Seagull.DataViewer
{
    internal delegate string DelegateCriteria ();
    /// <summary>
    /// Builds search criteria for one record, such as the labels of one print job id.
    /// </summary>
    internal delegate string DelegateCriteriaFromLong (long id);
}

namespace Seagull.DataViewer.BarTender
{
    /// <summary>
    /// Duplex mode, with zero left as Uninitialized so a value never set stays apart from None.
    /// </summary>
    enum EDuplexType
    {
        //	No other enums in the client are nullable, so 'Uninitizalized' by zero
        Uninitialized = 0,
        Full,
        Half,
        None
    }
}
