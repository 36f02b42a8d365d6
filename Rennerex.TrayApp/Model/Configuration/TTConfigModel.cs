/*
 * Holds one device configuration as settable properties and gives it working defaults: empty alarm
 * and shipment tag lists, the current local time as start, and a note naming who configured it and
 * when. Callers fill in the remaining properties. Any property not set here keeps its type
 * default, so the other strings and MonitorCertification start null, and numbers and flags start
 * at zero or false.
 */
using System;
using System.Collections.Generic;

namespace Rennerex.TrayApp.Model.Configuration
{

    public class BasicConfig
    {
        public int EPROMSize { get; set; }
        public uint TripNumber { get; set; }
        public string SerialNumber { get; set; }
        public int CustomerResets { get; set; }
        public int MeasIntervalSec { get; set; }
        public string MaxTime { get; set; }
        public DateTime StartTime { get; set; }
        public string Point1Recorded { get; set; }
        public DateTime StopTime { get; set; }
        public int StartDelay { get; set; }
        public bool IsLaunchManual { get; set; }
        public bool IsStartKeyDelayEnabled { get; set; }
        public bool IsStopKeyDelayEnabled { get; set; }
        public bool IsStopButtonEnabled { get; set; }
        public bool lockConfig { get; set; }
        public bool IsDegreeC { get; set; }
        public string OrigNotes { get; set; }
        public bool IsTwoAlarmMode { get; set; }
        public bool IdealTempRangeEnable { get; set; }
        /// <summary>
        /// There are two separate alarm lists; nothing in this class links them to
        /// IsHighLowAlarmEnabled or IsMultiAlarmEnabled.
        /// </summary>
        public List<TTAlarm> Alarms { get; set; }
        public List<TTAlarm> MultiAlarms { get; set; }
        public float IdealRangeHigh { get; set; }
        public float IdealRangeLow { get; set; }
        public bool IsLcdAlarmEnabled { get; set; }
        public string MonitorType { get; set; }
        public string MonitorSubType { get; set; }
        public string ProgrammerName { get; set; }
        /// <summary>
        /// Signed byte, so the offset must fit in -128 to 127.
        /// </summary>
        public SByte TimeZoneOffset { get; set; }
        public PdfLanguages PDFLanguage { get; set; }
        public bool IsTimeZoneDaylightEnable { get; set; }
        public bool IsAlarmPrefixEnable { get; set; }

        public uint ActivationEnergy { get; set; }

        public bool IsShipmentTagsEnabled { get; set; }
        public List<ShipmentTag> ShipmentTags { get; set; }

        public MonitorCertification MonitorCertification { get; set; }

        public bool IsHighLowAlarmEnabled { get; set; }
        public bool IsMultiAlarmEnabled { get; set; }
        public bool IsTimeZoneShiftEnable { get; set; }
        public UInt16 ProductId { get; set; }

        #region V8 specific


        public bool IsSecondarySensorEnabled { get; set; }
        public int SecondarySensorTypeID { get; set; }
        public int PrimarySensorTypeID { get; set; }
        public bool IsPrimarySensorProbe { get; set; }
        public bool IsSecondarySensorProbe { get; set; }
        public UInt16 FirmwareVersion { get; set; }
        #endregion

        /// <summary>
        /// The lists are created here so callers can add alarms and tags without a null check;
        /// StopTime is left at DateTime.MinValue.
        /// </summary>
        public BasicConfig()
        {
            TripNumber = 0;
            CustomerResets = 3199;
            MeasIntervalSec = 0;
            StartTime = DateTime.Now;
            StartDelay = 0;
            OrigNotes = string.Format("Configured by : {0}\\{1} at {2}", Environment.UserDomainName, Environment.UserName, DateTime.Now.ToString("yy-dd-MM HH:mm"));
            Alarms = new List<TTAlarm>();
            MultiAlarms = new List<TTAlarm>();
            ShipmentTags = new List<ShipmentTag>();
        }
    }
}
