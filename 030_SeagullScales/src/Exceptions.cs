using System;

namespace Seagull.Scales
{
    /// <summary>   
    /// Exception class that pops up when trying to determine if a series of readings from the
    /// weight tracking class are stable.  Usually thrown when there are less than two readings in a specified timeframe.
    /// </summary>
    public class NotEnoughDataException : ApplicationException
    {
        /// <summary>
        /// Exception class that pops up when trying to determine if a series of readings from the
        /// weight tracking class are stable.  Usually thrown when there are less than two readings in a specified timeframe.
        /// </summary>
        public NotEnoughDataException() : base(Properties.Resources.IdsNotEnoughDataException) { }
    }

    /// <summary>
    /// Exception that pops up when accessing the weight tracking class to get a series of readings restricted by 
    /// a start and end time.  Throws when no data is beteen those timestamps.
    /// </summary>
    public class NoDataInTimeWindowException : ApplicationException
    {
        /// <summary>
        /// Exception that pops up when accessing the weight tracking class to get a series of readings restricted by 
        /// a start and end time.  Throws when no data is beteen those timestamps.
        /// </summary>
        public NoDataInTimeWindowException() : base(Properties.Resources.IdsNoDataInTimeWindowException) { }
    }
}
