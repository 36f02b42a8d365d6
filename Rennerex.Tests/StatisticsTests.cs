/*
 * Checks CalcStats and MultiStats against figures worked out by hand on small series. Point and
 * HighAlarm implement the data-point and alarm interfaces with settable time, value and limit and
 * fixed values for the rest. HighAlarm is an enabled high cumulative alarm whose single range
 * takes AlarmLimit as its high bound.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rennerex.Shared.Base.Statistics;
using Rennerex.ViewMonitorData;
using Xunit;

namespace Rennerex.Tests
{
    public class StatisticsTests
    {
        private class Point : IDatapoint
        {
            public DateTime Time { get; set; }
            public double FValue { get; set; }
            public int PointNumber { get; set; }
            public bool IsMarked { get; set; }
        }

        private class HighAlarm : IMDAlarm
        {
            public Guid? MDAlarmID => null;
            public double? AlarmLimit { get; set; }
            public double? Threshold => 0;
            public int? AlarmNumber => 1;
            public Alarms CalcAlarmType => Alarms.ALRM_CUMULATIVE_TOT;
            public Alarm_ AlarmMode => Alarm_.HIGH;
            public Guid? AlarmType => null;
            public bool? Enabled => true;
            public bool? IsHighType => true;
            public bool? IsTriggered => false;
            public DateTime? TimeTriggered => null;
            /// <summary>
            /// The range's high bound follows AlarmLimit, 46 in the test.
            /// </summary>
            public IAlarmRange[] AlarmRanges => new[] { new IAlarmRange { HighRange = AlarmLimit } };
        }

        [Fact]
        public void CalcStatsComputesTheFiguresAndTheTimeAboveAHighAlarm()
        {
            var start = new DateTime(2026, 1, 1, 8, 0, 0);
            // Against the limit of 46, the points over it are 48 and 50 at minutes 10 and 20 and
            // 52 at minute 40: three points in two runs.
            double[] values = { 40, 48, 50, 42, 52, 44 };
            var points = values.Select((v, i) => (IDatapoint)new Point { Time = start.AddMinutes(10 * i), FValue = v, PointNumber = i + 1 }).ToList();

            // The 600-second interval counts each point over the limit as 10 minutes: 30 minutes
            // in all, and the longest run, 48 and 50, lasts 20 minutes from minute 10.
            var stats = new CalcStats(points, new IMDAlarm[] { new HighAlarm { AlarmLimit = 46 } }, false, 600);
            stats.RefreshCalculationsFast();

            // Average is 276 / 6 = 46 and range 52 - 40 = 12.
            Assert.Equal(46, stats.CalcAverage, 6);
            Assert.Equal(12, stats.CalcRange, 6);
            Assert.Equal(52m, stats.CalcValDateHigh.Value);
            Assert.Equal(start.AddMinutes(40), stats.CalcValDateHigh.Date);
            Assert.Equal(40m, stats.CalcValDateLow.Value);

            CalcAlarmStats alarm = stats.AlarmStats.Single();
            Assert.Equal(3, alarm.PointExceedLimit);
            Assert.Equal(TimeSpan.FromMinutes(30), alarm.TimeExceedLimit);
            Assert.Equal(TimeSpan.FromMinutes(20), alarm.LongestTimeExceedLimit);
            Assert.Equal(start.AddMinutes(10), alarm.LongestTimeExceedLimitAtTime);
            Assert.Equal(2, alarm.NumberOfContinuousEvents);
            // (2 + 4 + 6) degrees over the limit, 10 minutes each
            Assert.Equal(120, alarm.DegreeMinuteExceedLimit.Value, 6);

            // a second refresh counts the same events again, not on top
            alarm.RefreshCalculations();
            Assert.Equal(2, alarm.NumberOfContinuousEvents);
        }

        [Fact]
        public void MultiStatsGivesMaxMinMeanAndSampleStandardDeviation()
        {
            // Mean is 20 / 4 = 5; squared deviations 1 + 9 + 9 + 1 = 20 divided by n - 1 = 3 give
            // the sample deviation sqrt(20/3), compared rounded to 9 places.
            MultiStats.StatsStruct stats = MultiStats.GetStats(new double[] { 4, 2, 8, 6 });

            Assert.Equal(8, stats.Max);
            Assert.Equal(2, stats.Min);
            Assert.Equal(6, stats.Delta);
            Assert.Equal(5, stats.Mean);
            Assert.Equal(Math.Round(Math.Sqrt(20.0 / 3), 9), stats.StandardDeviation);
        }
    }
}
