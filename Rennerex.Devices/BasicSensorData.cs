/*
 * Keeps sensor readings in a private list: the protected overload builds a DataPoint from value,
 * mark and time and passes it to the internal overload, which appends it, while GetDataPoints and
 * Count read that list.
 */
using System;
using System.Collections.Generic;

namespace Rennerex.Devices
{
    public class BasicSensorData : SensorData
    {
//Implementation of abstract method

        #region Abstract Implementation

        private List<DataPoint> data = new List<DataPoint>();

        public override List<DataPoint> GetDataPoints()
        {
            // A new list is returned, so callers adding or removing entries leave the stored list
            // unchanged.
            var retVal = new List<DataPoint>();

            foreach (var dp in data)
            {
                var newDp = dp;
                retVal.Add(newDp);
            }

            return retVal;
        }

        #endregion

        protected override void AddDataPoint(float value, bool marked, DateTime time)
        {
            var dp = new DataPoint();
            dp.Data = value;
            dp.IsMarked = marked;
            dp.Time = time;

            AddDataPoint(dp);
        }

        internal void AddDataPoint(DataPoint dp)
        {
            data.Add(dp);
        }

        protected override int Count
        {
            get { return data.Count; }
        }
    }
}
