/*
 * Keeps a bounded, time-ordered list of weight readings, each stamped when added, and measures how
 * far they spread within a time window. Add appends and drops the oldest entry past MaxReadings.
 * VarianceAmount finds the readings inside the window and returns their range as a percentage of
 * the largest one. All list access except NumberOfWeightReadings happens under a lock on the list.
 */
using System;
using System.Collections.Generic;

namespace Seagull.Scales
{
    public class WeightTracker
    {
        private const int DefaultMaximumReadings = 100;
        private int _maxReadings;
        private List<WeightPoint> _weightReadings = new List<WeightPoint>();

        public WeightTracker()
        {
            MaxReadings = DefaultMaximumReadings;
        }

        public WeightTracker(int maxReadingsToTrack)
        {
            MaxReadings = maxReadingsToTrack;
        }

        /// <summary>
        /// Setting a lower value doesn't trim the list, and each Add removes only one entry, so a
        /// shrink takes effect after Flush. StartConnection flushes before resizing.
        /// </summary>
        public int MaxReadings
        {
            get { return _maxReadings; }
            set { _maxReadings = value; }
        }

        internal int NumberOfWeightReadings
        {
            get { return _weightReadings.Count; }
        }

        public void Add(Weight reading)
        {
            lock (_weightReadings)
            {
                _weightReadings.Add(new WeightPoint(reading));

                // Remove oldest reading if the list is larger than MaxReadings
                if (_weightReadings.Count > MaxReadings)
                {
                    _weightReadings.RemoveAt(0);
                }
            }
        }

        public void Flush()
        {
            lock (_weightReadings)
            {
                _weightReadings.Clear();
            }
        }

        /// <summary>
        /// Based on the weight readings between the supplied start and end times, 
        /// report what the stability (variance) of those readings is.
        /// </summary>
        /// <param name="windowStartTime">The start time for the readings to be compared.</param>
        /// <param name="windowEndTime">The end time for readings to be compared.</param>
        /// <param name="windowSampleSize">The amount of readings that were compared.</param>
        /// <returns>The variance of the weight readings between the specified start and end times.</returns>
        public double VarianceAmount(DateTime windowStartTime, DateTime windowEndTime, out int windowSampleSize)
        {
            double variance = 0;
            double min = Double.MaxValue;
            double max = Double.MinValue;
            windowSampleSize = 0;

            // The window start must be strictly earlier than its end.
            if (windowStartTime.Ticks >= windowEndTime.Ticks)
            {
                throw new ArgumentException("The window start time must be more recent thant he window end time");
            }

            lock (_weightReadings)
            {
                // Fewer than two stored readings cannot show a spread.
                if (_weightReadings.Count <= 1)
                {
                    throw new NotEnoughDataException();
                }

                // Readings are appended with DateTime.Now, so the list is in time order: the first
                // reading at or after the start and the last at or before the end bound the
                // window. If the window falls between two readings, the end index is below the
                // start index, and the size check throws NotEnoughDataException.
                SearchHelper helper = new SearchHelper(windowStartTime, windowEndTime);
                int startTimeIndex = _weightReadings.FindIndex(helper.BeginTimePredicate);

                if (startTimeIndex < 0)
                {
                    throw new NoDataInTimeWindowException();
                }

                int endTimeIndex = _weightReadings.FindLastIndex(helper.EndTimePredicate);

                if (endTimeIndex < 0)
                {
                    throw new NoDataInTimeWindowException();
                }

                windowSampleSize = (endTimeIndex - startTimeIndex + 1);

                if (windowSampleSize <= 1)
                {
                    throw new NotEnoughDataException();
                }

                // Only the extremes matter; the result is a range, not a statistical variance.
                for (int i = startTimeIndex; i <= endTimeIndex; i++)
                {
                    if (_weightReadings[i].WeightReading.Value < min)
                    {
                        min = _weightReadings[i].WeightReading.Value;
                    }

                    if (_weightReadings[i].WeightReading.Value > max)
                    {
                        max = _weightReadings[i].WeightReading.Value;
                    }
                }
            }

            double weightDifference = max - min;

            // The range is scaled by max, or by min when max is zero. Readings 99, 100 and 101
            // give 100 * 2 / 101 ≈ 1.98, and -2 and 0 give 100. Equal readings give 0.
            if (weightDifference > 0)
            {
                if (max != 0)
                {
                    variance = 100 * Math.Abs(weightDifference / max);
                }
                else if (min != 0)
                {
                    variance = 100 * Math.Abs(weightDifference / min);
                }
            }

            return variance;
        }

        /// <summary>
        /// Pairs a reading with the time it was recorded; the one-argument constructor stamps it
        /// with DateTime.Now.
        /// </summary>
        private class WeightPoint
        {
            private Weight _weightReading;
            private DateTime _timestamp;

            public WeightPoint(Weight reading)
            {
                _weightReading = reading;
                _timestamp = System.DateTime.Now;
            }

            public WeightPoint(Weight reading, DateTime timestamp)
            {
                _weightReading = reading;
                _timestamp = timestamp;
            }

            public Weight WeightReading
            {
                get { return _weightReading; }
            }

            public DateTime Timestamp
            {
                get { return _timestamp; }
            }
        }

        /// <summary>
        /// Holds the window bounds so that its predicates can be passed to List.FindIndex and
        /// FindLastIndex.
        /// </summary>
        private class SearchHelper
        {
            private DateTime m_windowStartTime;
            private DateTime m_windowEndTime;

            public SearchHelper(DateTime windowStartTime, DateTime windowEndTime)
            {
                m_windowStartTime = windowStartTime;
                m_windowEndTime = windowEndTime;
            }

            public bool BeginTimePredicate(WeightPoint weightPoint)
            {
                return weightPoint.Timestamp.Ticks >= m_windowStartTime.Ticks;
            }

            public bool EndTimePredicate(WeightPoint weightPoint)
            {
                return weightPoint.Timestamp.Ticks <= m_windowEndTime.Ticks;
            }
        }
    }
}
