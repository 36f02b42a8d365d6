/*
 * Computes summary figures for arrays of doubles: a plain mean, and a single pass that gives
 * minimum, maximum, their difference, mean and sample standard deviation. Both methods are static
 * and share no state.
 */
using System;

namespace Rennerex.ViewMonitorData
{
    public class MultiStats
    {
        public MultiStats() { }



        /// <summary>
        /// Find the Mean Value of the given array
        /// </summary>
        /// <param name="vals">array of double type</param>
        /// <returns>Mean Value of the given array</returns>
        public static double GetMeanValue(double[] vals)
        {
            double allTotal = 0;

            foreach (double pVal in vals)
            {
                double dVal = pVal;
                allTotal += dVal;
            }

            // An empty array gives 0 divided by 0, which is NaN rather than an exception.
            return (allTotal / vals.Length);
        }


        /// <summary>
        /// The mean,min,max,delta and sdv of an array of values
        /// </summary>
        public struct StatsStruct
        {
            public double Max;
            public double Min;
            public double Delta;
            public double Mean;
            public double StandardDeviation;
        }

        public static StatsStruct GetStats(double[] vals)
        {
            StatsStruct returnObject = new StatsStruct();

            // Sorting a copy gets the minimum and maximum from its ends without reordering the
            // caller's array.
            double[] thisArray = (double[])vals.Clone();
            double allTotal = 0.0;
            double fllTotalSquared = 0.0;
            double standardDeviation=0.0;

            foreach (double pVal in vals)
            {
                double dVal = pVal;
                allTotal += dVal;
            }

            Array.Sort(thisArray);

            if (thisArray.Length != 0)
            {
                returnObject.Min = thisArray[0];
                returnObject.Max = thisArray[thisArray.Length - 1];
            }
            // For an empty array Min and Max keep their default of 0, so Delta is also 0.
            returnObject.Delta = returnObject.Max - returnObject.Min;
            if (thisArray.Length != 0)
            {
                returnObject.Mean = (double)(allTotal / thisArray.Length);
            }
            else
            {
                // An empty array gets the marker 999.99 instead of a division by zero.
                returnObject.Mean = 999.99;
            }

            foreach (double pVal in thisArray)
            {
                double dVal = pVal;
                fllTotalSquared = fllTotalSquared + ((dVal - returnObject.Mean) * (dVal - returnObject.Mean));
            }
            // Dividing by n minus 1 gives the sample deviation: {2, 4, 6} has mean 4, squared
            // differences summing to 8, 8 / 2 = 4, so the deviation is 2; one value gives 0 / 0,
            // which is NaN.
            fllTotalSquared = fllTotalSquared / (thisArray.Length - 1);
            fllTotalSquared = Math.Sqrt(fllTotalSquared);
            standardDeviation = Math.Round(fllTotalSquared, 9);

            returnObject.StandardDeviation = standardDeviation;

            return returnObject;
        }
    }
}
