/*
 * Holds the results of reading a monitor: scalar settings (alarm limits, sampling rate, trip and
 * id fields), a list of GLN check-in and check-out records, a list of temperature samples and a
 * GLNLog. Records are appended with AddGln and AddTemp and read back through GlnList and TempList.
 * Each GLN record reports its times either as explicitly set values or as StartTime plus a token
 * count of seconds. Each temperature sample stores only an integer digital value and converts it
 * to and from degrees through Converter on every access.
 */
using System;
using System.Collections.Generic;

namespace Rennerex.Devices
{
    public class DownloadedMonitorConfig
    {
        /// <summary>
        /// These public fields are the same list instances that GlnList and TempList return, so
        /// AddGln, AddTemp and either property all change one shared list.
        /// </summary>
        public List<DownloadedMonitorGln> _glnList = new List<DownloadedMonitorGln>();
        public List<DownloadedMonitorTemp> _tempList = new List<DownloadedMonitorTemp>();
        public int AppId { get; set; }
        public int? CltId { get; set; }
        public int MinDeptTime { get; set; }
        public Nullable<int> SamplingRate { get; set; }
        public Nullable<uint> TripNo { get; set; }
        public Nullable<int> StartupDelay { get; set; }
        public Nullable<int> ResetCnt { get; set; }
        public String OriginatorNotes { get; set; }
        public String MonitorId { get; set; }
        public int MaxDataLength {get ; set;}
        public Nullable<int> HighAlarmType { get; set; }
        public Nullable<decimal> HighAlarmLim { get; set; }
        public Nullable<decimal> HighAlarmThd { get; set; }
        public Nullable<int> LowAlarmType { get; set; }
        public Nullable<decimal> LowAlarmLim { get; set; }
        public Nullable<decimal> LowAlarmThd { get; set; }
        public Nullable<int> Uid { get; set; }
        public int Version { get; set; }
        public Nullable<DateTime> ReadTime { get; set; }
        public string Remark { get; set; }
        public string SerialNumber { get; set; }
        public bool HighAlarmed { get; set; }
        public bool LowAlarmed { get; set; }
        public bool IsRunning { get; set; }
        public void AddGln(DownloadedMonitorGln downloadedMonitorGln)
        {
            _glnList.Add(downloadedMonitorGln);
        }

        public void AddTemp(DownloadedMonitorTemp downloadedMonitorTemp)
        {
            _tempList.Add(downloadedMonitorTemp);
        }

        public List<DownloadedMonitorGln> GlnList
        {
            get
            {
                return _glnList;
            }
        }

        public List<DownloadedMonitorTemp> TempList
        {
            get
            {
                return _tempList;
            }
        }

        /// <summary>
        /// Created empty with each configuration and kept apart from GlnList; nothing in this class
        /// fills it.
        /// </summary>
        public GLNLog glnLog = new GLNLog();
    }

    public class DownloadedMonitorGln
    {
        private Nullable<DateTime> _checkIn = null;
        private Nullable<DateTime> _checkOut = null;

        public int Uid { get; set; }
        public UInt64 Gln { get; set; }
        public DateTime StartTime { get; set; }
        public Nullable<UInt32> InToken { get; set; }
        public Nullable<UInt32> OutToken { get; set; }
        /// <summary>
        /// An explicitly set check-in time wins; otherwise the time is StartTime plus InToken
        /// seconds, e.g. a StartTime of 08:00:00 with InToken 90 gives 08:01:30; with neither, the
        /// result is null.
        /// </summary>
        public Nullable<DateTime> CheckIn
        {
            get
            {
                if (_checkIn.HasValue)
                    return _checkIn;
                else
                    return InToken.HasValue ? StartTime.AddSeconds((double)InToken) : (Nullable<DateTime>)null;
            }
            set
            {
                if (Convert.IsDBNull(value))
                {
                    _checkOut = null;
                }
                else
                {
                    _checkIn = value;
                }
            }
        }
        public Nullable<DateTime> CheckOut
        {
            get
            {
                if (_checkOut.HasValue)
                    return _checkOut;
                else
                    return OutToken.HasValue ? StartTime.AddSeconds((double)OutToken) : (Nullable<DateTime>)null;
            }
            // Setting null clears the explicit value, so the getter falls back to StartTime plus
            // OutToken seconds.
            set
            {
                _checkOut = value;
            }
        }
        public string Remark { get; set; }
    }


    public class DownloadedMonitorTemp
    {
        public int Uid { get; set; }
        public DateTime StartTime { get; set; }
        public UInt32 SamplingRate { get; set; }
        public Nullable<DateTime> RecordTime { get; set; }
        public Nullable<Boolean> InNetwork { get; set; }
        /// <summary>
        /// Null when DigitalValue is null; otherwise Converter computes (dv - 1) * 0.0625 - 35 in
        /// Celsius and then scales to Fahrenheit, e.g. 961 gives 25 °C and 77 °F.
        /// </summary>
        public Nullable<Decimal> DegFahrenheit { 
            get {
                return DigitalValue.HasValue ? Converter.DigitalValueToFahrenheit((Int32)DigitalValue) : (Nullable<Decimal>)null;
            }
            // The value must not be null, because casting a null Nullable<Decimal> throws
            // InvalidOperationException; the stored value is rounded to 0.0625 °C steps and
            // clamped to 0 through 1682, so a later read can differ from the value set by up to
            // half a step.
            set {
                DigitalValue = Converter.FahrenheitToDigitalValue((Decimal)value);
            }
        }
        public Nullable<Decimal> DegCelsius {
            get
            {
                return DigitalValue.HasValue ? Converter.DigitalValueToCelsius((Int32)DigitalValue) : (Nullable<Decimal>)null;
            }
            set
            {
                // Same rule for Celsius: 25 stores (25 + 35) / 0.0625 + 1 = 961.
                DigitalValue = Converter.CelsiusToDigitalValue((Decimal)value);
            }
        }
        public Nullable<Int32> DigitalValue { get; set; }
        public int Order { get; set; }
    }
}
