/*
 * Copies temperature alarms between a BasicConfig and a device that implements AbstractMultiAlarm,
 * in either direction. PopulateAlarms walks the device's supported alarm IDs, picks the matching
 * config alarm with GetAlarm, fills the device alarm with PopulateAlarmData and writes it back
 * with SetAlarm. GetAlarms walks the same IDs the other way through GetAlarmData. Two layouts
 * exist: two-alarm (high/low) mode, where each alarm carries a single Limit, and multi-alarm mode,
 * where both setpoint pairs are copied as they stand. Every entry point casts the device to
 * AbstractMultiAlarm, so the device must implement it.
 */
using Rennerex.Devices;
using Rennerex.TrayApp.Model.Configuration;
using System;
using System.Collections.Generic;

namespace Rennerex.TrayApp.Configuration
{
    public class AlarmConfigBase
    {
        public static void PopulateAlarms(AbstractTemptale ttData, BasicConfig config)
        {
            List<TTAlarm> alarmsList = null;
            List<AbstractMultiAlarm.AlarmID> lstAlarmIDs = ((AbstractMultiAlarm)ttData).GetSupportedAlarmIDs();

            // The mode flag selects the source list: Alarms holds the high/low pair, while
            // MultiAlarms holds the general alarms.
            if (config.IsTwoAlarmMode)
            {
                alarmsList = config.Alarms;
            }
            else
            {
                alarmsList = config.MultiAlarms;
            }

            foreach (var u in lstAlarmIDs)
            {
                var configAlarm = GetAlarm(alarmsList, config.IsTwoAlarmMode, u);
                // The device's current alarm is fetched first, so a disabled alarm keeps its other
                // stored fields and only IsEnabled is cleared.
                var ttAlarm = ((AbstractMultiAlarm)(ttData)).GetAlarm(u).Value;
                if (configAlarm.IsEnabled)
                {
                    // Example: in two-alarm mode, for Alarm1 a config alarm of type
                    // HighTempLimitCumulative with Limit 8 ends up as HiSetpoint1 = 8 on the
                    // device alarm, which is then stored back with SetAlarm.
                    PopulateAlarmData(ref ttAlarm, configAlarm, config.IsTwoAlarmMode);
                }
                else
                {
                    ttAlarm.IsEnabled = false;
                }
                ((AbstractMultiAlarm)(ttData)).SetAlarm(u, ttAlarm);
            }
        }

        /// <summary>
        /// In high/low mode, Alarm1 and Alarm2 are matched by type rather than ID. Alarm1 takes the
        /// first high-limit alarm (single or cumulative) and Alarm2 the first low-limit one, while
        /// other IDs keep the match by AlarmID. In multi-alarm mode the match is by AlarmID alone.
        /// List.Find returns null when nothing matches.
        /// </summary>
        private static TTAlarm GetAlarm(List<TTAlarm> alarms, bool isHighLow, AbstractMultiAlarm.AlarmID alarmId)
        {
            TTAlarm retAlarm = alarms.Find(alarm => alarm.AlarmID == (int)alarmId);

            if (isHighLow)
            {
                if (alarmId == AbstractMultiAlarm.AlarmID.Alarm1)
                {
                    retAlarm = retAlarm = alarms.Find(alarm => alarm.Type == AlarmType.HighTempLimitSingle || alarm.Type == AlarmType.HighTempLimitCumulative);
                }
                else if (alarmId == AbstractMultiAlarm.AlarmID.Alarm2)
                {
                    retAlarm = retAlarm = alarms.Find(alarm => alarm.Type == AlarmType.LowTempLimitSingle || alarm.Type == AlarmType.LowTempLimitCumulative);
                }

            }
            else
            {
                retAlarm = alarms.Find(alarm => alarm.AlarmID == (int)alarmId);
            }

            return retAlarm;
        }

