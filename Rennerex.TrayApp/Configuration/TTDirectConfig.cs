/*
 * Moves settings between the device held in TTDevice and a BasicConfig. The Get methods read the
 * device into the config, and the Populate methods write config values back onto the device
 * object. GetAlarms fills in device-specific flags first and then hands off to AlarmConfigBase
 * with the two-alarm flag it has just set, while PopulateAlarms forces that flag before the shared
 * write. Shipment details are never read and are only logged on write. GetMoitorCertification
 * copies sensor 1 certificate data and turns any exception into a log entry.
 */
using System;
using Rennerex.TrayApp.Model.Configuration;
using Rennerex.Devices;
using System.Globalization;
using Rennerex.Interfaces;
using System.Linq;
using NLog;

namespace Rennerex.TrayApp.Configuration
{
    public class TTDirectConfig : AbstractConfig
    {
        public override void GetAlarms(BasicConfig config)
        {
            // The as cast yields null for any device that is not a TTDirect, so these four flags
            // then keep whatever values config already held.
            TTDirect ttDirect = TTDevice as TTDirect;
            if (TTDevice != null && ttDirect != null)
            {
                config.IsDegreeC = ttDirect.LcdTemperatureUnit == TemperatureUnit.Celsius;
                // The flag read at the AlarmConfigBase call below comes from here only for a
                // TTDirect; for other devices it is whatever the caller left in config.
                config.IsTwoAlarmMode = true;
                config.IsTimeZoneDaylightEnable = ttDirect.TimeZoneDaylightEnable;
                config.IsTimeZoneShiftEnable = ttDirect.TimeZoneShiftEnable;
            }

            // This runs independently of the TTDirect branch, so any device deriving from
            // AbstractMultiAlarm supplies the sensor, firmware and ideal-range fields.
            AbstractMultiAlarm multiAlarmTemptale = TTDevice as AbstractMultiAlarm;
            if (multiAlarmTemptale != null)
            {
                config.ProductId = multiAlarmTemptale.ProductId;
                config.IsSecondarySensorEnabled = multiAlarmTemptale.SecondarySensorEnabled;
                // Both sensor type IDs are stored as their integer enum values.
                config.SecondarySensorTypeID = (int)multiAlarmTemptale.SecondarySensorTypeID;
                config.PrimarySensorTypeID = (int)multiAlarmTemptale.PrimarySensorTypeID;
                config.IsPrimarySensorProbe = multiAlarmTemptale.PrimarySensorProbe;
                config.IsSecondarySensorProbe = multiAlarmTemptale.SecondarySensorProbe;
                config.FirmwareVersion = multiAlarmTemptale.FirmwareVersion;

                config.IsShipmentTagsEnabled = multiAlarmTemptale.ShippingInformationEnable;
                // The ideal range is reported as disabled even though its high and low bounds are
                // still copied just below.
                config.IdealTempRangeEnable = false;
                config.IdealRangeHigh = multiAlarmTemptale.IdealRangeHigh;
                config.IdealRangeLow = multiAlarmTemptale.IdealRangeLow;
                config.TimeZoneOffset = multiAlarmTemptale.TimeZoneOffset;
                config.ActivationEnergy = multiAlarmTemptale.MktActivationEnergy;

            }

            // This runs for every device type, whether or not either cast above succeeded.
            AlarmConfigBase.GetAlarms(TTDevice, config, config.IsTwoAlarmMode);
        }

