/*
 * Adapts one RF2 temperature monitor to the AbstractRF contract. Most settings are read and
 * written through a MonitorConfiguration object, while run data (location tags, data points, start
 * and stop times) comes from a DownloadedMonitorConfig. DownloadAll or SetConfiguration fills both
 * objects, the monitor ID and the data-length record from a four-item list. DownloadAll then runs
 * ReadTempData, which packs each downloaded temperature into sensorData[0] and calls
 * CalculateAlarmTrigTime to replay the readings and find when each alarm first fired. Both alarm
 * modes share one AlarmType byte, high alarm in the low nibble and low alarm in the high nibble,
 * and the threshold setters write to whichever field the current mode selects, so the mode must be
 * assigned first. PopulateFromXml and GetXDocument move the settings to and from XML, and
 * DiffConfiguration adds one RF2 setting to the base comparison.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Globalization;

namespace Rennerex.Devices
{
    /// <summary>
    /// Derived class for RF2 (1GlnNo) devices.
    /// </summary>
    public class TTRF2 : AbstractRF
    {
        // Seconds per measurement
        const int MEASUREMENT_INTERVAL_CONST = 30;

        #region PrivateMembers
        /// <summary>
        /// Backing store for most settings below; DownloadAll and SetConfiguration replace the
        /// whole object, so a reference taken earlier no longer follows this monitor.
        /// </summary>
        private MonitorConfiguration _monitorConfiguration = new MonitorConfiguration(); // Our Monitor Configuration Object
        /// <summary>
        /// Returned unchanged by EUID; stays empty until DownloadAll or SetConfiguration stores the
        /// first item of their data list.
        /// </summary>
        private string sMonitorID = string.Empty;           // Our Monitor ID

        /// <summary>
        /// Filled from the third item of the download list, or replaced by a 1920-length record
        /// whenever EepromSize is assigned.
        /// </summary>
        public RF2MaximumDataLength _maxDataLength;         // Device EEPROM
        #endregion

        /// <summary>
        /// Assigning a new object swaps every configuration-backed property at once; a null value
        /// makes those properties throw when read.
        /// </summary>
        public MonitorConfiguration MonitorConfiguration
        {
            get { return _monitorConfiguration; }
            set { _monitorConfiguration = value; }
        }

        // Downloaded Data

        public DownloadedMonitorConfig DownloadedMonitorConfiguration { get; set; }
        public override List<LocationTag> Locations
        {
            get
            {
                // A new list is built on each read, so changes to it never reach the downloaded
                // data; it stays empty when there is no download, GLN log or entry list.
                List<LocationTag> locations = new List<LocationTag>();
                if (DownloadedMonitorConfiguration != null && DownloadedMonitorConfiguration.glnLog != null && DownloadedMonitorConfiguration.glnLog.GLNLogList != null)
                {
                    // Insert paired values
                    foreach (var item in DownloadedMonitorConfiguration.glnLog.GLNLogList)
                    {
                        LocationTag model = new LocationTag();

                        model.LocationID = item.GLN;

                        // InToken is an offset in seconds from the log's StartTime, so an entry
                        // with InToken 90 is stamped 1.5 minutes after that start.
                        model.Time = DownloadedMonitorConfiguration.glnLog.StartTime.AddSeconds(item.InToken);
                        locations.Add(model);
                    }
                }
                return locations;
            }
        }

        #region AbstractTemptaleConfiguration Implementation

        /// <summary>
        /// The type of the monitor (derived classes must override this).
        /// </summary>
        public override string MonitorType
        {
            get { return "TempTale4RF2"; }
        }

        /// <summary>
        /// The address in memory from where RF2 data can be retrieved.
        /// </summary>
        public override byte ExtendedMemoryOffset
        {
            get { return 64; }
        }

        /// <summary>
        /// The wakeup interval is the amount of time, in milliseconds, that the datalogger is in sleep mode between sampling.
        /// </summary>
        public override byte WakeupInterval
        {
            get { return 4; }
        }

        /// <summary>
        /// AppID is held as an int; the byte cast keeps only its low eight bits, and the internal
        /// setter widens the byte back.
        /// </summary>
        public override byte ApplicationID
        {
            get { return (byte)_monitorConfiguration.AppID; }
            internal set { _monitorConfiguration.AppID = Convert.ToInt32(value); }
        }

        public override uint CustomerID
        {
            get { return (uint)_monitorConfiguration.CusID; }
            internal set { _monitorConfiguration.CusID = Convert.ToInt32(value); }
        }

        public override byte NumberOfLocationTags
        {
            get
            {
                // Counts GlnList, not the glnLog entries that Locations walks; a count above 255
                // does not fit the byte result.
                if (DownloadedMonitorConfiguration != null)
                    return (byte)DownloadedMonitorConfiguration.GlnList.Count;
                else
                    return 0;
            }
        }

        public override string EUID
        {
            get { return sMonitorID; }
        }

        /// <summary>
        /// The sensor-description properties from here to DisplayCurrentTemperature return fixed
        /// values that never depend on the configuration.
        /// </summary>
        public override SensorTypeID PrimarySensorTypeID
        {
            get { return SensorTypeID.AMBIENT; }
        }

        public override bool PrimarySensorProbe
        {
            get { return false; }
        }

        public override byte PrimarySensorThermType
        {
            get { return 0; }
        }

        public override SensorTypeID SecondarySensorTypeID
        {
            get { return SensorTypeID.AMBIENT; }
        }

        public override bool SecondarySensorProbe
        {
            get { return false; }
        }

        public override byte SecondarySensorThermType
        {
            get { return 0; }
        }

        public override bool SecondarySensorEnabled
        {
            get { return false; }
        }

        public override bool StartButtonDelay
        {
            get { return false; }
        }

        public override bool LcdBlink
        {
            get { return false; }
        }

        public override bool DisplayCurrentTemperature
        {
            get { return false; }
        }

        public override ushort ProductId
        {
            get { return 2; }
        }

        public override ushort FirmwareVersion
        {
            // FirmwareVersion comes from the downloaded configuration, while ProductId and
            // SoftwareVersion are constants.
            get { return _monitorConfiguration.FirmVer; }
        }

        public override ushort SoftwareVersion
        {
            get { return 6900; }
        }

        public override string SerialNumber
        {
            get
            {
                // A configuration without a serial number reads as "0"; otherwise NUL characters
                // padding either end are removed, so "12345\0\0" reads as "12345".
                if (_monitorConfiguration.SerialNumber == null)
                {
                    return "0";
                }
                else
                {
                    return _monitorConfiguration.SerialNumber.Trim(char.MinValue);
                }
            }
            internal set { _monitorConfiguration.SerialNumber = value; }
        }

        public override ushort CustomerResets
        {
            get { return _monitorConfiguration.ResetCount; }
            // PopulateFromXml restores the reset count through this internal setter.
            internal set { _monitorConfiguration.ResetCount = Convert.ToUInt16(value); }
        }

        public override UserInfoEncoding UserInfoCharacterSet
        {
            get { return UserInfoEncoding.ASCII; }
        }

        public override bool RadioSupported
        {
            get { return true; }
        }

        public override EepromSize EepromSize
        {
            get
            {
                // The getter reports a 2K EEPROM whatever was assigned; the setter ignores its
                // value and resets _maxDataLength to a 1920-length record, which PopulateFromXml
                // triggers when it restores EepromSize.
                EepromSize value = EepromSize.EEPROM_2K;
                return value;
            }
            internal set { _maxDataLength = new RF2MaximumDataLength { MaxDataLength = 1920 }; }
        }

        public override ushort NumberOfDataPoints
        {
            get
            {
                // Counts downloaded temperature readings and reads 0 before any download; the
                // ushort cast cannot represent more than 65535.
                if (DownloadedMonitorConfiguration != null)
                    return (ushort)DownloadedMonitorConfiguration.TempList.Count;
                else
                    return 0;
            }
        }

        /// <summary>
        /// Same source as StartTime: the first downloaded reading's StartTime, or the time
        /// Utilities.SecondsToDateTime gives for zero when nothing was downloaded.
        /// </summary>
        public override DateTime FirstActivationTime
        {
            get 
            {
                // Determine first activation date if we can
                if (DownloadedMonitorConfiguration != null && DownloadedMonitorConfiguration.TempList.Count() > 0)
                    return DownloadedMonitorConfiguration.TempList[0].StartTime;
                else
                    return Utilities.SecondsToDateTime(0);
            }
        }

        public override State CommandByte
        {
            get
            {
                // Only a RecordStatus of exactly 1 counts as running; 0, 2 or any other value
                // reports STOPPED.
                if (_monitorConfiguration.RecordStatus == 1)
                {
                    return State.RUNNING;
                }
                else
                {
                    return State.STOPPED;
                }
            }
        }

        public override uint MeasurementInterval
        {
            // SamplingRate is kept in units of 30 seconds, so a SamplingRate of 4 reads as 120
            // seconds.
            get { return (uint)(_monitorConfiguration.SamplingRate * MEASUREMENT_INTERVAL_CONST); }
            // Integer division drops the remainder: assigning 125 stores 4, which reads back as
            // 120, and anything from 0 to 29 stores 0.
            set
            {
                // Store even seconds called "measurement interval"
                value = value / MEASUREMENT_INTERVAL_CONST;

                // Limit to the largest value the device can store
                if (value > 65535)
                {
                    // Clamping before the UInt16 cast stops a huge interval from wrapping:
                    // 3,000,000 seconds gives 100000 units, stored as 65535 and read back as
                    // 1,966,050 seconds.
                    value = 65535;
                }

                _monitorConfiguration.SamplingRate = (UInt16)value;
            }
        }

        public override uint StartUpDelay
        {
            get { return _monitorConfiguration.StartupDelayInterval; }
            set { _monitorConfiguration.StartupDelayInterval = Convert.ToUInt32(value); }
        }

        public override bool StopButtonEnable
        {
            get { return false; }
        }

        public override bool StopButtonDelay
        {
            get { return false;  }
        }

        public override bool MultiDrop
        {
            get { return true; }
        }

        public override TemperatureUnit LcdTemperatureUnit
        {
            get { return TemperatureUnit.Fahrenheit; }
        }

        public override bool LcdAlarmNotification
        {
            get { return false; }
        }

        public override uint TripNumber
        {
            get { return _monitorConfiguration.TripNumber; }
            set { _monitorConfiguration.TripNumber = value; }
        }

        public override TemptaleAlarmType HiAlarmType
        {
            get
            {
                // TimeSingle is also the answer when no high-alarm bit is set, so threshold writes
                // while the alarm is off land in the continuous time field.
                TemptaleAlarmType mode = TemptaleAlarmType.TimeSingle;

                // Bits are tested in the order 4, 8, 1, 2, so if several were set the
                // temperature-time modes would win.
                if ((_monitorConfiguration.AlarmType & 4) != 0)
                {
                    mode = TemptaleAlarmType.TimeAndTempSingle;
                }
                else if ((_monitorConfiguration.AlarmType & 8) != 0)
                {
                    mode = TemptaleAlarmType.TimeAndTempCumulative;
                }
                else if ((_monitorConfiguration.AlarmType & 1) != 0)
                {
                    mode = TemptaleAlarmType.TimeSingle;
                }
                else if ((_monitorConfiguration.AlarmType & 2) != 0)
                {
                    mode = TemptaleAlarmType.TimeCumulative;
                }


                return mode;
            }
            set
            {
                // Clearing the low nibble first leaves exactly one high-alarm bit set and keeps
                // the low-alarm bits in the upper nibble untouched.
                _monitorConfiguration.AlarmType &= 0xF0;

                // Set the appropriate bit
                if (value == TemptaleAlarmType.TimeSingle)
                {
                    _monitorConfiguration.AlarmType |= 1;
                }
                else if (value == TemptaleAlarmType.TimeCumulative)
                {
                    _monitorConfiguration.AlarmType |= 2;
                }
                else if (value == TemptaleAlarmType.TimeAndTempSingle)
                {
                    _monitorConfiguration.AlarmType |= 4;
                }
                else
                {
                    // Any value other than the three tested above, TimeAndTempCumulative included,
                    // selects bit 8.
                    _monitorConfiguration.AlarmType |= 8;
                }
            }
        }

        public override bool HiAlarmEnable
        {
            get
            {
                // Equivalent to testing AlarmType against the mask 0x0F; the alarm is switched on
                // only by assigning HiAlarmType.
                if ((_monitorConfiguration.AlarmType & 4) != 0
                    || (_monitorConfiguration.AlarmType & 8) != 0
                    || (_monitorConfiguration.AlarmType & 1) != 0
                    || (_monitorConfiguration.AlarmType & 2) != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            set
            {
                // Only false has an effect; assigning true leaves AlarmType as it is.
                if (value == false)
                {
                    _monitorConfiguration.AlarmType &= 0xF0;

                    // Goes through the HiAlarmSetpoint setter, so 158 degrees Fahrenheit is stored
                    // as its digital value, the same figure that getter reports while disabled.
                    HiAlarmSetpoint = 158;
                    // All four high thresholds are cleared so no stale limit remains for whichever
                    // mode is chosen next.
                    _monitorConfiguration.HighDegreeMinuteCumulativeThreshold = 0;
                    _monitorConfiguration.HighDegreeMinuteContinuousThreshold = 0;
                    _monitorConfiguration.HighAlarmCumulativeThreshold = 0;
                    _monitorConfiguration.HighAlarmContinuousThreshold = 0;
                }
            }
        }

        public override float HiAlarmSetpoint
        {
            get
            {
                // While disabled this reports 158 without decoding HighAlarmTemperature.
                if (HiAlarmEnable == false)
                {
                    return 158;
                }
                else
                {
                    // Rounds to whole degrees with Math.Round's default half-to-even rule, so a
                    // stored value decoding to 41.6 reads as 42 and one decoding to 40.5 reads as
                    // 40.
                    return (float)Math.Round(Converter.DigitalValueToFahrenheit(_monitorConfiguration.HighAlarmTemperature));
                }
            }

            // Only the digital value is stored, so a setpoint is read back through the reverse
            // conversion and whole-degree rounding.
            set { _monitorConfiguration.HighAlarmTemperature = (ushort)Converter.FahrenheitToDigitalValue((decimal)value); }
        }

        public override uint HiAlarmTimeThreshold
        {
            get
            {
                UInt32 seconds = 0;
                int digitalNumber = 0;
                decimal temperatureTime = 0;

                // A disabled alarm reports 0 whatever threshold is stored.
                if (HiAlarmEnable == false)
                {
                    return 0;
                }
                else if (this.HiAlarmType == TemptaleAlarmType.TimeAndTempSingle)
                {
                    // Convert to degree minutes, as the setter stores them.
                    digitalNumber = Convert.ToInt32(_monitorConfiguration.HighDegreeMinuteContinuousThreshold);
                    // For both temperature-time modes the result is degree-minutes rounded
                    // half-to-even to a whole number, not seconds.
                    temperatureTime = Converter.DigitalValueToFahrenheitDegMinThd(digitalNumber, 2);
                    seconds = (UInt32)Math.Round(Convert.ToDouble(temperatureTime));
                }
                else if (this.HiAlarmType == TemptaleAlarmType.TimeAndTempCumulative)
                {
                    // Convert to degree minutes, as the setter stores them.
                    digitalNumber = Convert.ToInt32(_monitorConfiguration.HighDegreeMinuteCumulativeThreshold);
                    temperatureTime = Converter.DigitalValueToFahrenheitDegMinThd(digitalNumber, 2);
                    seconds = (UInt32)Math.Round(Convert.ToDouble(temperatureTime));
                }
                else if (this.HiAlarmType == TemptaleAlarmType.TimeSingle)
                {
                    // Convert to Seconds.
                    digitalNumber = Convert.ToInt32(_monitorConfiguration.HighAlarmContinuousThreshold);
                    temperatureTime = (decimal)(digitalNumber * _monitorConfiguration.SamplingRate * MEASUREMENT_INTERVAL_CONST);
                    // Multiplying and then dividing by the same interval returns the stored count
                    // unchanged: 10 with SamplingRate 2 gives 600 and then 10 again. A
                    // SamplingRate of 0 makes the decimal division throw DivideByZeroException.
                    seconds = (UInt32)Math.Round(Convert.ToDouble(temperatureTime / (_monitorConfiguration.SamplingRate * MEASUREMENT_INTERVAL_CONST)));

                }
                else if (this.HiAlarmType == TemptaleAlarmType.TimeCumulative)
                {
                    // Convert to Seconds.
                    digitalNumber = Convert.ToInt32(_monitorConfiguration.HighAlarmCumulativeThreshold);
                    temperatureTime = (decimal)(digitalNumber * _monitorConfiguration.SamplingRate * MEASUREMENT_INTERVAL_CONST);
                    // Same round trip as the TimeSingle branch, applied to the cumulative field.
                    seconds = (UInt32)Math.Round(Convert.ToDouble(temperatureTime / (_monitorConfiguration.SamplingRate * MEASUREMENT_INTERVAL_CONST)));
                }

                return seconds;

            }
            set
            {
                // Every high threshold is zeroed before one is written, so only the field matching
                // the current mode holds a value.
                _monitorConfiguration.HighDegreeMinuteCumulativeThreshold = 0;
                _monitorConfiguration.HighDegreeMinuteContinuousThreshold = 0;
                _monitorConfiguration.HighAlarmCumulativeThreshold = 0;
                _monitorConfiguration.HighAlarmContinuousThreshold = 0;

                // The destination follows HiAlarmType as read right now, so the type must be
                // assigned before the threshold; in the reverse order the value stays in the old
                // mode's field, or in the continuous time field if the alarm was disabled.
                switch (this.HiAlarmType)
                {
                    case TemptaleAlarmType.TimeAndTempCumulative:
                        // Degree-minute modes store the converter's digital value; the two time
                        // modes below store the number directly as a ushort, which cannot hold
                        // more than 65535.
                        _monitorConfiguration.HighDegreeMinuteCumulativeThreshold = (uint)Converter.FahrenheitDegMinThdToDigitalValue((decimal)value, 2);
                        break;
                    case TemptaleAlarmType.TimeAndTempSingle:
                        _monitorConfiguration.HighDegreeMinuteContinuousThreshold = (uint)Converter.FahrenheitDegMinThdToDigitalValue((decimal)value, 2);
                        break;
                    case TemptaleAlarmType.TimeCumulative:
                        _monitorConfiguration.HighAlarmCumulativeThreshold = (ushort)value;
                        break;
                    case TemptaleAlarmType.TimeSingle:
                        _monitorConfiguration.HighAlarmContinuousThreshold = (ushort)value;
                        break;
                }
            }
        }

        public override TemptaleAlarmType LoAlarmType
        {
            get
            {
                TemptaleAlarmType mode = TemptaleAlarmType.TimeSingle;

                // Mirrors HiAlarmType in the upper nibble: bits 64, 128, 16 and 32 are tested in
                // that order, with TimeSingle again the fallback when none is set.
                if ((_monitorConfiguration.AlarmType & 64) != 0)
                {
                    mode = TemptaleAlarmType.TimeAndTempSingle;
                }
                else if ((_monitorConfiguration.AlarmType & 128) != 0)
                {
                    mode = TemptaleAlarmType.TimeAndTempCumulative;
                }
                else if ((_monitorConfiguration.AlarmType & 16) != 0)
                {
                    mode = TemptaleAlarmType.TimeSingle;
                }
                else if ((_monitorConfiguration.AlarmType & 32) != 0)
                {
                    mode = TemptaleAlarmType.TimeCumulative;
                }

                return mode;
            }
            set
            {
                // Keeping only the low nibble preserves the high-alarm bit while the single
                // low-alarm bit is replaced.
                _monitorConfiguration.AlarmType &= 0x0F;

                // Set the appropriate bit
                if (value == TemptaleAlarmType.TimeSingle)
                {
                    _monitorConfiguration.AlarmType |= 16;
                }
                else if (value == TemptaleAlarmType.TimeCumulative)
                {
                    _monitorConfiguration.AlarmType |= 32;
                }
                else if (value == TemptaleAlarmType.TimeAndTempSingle)
                {
                    _monitorConfiguration.AlarmType |= 64;
                }
                else
                {
                    // Any unlisted value selects bit 128, the cumulative temperature-time mode.
                    _monitorConfiguration.AlarmType |= 128;
                }
            }
        }

        public override bool LoAlarmEnable
        {
            get
            {
                // Equivalent to testing AlarmType against the mask 0xF0.
                if ((_monitorConfiguration.AlarmType & 64) != 0
                    || (_monitorConfiguration.AlarmType & 128) != 0
                    || (_monitorConfiguration.AlarmType & 16) != 0
                    || (_monitorConfiguration.AlarmType & 32) != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }

            set
            {
                // As with HiAlarmEnable, only false changes anything; the low alarm is switched on
                // by assigning LoAlarmType.
                if (value == false)
                {
                    _monitorConfiguration.AlarmType &= 0x0F;

                    // Goes through the LoAlarmSetpoint setter, so -22 is stored in digital form,
                    // matching what the getter reports while disabled.
                    LoAlarmSetpoint = -22;
                    _monitorConfiguration.LowDegreeMinuteCumulativeThreshold = 0;
                    _monitorConfiguration.LowDegreeMinuteContinuousThreshold = 0;
                    _monitorConfiguration.LowAlarmCumulativeThreshold = 0;
                    _monitorConfiguration.LowAlarmContinuousThreshold = 0;
                }
            }
        }

        public override float LoAlarmSetpoint
        {
            get
            {
                // A disabled low alarm reports -22 without decoding LowAlarmTemperature.
                if (LoAlarmEnable == false)
                {
                    return -22;
                }
                else
                {
                    // Same whole-degree, half-to-even rounding as HiAlarmSetpoint.
                    return (float)Math.Round(Converter.DigitalValueToFahrenheit(_monitorConfiguration.LowAlarmTemperature));
                }
            }

            set { _monitorConfiguration.LowAlarmTemperature = (ushort)Converter.FahrenheitToDigitalValue((decimal)value); }
        }

        public override uint LoAlarmTimeThreshold
        {
            get
            {
                UInt32 seconds = 0;
                int digitalNumber = 0;
                decimal temperatureTime = 0;

                // Returns 0 while disabled; the branches below mirror HiAlarmTimeThreshold, giving
                // degree-minutes for the temperature-time modes and the stored count for the time
                // modes.
                if (LoAlarmEnable == false)
                {
                    return 0;
                }
                else if (this.LoAlarmType == TemptaleAlarmType.TimeAndTempSingle)
                {
                    // Convert to degree minutes, as the setter stores them.
                    digitalNumber = Convert.ToInt32(_monitorConfiguration.LowDegreeMinuteContinuousThreshold);
                    temperatureTime = Converter.DigitalValueToFahrenheitDegMinThd(digitalNumber, 2);
                    seconds = (UInt32)Math.Round(Convert.ToDouble(temperatureTime));
                }
                else if (this.LoAlarmType == TemptaleAlarmType.TimeAndTempCumulative)
                {
                    // Convert to degree minutes, as the setter stores them.
                    digitalNumber = Convert.ToInt32(_monitorConfiguration.LowDegreeMinuteCumulativeThreshold);
                    temperatureTime = Converter.DigitalValueToFahrenheitDegMinThd(digitalNumber, 2);
                    seconds = (UInt32)Math.Round(Convert.ToDouble(temperatureTime));
                }
                else if (this.LoAlarmType == TemptaleAlarmType.TimeSingle)
                {
                    // Convert to Seconds.
                    digitalNumber = Convert.ToInt32(_monitorConfiguration.LowAlarmContinuousThreshold);
                    temperatureTime = (decimal)(digitalNumber * _monitorConfiguration.SamplingRate * MEASUREMENT_INTERVAL_CONST);
                    // The multiply-then-divide returns LowAlarmContinuousThreshold unchanged and
                    // throws when SamplingRate is 0.
                    seconds = (UInt32)Math.Round(Convert.ToDouble(temperatureTime / (_monitorConfiguration.SamplingRate * MEASUREMENT_INTERVAL_CONST)));

                }
                else if (this.LoAlarmType == TemptaleAlarmType.TimeCumulative)
                {
                    // Convert to Seconds.
                    digitalNumber = Convert.ToInt32(_monitorConfiguration.LowAlarmCumulativeThreshold);
                    temperatureTime = (decimal)(digitalNumber * _monitorConfiguration.SamplingRate * MEASUREMENT_INTERVAL_CONST);
                    seconds = (UInt32)Math.Round(Convert.ToDouble(temperatureTime / (_monitorConfiguration.SamplingRate * MEASUREMENT_INTERVAL_CONST)));
                }

                return seconds;
            }
            set
            {
                // Clears every low threshold and then writes only the field for the current
                // LoAlarmType, so LoAlarmType must be assigned first.
                _monitorConfiguration.LowDegreeMinuteCumulativeThreshold = 0;
                _monitorConfiguration.LowDegreeMinuteContinuousThreshold = 0;
                _monitorConfiguration.LowAlarmCumulativeThreshold = 0;
                _monitorConfiguration.LowAlarmContinuousThreshold = 0;

                switch (this.LoAlarmType)
                {
                    case TemptaleAlarmType.TimeAndTempCumulative:
                        _monitorConfiguration.LowDegreeMinuteCumulativeThreshold = (uint)Converter.FahrenheitDegMinThdToDigitalValue((decimal)value, 2);
                        break;
                    case TemptaleAlarmType.TimeAndTempSingle:
                        _monitorConfiguration.LowDegreeMinuteContinuousThreshold = (uint)Converter.FahrenheitDegMinThdToDigitalValue((decimal)value, 2);
                        break;
                    case TemptaleAlarmType.TimeCumulative:
                        // Time modes store the number as a ushort; values above 65535 do not fit.
                        _monitorConfiguration.LowAlarmCumulativeThreshold = (ushort)value;
                        break;
                    case TemptaleAlarmType.TimeSingle:
                        _monitorConfiguration.LowAlarmContinuousThreshold = (ushort)value;
                        break;
                }
            }
        }

        public override DateTime StartTime
        {
            get
            {
                // Uses the first downloaded reading's StartTime; with no download or an empty list
                // it falls back to the time Utilities.SecondsToDateTime gives for zero.
                if (DownloadedMonitorConfiguration != null && DownloadedMonitorConfiguration.TempList.Count > 0)
                {
                    return DownloadedMonitorConfiguration.TempList[0].StartTime;
                }
                else
                    return Utilities.SecondsToDateTime(0);
            }
        }
        public override DateTime StopTime
        {
            get
            {
                if (DownloadedMonitorConfiguration != null && DownloadedMonitorConfiguration.TempList.Count() > 0)
                {
                    // Takes RecordTime, not StartTime, from the last reading; a null RecordTime
                    // there makes .Value throw InvalidOperationException.
                    return DownloadedMonitorConfiguration.TempList[DownloadedMonitorConfiguration.TempList.Count - 1].RecordTime.Value;
                }
                else
                    return Utilities.SecondsToDateTime(0);
                
            }
        }
        /// <summary>
        /// Set only by CalculateAlarmTrigTime; until a download carrying an alarm flag is processed
        /// it keeps DateTime's default value.
        /// </summary>
        private DateTime dtHiAlarmTrigTime;
        public override DateTime HiAlarmTriggerTime
        {
            get
            {
                return dtHiAlarmTrigTime;
            }
        }

        private DateTime dtLoAlarmTrigTime;
        public override DateTime LoAlarmTriggerTime
        {
            get
            {
                return dtLoAlarmTrigTime;
            }
        }

        #region User Information

        public override IEnumerable<byte> UserInformation
        {
            get
            {
                // Always a 96-byte buffer: the ASCII bytes of OriginatorNotes start at offset 0
                // and the rest stay zero, so "AB" yields 0x41, 0x42 and 94 zero bytes.
                Byte[] userInformationArray = new Byte[96];
                ASCIIEncoding encoding = new ASCIIEncoding();

                // User information populated from originator notes.
                if (MonitorConfiguration.OriginatorNotes != null)
                {
                    // ASCIIEncoding turns characters outside ASCII into '?', and notes longer than
                    // 96 bytes make CopyTo throw ArgumentException.
                    Byte[] originatorNotes = encoding.GetBytes(MonitorConfiguration.OriginatorNotes);
                    originatorNotes.CopyTo(userInformationArray, 0);
                }

                return userInformationArray;
            }
            set
            {
                ASCIIEncoding encoding = new ASCIIEncoding();
                // Every byte is decoded, trailing zeros included, so storing the getter's own
                // output gives the notes followed by NUL characters; a null value makes ToArray
                // throw ArgumentNullException.
                Byte[] userInformationArray = value.ToArray();
                string userInformationString = encoding.GetString(userInformationArray);

                // User information populated from originator notes.
                MonitorConfiguration.OriginatorNotes = userInformationString;
            }
        }

        #endregion User Information

        #region RF2 Methods
        /// <summary>
        /// Every RF2 monitor has a minimum departure time that the operator needs to set when 
        /// programming the monitor.
        /// </summary>
        public uint MinimumDepartureTime
        {
            // Copied to and from the configuration unchanged; PopulateFromXml, GetXDocument and
            // DiffConfiguration all include it.
            get { return _monitorConfiguration.MinDeptTime; }
            set { _monitorConfiguration.MinDeptTime = value; }
        }
        #endregion

        #endregion

        #region Download & Certificate

        /// <summary>
        /// Download all data from the connected monitor.
        /// </summary>
        internal override void DownloadAll(object data)
        {
            // The list must hold, in this order, the monitor ID string, the MonitorConfiguration,
            // the RF2MaximumDataLength and the DownloadedMonitorConfig; another order or type
            // makes a cast throw, and a shorter list makes the indexer throw.
            List<object> dataArray = (List<object>)data;
            sMonitorID = (string)dataArray[0];
            this.MonitorConfiguration = (MonitorConfiguration)dataArray[1];
            this._maxDataLength = (RF2MaximumDataLength)dataArray[2];
            // Must be assigned before ReadTempData, which reads StartTime and the temperature list
            // from it.
            DownloadedMonitorConfiguration = (DownloadedMonitorConfig)dataArray[3];

            // Populate sensor data
            this.ReadTempData();
        }

        internal override void SetConfiguration(object data)
        {
            // Takes the same four-item list as DownloadAll but skips ReadTempData, so sensorData
            // and the alarm trigger times keep whatever they held before.
            List<object> dataArray = (List<object>)data;
            sMonitorID = (string)dataArray[0];
            this.MonitorConfiguration = (MonitorConfiguration)dataArray[1];
            this._maxDataLength = (RF2MaximumDataLength)dataArray[2];
            DownloadedMonitorConfiguration = (DownloadedMonitorConfig)dataArray[3];
        }

        internal override void InitializeForConfiguration()
        {

        }

        internal override void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            // User Information & Certificate
            string userInformation = xdoc.Descendants("UserInformation").ToArray()[0].Value;
            // ToArray()[0] above throws IndexOutOfRangeException when the element is missing, and
            // so does each required lookup below.
            Encoding encoding = Utilities.UserInfoEncodingToEncoding(this.UserInfoCharacterSet);
            // The text is encoded with the monitor's character set, then the UserInformation
            // setter decodes it as ASCII into OriginatorNotes.
            this.UserInformation = encoding.GetBytes(userInformation);
            Certificate.PopulateFromXml(xdoc, xmlCulture);

            // Configuration
            SerialNumber = xdoc.Descendants("SerialNumber").ToArray()[0].Value;
            CustomerResets = Convert.ToUInt16(xdoc.Descendants("CustomerResets").ToArray()[0].Value, xmlCulture);
            // Assigning EepromSize runs its setter, which ignores the parsed size and resets
            // _maxDataLength to the 1920 record.
            this.EepromSize = (EepromSize)Utilities.FindEnum(typeof(EepromSize), xdoc.Descendants("EepromSize").ToArray()[0].Value);
            // Passes through the MeasurementInterval setter, so a value that is not a multiple of
            // 30 is rounded down before sensorData is built below.
            this.MeasurementInterval = Convert.ToUInt32(xdoc.Descendants("MeasurementInterval").ToArray()[0].Value, xmlCulture);
            this.StartUpDelay = Convert.ToUInt32(xdoc.Descendants("StartUpDelay").ToArray()[0].Value, xmlCulture);
            this.TripNumber = Convert.ToUInt32(xdoc.Descendants("TripNumber").ToArray()[0].Value, xmlCulture);
            // StartTime is looked up only as a direct child of the root, while the other settings
            // are found anywhere with Descendants.
            DateTime startTime = DateTime.Parse(xdoc.Root.Element("StartTime").Value, xmlCulture);
            this.StartTime = startTime;
            // StopTime goes through ExtractValueOrDefault rather than the indexed lookups used for
            // the other elements.
            this.StopTime = xdoc.Root.ExtractValueOrDefault("StopTime", xmlCulture, Convert.ToDateTime);
            MinimumDepartureTime = Convert.ToUInt32(xdoc.Descendants("MinimumDepartureTime").ToArray()[0].Value, xmlCulture);

            // Temperature Data.  No Humidity or Light Data.
            sensorData[0] = new LegacySensorData(startTime, StartUpDelay, MeasurementInterval);
            // The sensor data is rebuilt from the start time, delay and interval restored above,
            // so those assignments must come first.
            sensorData[0].PopulateFromXml(xdoc, xmlCulture, SensorIndex.Sensor1, startTime, StartUpDelay, MeasurementInterval);
        }

        protected void ReadTempData()
        {
            // Uses StartTime, StartUpDelay and MeasurementInterval from the current configuration,
            // so both configuration objects must already be stored; a null
            // DownloadedMonitorConfiguration makes the loop below throw.
            sensorData[0] = new LegacySensorData(StartTime, StartUpDelay, MeasurementInterval);
            int iter = 0;
            foreach (DownloadedMonitorTemp item in DownloadedMonitorConfiguration.TempList)
            {
                iter++;
                // DegFahrenheit must hold a value; a null reading makes .Value throw
                // InvalidOperationException.
                float temperature = (float)Math.Round(item.DegFahrenheit.Value, 2); // Rounding is done to avoid
                                                              // problems with conversion and to make the 
                                                              // data consistent with RF3 out of range alarms
                byte t = 0;
                byte min = 0;
                Utilities.SetpointToBytes(temperature, ref min, out t, true);

                // Readings taken in the network get the upper four bits of the high byte set, so
                // the flag travels in the same ushort as the temperature: min 0x03 and t 0x2A
                // become 0xF32A in network and 0x032A otherwise.
                if (Convert.ToBoolean(item.InNetwork) == true)
                    min = (byte)(min | 0xF0);

                ((LegacySensorData)sensorData[0]).AddDatapoint((ushort)((min << 8) | t));
            }
            // Trigger times are worked out from the same downloaded list after every datapoint has
            // been added.
            CalculateAlarmTrigTime(DownloadedMonitorConfiguration);
        }

        protected override XDocument GetXDocument(CultureInfo xmlCulture)
        {
            // RF2 settings are appended to the base document's Configuration element; CommandByte
            // is written with its enum value as two hex digits in a value attribute and its name
            // as text, so an enum value of 1 becomes "01".
            XDocument doc = base.GetXDocument(xmlCulture);

            // Add in new RF2 elements to the configuration section
            XElement configurationElement = doc.Root.Element("Configuration");

            // Remove Rennerex/User Configuration XML nodes
            configurationElement.Element("RennerexConfiguration").Remove();
            // Element returns null for a missing node, so both removals need the base document to
            // contain these nodes or Remove throws NullReferenceException.
            configurationElement.Element("UserConfiguration").Remove();

            // Add in new RF2 Node
            configurationElement.Add(
                new XElement("ProductId", this.ProductId),
                new XElement("FirmwareVersion", this.FirmwareVersion),
                new XElement("CustomerResets", this.CustomerResets),
                new XElement("UserInfoCharacterSet", this.UserInfoCharacterSet),
                new XElement("EepromSize", this.EepromSize),
                new XElement("CommandByte", new XAttribute("value", ((int)this.CommandByte).ToString("X2")), this.CommandByte),
                new XElement("RadioSupported", this.RadioSupported),
                new XElement("PrimarySensorTypeID", this.PrimarySensorTypeID),
                new XElement("PrimarySensorThermType", this.PrimarySensorThermType),
                new XElement("SecondarySensorEnabled", this.SecondarySensorEnabled),
                new XElement("ExtendedMemoryOffset", this.ExtendedMemoryOffset),
                new XElement("WakeupInterval", this.WakeupInterval),
                new XElement("MeasurementInterval", this.MeasurementInterval),      
                new XElement("StartUpDelay", this.StartUpDelay),
                new XElement("TripNumber", this.TripNumber),
                new XElement("MinimumDepartureTime", this.MinimumDepartureTime));

            // Return a tampered document
            return doc;
        }

        private void CalculateAlarmTrigTime(DownloadedMonitorConfig mc)
        {
            // Runs only when the download reports a high or low alarm; otherwise both trigger-time
            // fields keep their previous values.
            if ((mc.HighAlarmed == true) || (mc.LowAlarmed == true))
            {
                // Can't do anything if there are no temp reads
                if (mc.TempList.Count == 0)
                    return;

                // Starts one interval before the first reading so the first loop step lands
                // exactly on that reading's StartTime; each reading then counts as one interval of
                // SamplingRate times 30 seconds.
                DateTime tempTime = mc.TempList[0].StartTime.AddSeconds(mc.SamplingRate.Value * MEASUREMENT_INTERVAL_CONST * -1);
                DateTime? hiAlarmTrigTimeSingle = null; 
                DateTime? lowAlarmTrigTimeSingle = null;

                // Per direction there are four counters: Single and Cum hold seconds past the
                // limit, consecutive and total, while Th and Tot hold degree-minutes, consecutive
                // and total.
                decimal curTimeTotHi, curTimeThHi, curTimeSingle, curTimeCum;
                decimal curTimeTotLow, curTimeThLow, curTimeSingleLow, curTimeCumLow;
                curTimeSingle = 0; curTimeCum = 0;
                curTimeTotHi = 0; curTimeThHi = 0;
                curTimeSingleLow = 0; curTimeCumLow = 0;
                curTimeTotLow = 0; curTimeThLow = 0;

                foreach (DownloadedMonitorTemp item in mc.TempList)
                {
                    tempTime = tempTime.AddSeconds(mc.SamplingRate.Value * MEASUREMENT_INTERVAL_CONST);

                    // Only readings strictly above HighAlarmLim count; a reading equal to the
                    // limit resets the consecutive counters.
                    if (item.DegFahrenheit > mc.HighAlarmLim)
                    {
                        curTimeSingle += mc.SamplingRate.Value * MEASUREMENT_INTERVAL_CONST;
                        curTimeCum += mc.SamplingRate.Value * MEASUREMENT_INTERVAL_CONST;
                        // Each excursion adds degrees over the limit times the interval in
                        // minutes: 45 against a limit of 40 at SamplingRate 2 (60 seconds) adds 5
                        // degree-minutes.
                        curTimeThHi += ((item.DegFahrenheit.Value - Convert.ToDecimal(mc.HighAlarmLim)) * ((decimal)(mc.SamplingRate.Value * MEASUREMENT_INTERVAL_CONST) / 60));
                        curTimeTotHi += ((item.DegFahrenheit.Value - Convert.ToDecimal(mc.HighAlarmLim)) * ((decimal)(mc.SamplingRate.Value * MEASUREMENT_INTERVAL_CONST) / 60));
                    }
                    else
                    {
                        // A reading at or below the limit ends the consecutive run, while the
                        // total counters keep growing across runs.
                        curTimeSingle = 0;
                        curTimeThHi = 0;
                    }

                    // The low side mirrors the high side, measuring how far a reading lies below
                    // LowAlarmLim.
                    if (item.DegFahrenheit < mc.LowAlarmLim)
                    {
                        curTimeSingleLow += mc.SamplingRate.Value * MEASUREMENT_INTERVAL_CONST;
                        curTimeCumLow += mc.SamplingRate.Value * MEASUREMENT_INTERVAL_CONST;
                        curTimeThLow += ((Convert.ToDecimal(mc.LowAlarmLim) - item.DegFahrenheit.Value) * ((decimal)(mc.SamplingRate.Value * MEASUREMENT_INTERVAL_CONST) / 60));
                        curTimeTotLow += ((Convert.ToDecimal(mc.LowAlarmLim) - item.DegFahrenheit.Value) * ((decimal)(mc.SamplingRate.Value * MEASUREMENT_INTERVAL_CONST) / 60));
                    }
                    else
                    {
                        curTimeSingleLow = 0;
                        curTimeThLow = 0;
                    }

                    // Only the first crossing is recorded; later readings never move the trigger
                    // time.
                    if (hiAlarmTrigTimeSingle == null)
                    {
                        // HighAlarmType codes 0 to 3 compare consecutive degree-minutes, total
                        // degree-minutes, consecutive seconds and total seconds; any other code
                        // never triggers. With HighAlarmThd 10 and type 0, two consecutive
                        // readings of 45 from the example above trigger on the second.
                        if ((mc.HighAlarmType == 0 && curTimeThHi >= mc.HighAlarmThd)
                            || (mc.HighAlarmType == 1 && curTimeTotHi >= mc.HighAlarmThd)
                            || (mc.HighAlarmType == 2 && curTimeSingle >= mc.HighAlarmThd)
                            || (mc.HighAlarmType == 3 && curTimeCum >= mc.HighAlarmThd))
                        {
                            hiAlarmTrigTimeSingle = tempTime;
                        }
                    }

                    if (lowAlarmTrigTimeSingle == null)
                    {
                        // LowAlarmType and LowAlarmThd use the same four codes.
                        if ((mc.LowAlarmType == 0 && curTimeThLow >= mc.LowAlarmThd)
                            || (mc.LowAlarmType == 1 && curTimeTotLow >= mc.LowAlarmThd)
                            || (mc.LowAlarmType == 2 && curTimeSingleLow >= mc.LowAlarmThd)
                            || (mc.LowAlarmType == 3 && curTimeCumLow >= mc.LowAlarmThd))
                        {
                            lowAlarmTrigTimeSingle = tempTime;
                        }
                    }
                }

                if (hiAlarmTrigTimeSingle != null)
                {
                    dtHiAlarmTrigTime = hiAlarmTrigTimeSingle.Value;
                }
                else
                {
                    // When no crossing was found, the fixed fallback time parsed here is stored
                    // instead.
                    dtHiAlarmTrigTime = DateTime.Parse("1970-01-01 00:00:00");
                }

                if (lowAlarmTrigTimeSingle != null)
                {
                    dtLoAlarmTrigTime = lowAlarmTrigTimeSingle.Value; 
                }
                else
                {
                    dtLoAlarmTrigTime = DateTime.Parse("1970-01-01 00:00:00");
                }
            }
        }

        public override XDocument DiffConfiguration(AbstractTemptale other)
        {
            // Starts from the base comparison; the RF2 check runs only when that document's root
            // has no Comment element.
            XDocument xdoc = base.DiffConfiguration(other);

            // Test some RF2 specific properties.
            if (xdoc.Root.Element("Comment") == null)
            {
                // MinimumDepartureTime is the only RF2 property added, and CompareProperties is
                // given the same document the base produced.
                List<string> tests = new List<string>
                {
                    "MinimumDepartureTime"
                };

                CompareProperties(tests, other, xdoc);
            }

            return xdoc;
        }

        #endregion Download & Certificate
    }
}