        /// <summary>
        /// In high/low mode the single Limit goes to HiSetpoint1 for high types or to LoSetpoint1
        /// for low types. The other setpoints keep whatever the device already had.
        /// </summary>
        private static void PopulateAlarmData(ref AbstractMultiAlarm.Alarm deviceAlarm, TTAlarm tAlarm, bool isHiLow)
        {
            if (isHiLow)
            {
                deviceAlarm.IsEnabled = tAlarm.IsEnabled;
                deviceAlarm.TimeThreshold = tAlarm.TimeThreshold;
                switch (tAlarm.Type)
                {
                    case AlarmType.HighTempLimitSingle:
                    case AlarmType.HighTempLimitCumulative:
                        deviceAlarm.HiSetpoint1 = tAlarm.Limit;
                        break;
                    case AlarmType.LowTempLimitSingle:
                    case AlarmType.LowTempLimitCumulative:
                        deviceAlarm.LoSetpoint1 = tAlarm.Limit;
                        break;
                }
                // The cast converts by underlying numeric value, so both AlarmType enums must keep
                // the same numbering.
                deviceAlarm.Type = (AbstractMultiAlarm.AlarmType)tAlarm.Type;
                deviceAlarm.LogicEqual = tAlarm.LogicEqual;
                deviceAlarm.TimeThreshold = tAlarm.TimeThreshold;
            }
            else
            {

                deviceAlarm.Type = (AbstractMultiAlarm.AlarmType)tAlarm.Type;
                deviceAlarm.HiSetpoint1 = tAlarm.HiSetpoint1;
                deviceAlarm.HiSetpoint2 = tAlarm.HiSetpoint2;
                deviceAlarm.IsEnabled = tAlarm.IsEnabled;
                deviceAlarm.LogicEqual = tAlarm.LogicEqual;
                deviceAlarm.LoSetpoint1 = tAlarm.LoSetpoint1;
                deviceAlarm.LoSetpoint2 = tAlarm.LoSetpoint2;
                deviceAlarm.TimeThreshold = tAlarm.TimeThreshold;
            }
        }



        /// <summary>
        /// Replaces config.Alarms with a new empty list on every call, in either mode. In
        /// multi-alarm mode the results are appended to the existing config.MultiAlarms instead, so
        /// entries already there stay. Disabled device alarms are skipped. Each kept alarm is
        /// stamped with its device AlarmID, which is what the multi-alarm lookup in GetAlarm
        /// matches on.
        /// </summary>
        public static void GetAlarms(AbstractTemptale ttData, BasicConfig config, bool isHighLow)
        {
            List<AbstractMultiAlarm.AlarmID> lstAlarmIDs = ((AbstractMultiAlarm)ttData).GetSupportedAlarmIDs();

            config.Alarms = new List<TTAlarm>();
            foreach (var alarmID in lstAlarmIDs)
            {
                var deviceAlarm = ((AbstractMultiAlarm)(ttData)).GetAlarm(alarmID).Value;
                if (deviceAlarm.IsEnabled)
                {
                    var alarmObj = new TTAlarm();

                    GetAlarmData(deviceAlarm, ref alarmObj, isHighLow, config.IsDegreeC);

                    if (alarmObj.IsEnabled)
                    {
                        alarmObj.AlarmID = (int)alarmID;
                        if (isHighLow)
                        {
                            config.Alarms.Add(alarmObj);

                        }
                        else
                        {
                            config.MultiAlarms.Add(alarmObj);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Mirrors PopulateAlarmData. In high/low mode only the setpoint named by the type is read
        /// into Limit: HiSetpoint1 for high types, LoSetpoint1 for low types. In multi-alarm mode
        /// all fields are copied unchanged.
        /// </summary>
        private static void GetAlarmData(AbstractMultiAlarm.Alarm deviceAlarm, ref TTAlarm tAlarm, bool isHiLow, bool IsCelius)
        {
            if (isHiLow)
            {
                tAlarm.IsEnabled = deviceAlarm.IsEnabled;
                tAlarm.TimeThreshold = deviceAlarm.TimeThreshold;
                switch (deviceAlarm.Type)
                {
                    case AbstractMultiAlarm.AlarmType.HighTempLimitSingle:
                    case AbstractMultiAlarm.AlarmType.HighTempLimitCumulative:
                        tAlarm.Limit = deviceAlarm.HiSetpoint1;
                        break;
                    case AbstractMultiAlarm.AlarmType.LowTempLimitSingle:
                    case AbstractMultiAlarm.AlarmType.LowTempLimitCumulative:
                        tAlarm.Limit = deviceAlarm.LoSetpoint1;
                        break;
                }
                tAlarm.LogicEqual = deviceAlarm.LogicEqual;
                tAlarm.Type = (AlarmType)(deviceAlarm.Type);
            }
            else
            {

                tAlarm.Type = (AlarmType)deviceAlarm.Type;
                tAlarm.HiSetpoint1 = deviceAlarm.HiSetpoint1;
                tAlarm.HiSetpoint2 = deviceAlarm.HiSetpoint2;
                tAlarm.IsEnabled = deviceAlarm.IsEnabled;
                tAlarm.LogicEqual = deviceAlarm.LogicEqual;
                tAlarm.LoSetpoint1 = deviceAlarm.LoSetpoint1;
                tAlarm.LoSetpoint2 = deviceAlarm.LoSetpoint2;
                tAlarm.TimeThreshold = deviceAlarm.TimeThreshold;
            }
        }
    }
}