        public override void GetConfig(BasicConfig config)
        {
            // With a null config or no device, the method returns without touching anything.
            if (config != null && TTDevice != null)
            {
                config.EPROMSize = (int)TTDevice.EepromSize;

                //Trip settings
                config.TripNumber = TTDevice.TripNumber;
                config.SerialNumber = TTDevice.SerialNumber;
                config.CustomerResets = (int)TTDevice.CustomerResets;

                // General Settings
                config.MeasIntervalSec = (int)TTDevice.MeasurementInterval;
                // In a .NET custom format the '/' and ':' characters take the current culture's
                // separators, so this text depends on the thread culture.
                config.Point1Recorded = TTDevice.FirstDataPointTime.ToString("MM/dd/yy HH:mm:ss");
                // UserInformation must be a byte[] or the cast throws. Each byte is decoded as
                // ASCII and NUL padding is removed, so a zero-filled tail becomes an empty suffix.
                config.OrigNotes = new System.Text.ASCIIEncoding().GetString((byte[])TTDevice.UserInformation).Replace("\0", string.Empty);

                // Advance Settings
                config.IsStartKeyDelayEnabled = TTDevice.StartButtonDelay;
                config.StartDelay = (int)TTDevice.StartUpDelay;
                config.IsStopKeyDelayEnabled = TTDevice.StopButtonDelay;
                config.IsStopButtonEnabled = TTDevice.StopButtonEnable;
                config.IsLcdAlarmEnabled = TTDevice.LcdAlarmNotification;

                // This records the account name of the process running the tray app.
                config.ProgrammerName = Environment.UserName;
                // The type test on Temptale is the only thing that separates the two monitor
                // names.
                config.MonitorType = TTDevice is Temptale ? "TempTale" : "TTMini";
                config.MonitorSubType = "TTDirect";
                config.StopTime = TTDevice.StopTime;
                config.IsLaunchManual = true;
                config.IsMultiAlarmEnabled = false;
                config.IsHighLowAlarmEnabled = true;
                // The threshold has DateTimeKind.Unspecified, which ToLocalTime treats as UTC, so
                // the cutoff moves by the local UTC offset. The device start date, at midnight, is
                // compared against that shifted value.
                DateTime startDate = new DateTime(1971, 12, 31);
                DateTime startDateLocalTime = startDate.ToLocalTime();
                if (TTDevice.StartTime.Date < startDateLocalTime)
                {
                    LOGGER.Debug(string.Format("{0}  is Less than {1}", TTDevice.StartTime.Date.ToString("MM/dd/yy HH:mm:ss"), startDateLocalTime.ToString("MM/dd/yy HH:mm:ss")));

                    // A start time before the cutoff counts as unset, and the current local time
                    // is used instead.
                    config.StartTime = DateTime.Now;
                }
                else
                {
                    LOGGER.Debug(string.Format("{0}  is Greater than {1}, setting IsLaunchManual = false", 
                        TTDevice.StartTime.ToString("MM/dd/yy HH:mm:ss"), 
                        startDateLocalTime.ToString("MM/dd/yy HH:mm:ss")));

                    // IsLaunchManual was already set to true above and is not changed on this
                    // path.
                    config.StartTime = TTDevice.StartTime;
                }
            }
        }

        /// <summary>
        /// TTDirect holds a high and a low alarm only: the two-alarm mode.
        /// </summary>
        public override void PopulateAlarms(BasicConfig config)
        {
            config.IsTwoAlarmMode = true;
            // The mode must be set before the shared routine runs, because that routine reads it
            // from config.
            AlarmConfigBase.PopulateAlarms(TTDevice, config);
        }

        public override void PopulateConfig(BasicConfig config)
        {
            // Trip number and notes are written on every call, while the settings below are
            // written only for a device with at least one customer reset.
            TTDevice.TripNumber = config.TripNumber;
            // Encoding.ASCII.GetBytes throws on a null string and replaces any non-ASCII character
            // with '?'.
            TTDevice.UserInformation = new System.Text.ASCIIEncoding().GetBytes(config.OrigNotes);
            if (TTDevice.CustomerResets > 0)
            {
                TTDevice.MeasurementInterval = (uint)config.MeasIntervalSec;
                TTDevice.StartButtonDelay = config.IsStartKeyDelayEnabled;
                TTDevice.StartUpDelay = (uint)config.StartDelay;
                TTDevice.StopButtonDelay = config.IsStopKeyDelayEnabled;
                TTDevice.LcdAlarmNotification = config.IsLcdAlarmEnabled;
            }
        }

        /// <summary>
        /// TTDirect has no shipment tags.
        /// </summary>
        public override void GetShipmentDetails(BasicConfig config)
        {
        }

        /// <summary>
        /// TTDirect has no shipment tags to write.
        /// </summary>
        public override void PopulateShipmentDetails(BasicConfig config)
        {
            LOGGER.Info("Skipped setting Shipment Details, as the monitor doesn't support shipment tags");
        }

        public override void GetMoitorCertification(Model.Configuration.BasicConfig config)
        {
            // en-US with useUserOverride false fixes the separators, so the text round trips below
            // do not depend on the thread culture.
            CultureInfo culture = new CultureInfo("en-US", false);
            try
            {
                TTDirect ttDirect = TTDevice as TTDirect;
                // Any other device type leaves MonitorCertification unchanged, Enabled included.
                if (ttDirect == null)
                {
                    return;
                }

                // Enabled is set before the certificate is read, so it stays true even when the
                // certificate is null or an exception follows.
                config.MonitorCertification.Enabled = true;
                CertificateData certificate = ttDirect.Certificate.GetCertificateData(SensorIndex.Sensor1);
                if (certificate != null)
                {
                    DateTime dt;
                    // A test time on or before 1/1/1970 is replaced by that fixed value. Any later
                    // time is formatted with en-US and parsed back, which drops fractional
                    // seconds. The TryParse result is ignored, and a failed parse leaves dt as
                    // DateTime.MinValue.
                    DateTime.TryParse((certificate.TestDateTime <= DateTime.Parse("1/1/1970")) ? "1/1/1970 12:00:00 AM" : certificate.TestDateTime.ToString(culture), culture.DateTimeFormat, DateTimeStyles.None, out dt);
                    config.MonitorCertification.Sensor1DateValidated = dt;

                    config.MonitorCertification.Sensor1Passed = certificate.Passed;
                    config.MonitorCertification.Sensor1TesterName = certificate.TesterName;

                    // Standaed nist data
                    config.MonitorCertification.Sensor1NistDataName = String.Format(TrayAppResource.NistDataName, certificate.ChamberStationNumber, certificate.LoggerName, certificate.ChamberSerialNumber);
                    // Each of the four collections needs at least three elements, since ElementAt
                    // throws past the end. Every value is formatted with en-US and parsed back as
                    // a double, so '.' is always the decimal separator.
                    config.MonitorCertification.Sensor1Point1StandardReading = Double.Parse(certificate.NistSetpoints.ElementAt(0).ToString(culture), culture.NumberFormat);
                    config.MonitorCertification.Sensor1Point2StandardReading = Double.Parse(certificate.NistSetpoints.ElementAt(1).ToString(culture), culture.NumberFormat);
                    config.MonitorCertification.Sensor1Point3StandardReading = Double.Parse(certificate.NistSetpoints.ElementAt(2).ToString(culture), culture.NumberFormat);
                    config.MonitorCertification.Sensor1Point1Tolerance = Double.Parse(certificate.StandardTolerances.ElementAt(0).ToString(culture), culture.NumberFormat);
                    config.MonitorCertification.Sensor1Point2Tolerance = Double.Parse(certificate.StandardTolerances.ElementAt(1).ToString(culture), culture.NumberFormat);
                    config.MonitorCertification.Sensor1Point3Tolerance = Double.Parse(certificate.StandardTolerances.ElementAt(2).ToString(culture), culture.NumberFormat);

                    // monitor
                    config.MonitorCertification.Sensor1Point1Reading = Double.Parse(certificate.MonitorSetpoints.ElementAt(0).ToString(culture), culture.NumberFormat);
                    config.MonitorCertification.Sensor1Point2Reading = Double.Parse(certificate.MonitorSetpoints.ElementAt(1).ToString(culture), culture.NumberFormat);
                    config.MonitorCertification.Sensor1Point3Reading = Double.Parse(certificate.MonitorSetpoints.ElementAt(2).ToString(culture), culture.NumberFormat);
                    config.MonitorCertification.Sensor1Point1Variance = Double.Parse(certificate.MonitorTolerances.ElementAt(0).ToString(culture), culture.NumberFormat);
                    config.MonitorCertification.Sensor1Point2Variance = Double.Parse(certificate.MonitorTolerances.ElementAt(1).ToString(culture), culture.NumberFormat);
                    config.MonitorCertification.Sensor1Point3Variance = Double.Parse(certificate.MonitorTolerances.ElementAt(2).ToString(culture), culture.NumberFormat);
                }
            }
            catch (Exception ex)
            {
                // Only the stack trace is logged, and any certification fields assigned before the
                // failure keep their new values.
                LOGGER.Error(String.Format("  Exception in GetMoitorCertification; {0}", ex.StackTrace));
            }
        }
    }
}
