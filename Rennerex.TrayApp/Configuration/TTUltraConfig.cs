/*
 * Moves settings between a device held in TTDevice and a BasicConfig, with TTUltra-specific
 * handling of the two-alarm mode, PDF language and OK/alarm prefix. The Get methods fill the
 * config from the device; the Populate methods push the config back. Extra fields come from casts
 * to TTUltra, AbstractMultiAlarm and TT4MAEx, and shared alarm thresholds pass through
 * AlarmConfigBase. Zero customer resets marks a monitor as single-use, which blocks alarm and
 * shipment writes. Errors in the Populate methods are logged and rethrown as TrayAppException;
 * errors in GetShipmentDetails are logged and swallowed.
 */
using System;
using System.Text;
using Rennerex.Devices;
using Rennerex.TrayApp.Model;
using Rennerex.TrayApp.Model.Configuration;
using NLog;

namespace Rennerex.TrayApp.Configuration
{
    public class TTUltraConfig : AbstractConfig
    {
        /// <summary>
        /// Returns without changes if the config or the device is null. High/low alarms are
        /// reported as on, and firmware is not read here but filled by GetAlarms through the
        /// multi-alarm cast.
        /// </summary>
        public override void GetConfig(BasicConfig config)
        {
            if (config != null && TTDevice != null)
            {
                config.EPROMSize = (int)TTDevice.EepromSize;
                config.TripNumber = TTDevice.TripNumber;
                config.SerialNumber = TTDevice.SerialNumber;
                config.CustomerResets = (int)TTDevice.CustomerResets;
                config.MeasIntervalSec = (int)TTDevice.MeasurementInterval;
                config.Point1Recorded = TTDevice.FirstDataPointTime.ToString("MM/dd/yy HH:mm:ss");
                //Removing Null Characters ("\0") they were causing errors in the Settings/Trip Configuration screen
                config.OrigNotes = new ASCIIEncoding().GetString((byte[])TTDevice.UserInformation).Replace("\0",string.Empty);
                config.IsStartKeyDelayEnabled = TTDevice.StartButtonDelay;
                config.StartDelay = (int)TTDevice.StartUpDelay;
                config.IsStopKeyDelayEnabled = TTDevice.StopButtonDelay;
                config.IsStopButtonEnabled = TTDevice.StopButtonEnable;
                config.IsLcdAlarmEnabled = TTDevice.LcdAlarmNotification;
                config.ProgrammerName = System.Environment.UserName;
                config.MonitorType = TTDevice is Temptale ? "TempTale" : "TTMini";
                // Uses an exact type match, unlike the "is" test above, so a subclass of TT4Plus
                // is labelled "TTMini".
                config.MonitorSubType = TTDevice.GetType() == typeof(TT4Plus) ? "TT4Plus" : "TTMini";

                config.StopTime = TTDevice.StopTime;
                config.IsLaunchManual = true;
                config.IsMultiAlarmEnabled = true;
                config.IsHighLowAlarmEnabled = true;
                
                // Unspecified kind makes ToLocalTime treat this date as UTC, so the cut-off is
                // shifted to local time.
                var localMinDateTime = new DateTime(1971, 12, 31).ToLocalTime();

                // A start date before the cut-off is taken as unset, and the current local time is
                // used in its place.
                if (TTDevice.StartTime.Date < localMinDateTime)
                {
                    LOGGER.Debug(string.Format("{0}  is Less than {1}",
                        TTDevice.StartTime.Date.ToString("MM/dd/yy HH:mm:ss"), localMinDateTime.ToString("MM/dd/yy HH:mm:ss")));
                    config.StartTime = DateTime.Now;
                }
                else
                {
                    LOGGER.Debug(string.Format("{0}  is Greater than {1}, setting IsLaunchManual = false",
                        TTDevice.StartTime.ToString("MM/dd/yy HH:mm:ss"), localMinDateTime.ToString("MM/dd/yy HH:mm:ss")));
                    config.StartTime = TTDevice.StartTime;
                }
            }
        }

        public override void GetAlarms(BasicConfig config)
        {
            var ultra = TTDevice as TTUltra;

            if (TTDevice != null && ultra != null)
            {
                config.IsDegreeC = ultra.LcdTemperatureUnit == TemperatureUnit.Celsius;
                // Reads the two-alarm flag before the multi-alarm block below, which depends on
                // it. If the device is not a TTUltra, the flag keeps its earlier config value.
                config.IsTwoAlarmMode = ultra.TwoAlarmMode;
                config.PDFLanguage = (PdfLanguages)ultra.PdfLanguage;
                config.IsTimeZoneDaylightEnable = ultra.TimeZoneDaylightEnable;
                config.IsTimeZoneShiftEnable = ultra.TimeZoneShiftEnable;
                config.IsAlarmPrefixEnable = ultra.OkAlarmPrefixEnable;
            }

            var multiAlarmDevice = TTDevice as AbstractMultiAlarm;
            if (multiAlarmDevice != null)
            {
                config.ProductId = multiAlarmDevice.ProductId;
                config.IsSecondarySensorEnabled = multiAlarmDevice.SecondarySensorEnabled;
                config.SecondarySensorTypeID = (int)multiAlarmDevice.SecondarySensorTypeID;
                config.PrimarySensorTypeID = (int)multiAlarmDevice.PrimarySensorTypeID;
                config.IsPrimarySensorProbe = multiAlarmDevice.PrimarySensorProbe;
                config.IsSecondarySensorProbe = multiAlarmDevice.SecondarySensorProbe;
                config.FirmwareVersion = multiAlarmDevice.FirmwareVersion;
                config.IsShipmentTagsEnabled = multiAlarmDevice.ShippingInformationEnable;
                // Ideal range counts as enabled only outside two-alarm mode, whatever the device
                // stores.
                config.IdealTempRangeEnable = !(config.IsTwoAlarmMode) && multiAlarmDevice.IdealTempRangeEnable;
                config.IdealRangeHigh = multiAlarmDevice.IdealRangeHigh;
                config.IdealRangeLow = multiAlarmDevice.IdealRangeLow;
                config.TimeZoneOffset = multiAlarmDevice.TimeZoneOffset;
                config.ActivationEnergy = multiAlarmDevice.MktActivationEnergy;                
            }

            // Always called, even when neither cast succeeded, with the two-alarm flag as set
            // above.
            AlarmConfigBase.GetAlarms(TTDevice, config, config.IsTwoAlarmMode);
        }

        public override void PopulateAlarms(BasicConfig config)
        {
            try
            {
                // Reading CustomerResets on a null device throws, and the catch block turns that
                // into a TrayAppException.
                if (TTDevice.CustomerResets == 0)
                {
                    LOGGER.Info("Skipped Populate Alarms, as the monitor is Single-Use");
                    return;
                }
                var ultra = TTDevice as TTUltra;
                // Two-alarm mode is switched off on the device before the shared alarm write, so
                // AlarmConfigBase.PopulateAlarms runs with the device already in the config's
                // mode. Switching on waits until after that write.
                if(ultra != null && ultra.TwoAlarmMode && !config.IsTwoAlarmMode)
                {
                    ultra.TwoAlarmMode = config.IsTwoAlarmMode;
                }
                AlarmConfigBase.PopulateAlarms(TTDevice, config);
                if (TTDevice != null && ultra!= null)
                {
                    ultra.LcdTemperatureUnit = config.IsDegreeC ? TemperatureUnit.Celsius : TemperatureUnit.Fahrenheit;
                    // Writes the two-alarm flag in both directions, which completes a switch to
                    // two-alarm mode that the earlier step left for last.
                    ultra.TwoAlarmMode = config.IsTwoAlarmMode;
                    // The PDF language enum is cast across by underlying value, so both enums must
                    // keep matching numbers.
                    ultra.PdfLanguage = (TTUltra.PdfLanguages)config.PDFLanguage;
                    ultra.TimeZoneDaylightEnable = config.IsTimeZoneDaylightEnable;
                    ultra.OkAlarmPrefixEnable = config.IsAlarmPrefixEnable;
                   
                }
                var multiAlarmDevice = TTDevice as AbstractMultiAlarm;
                if (multiAlarmDevice != null)
                {
                    multiAlarmDevice.IdealTempRangeEnable = config.IdealTempRangeEnable;
                    multiAlarmDevice.IdealRangeHigh = config.IdealRangeHigh;
                    multiAlarmDevice.IdealRangeLow = config.IdealRangeLow;
                    // TimeZoneOffset is written only through the multi-alarm cast, not in the
                    // TTUltra block above.
                    multiAlarmDevice.TimeZoneOffset = config.TimeZoneOffset;
                    multiAlarmDevice.MktActivationEnergy = config.ActivationEnergy;
                }
            }
            catch (System.Exception ex)
            {
                // Only the stack trace is logged; the original exception stays attached as the
                // inner exception.
                LOGGER.Error(string.Format("  Exception in PopulateConfiguration; {0}", ex.StackTrace));
                throw new TrayAppException("Exception during TryConfigureMonitor.", ex);
            }
        }

        public override void PopulateConfig(BasicConfig config)
        {
            try
            {
                TTDevice.TripNumber = config.TripNumber;
                // The trip number and notes are written before the single-use check, so they
                // change even on a monitor with no customer resets.
                TTDevice.UserInformation = new ASCIIEncoding().GetBytes(config.OrigNotes);

                if (TTDevice.CustomerResets > 0)
                {
                    // Any interval under 10 seconds, negative values included, is raised to 10;
                    // for example, 3 becomes 10 and 300 stays 300.
                    TTDevice.MeasurementInterval = (uint)(config.MeasIntervalSec < 10 ? 10 : config.MeasIntervalSec);
                    TTDevice.StartButtonDelay = config.IsStartKeyDelayEnabled;
                    TTDevice.StartUpDelay = (uint)config.StartDelay;
                    TTDevice.StopButtonDelay = config.IsStopKeyDelayEnabled;
                    TTDevice.LcdAlarmNotification = config.IsLcdAlarmEnabled;
                }

            }
            catch (System.Exception ex)
            {
                LOGGER.Error(string.Format("  Exception in PopulateConfiguration; {0}", ex.StackTrace));
                throw new TrayAppException("Exception during TryConfigureMonitor.", ex);
            }
        }

        /// <summary>
        /// Proceeds only when TTDevice is a TT4MAEx with product ID 6 or 10 and shipping
        /// information enabled on the device; otherwise it only logs that tags are unsupported.
        /// </summary>
        public override void PopulateShipmentDetails(BasicConfig config)
        {
            try
            {
                if (TTDevice.CustomerResets == 0)
                {
                    LOGGER.Info("Skipped setting Shipment Details, as the monitor is Single-Use");
                    return;
                }
                if (TTDevice is TT4MAEx)
                {
                    if (((TT4MAEx)TTDevice).ProductId == 6 || ((TT4MAEx)TTDevice).ProductId == 10)
                    {
                        if (((Devices.TT4MAEx)TTDevice).ShippingInformationEnable)
                        {
                            var ma = TTDevice as TT4MAEx;
                            // Overwrites all ten slots with blank tags first, so slots the config
                            // no longer uses end up empty.
                            for (uint ii = 1; ii <= 10; ii++)
                            {
                                var item = new TT4MAEx.ShipmentTag("00000000-0000-0000-0000-000000000000", "00000000-0000-0000-0000-000000000000", "", "", TT4MAEx.FlexTagType.Shipment);
                                ma.SetShipmentTag(ii, item);
                            }
                            // If the config holds no tags, the device's enable flag is left as it
                            // was and the slots stay blank.
                            if (config.ShipmentTags.Count > 0)
                            {
                                ma.ShippingInformationEnable = config.IsShipmentTagsEnabled;
                                for (uint ii = 1; ii <= 10; ii++)
                                {
                                    // Zero-based TagIndex maps to one-based slot ii; for example,
                                    // TagIndex 4 is written to slot 5. Indexes outside 0 to 9 are
                                    // dropped, and duplicates resolve to the first match.
                                    var item = config.ShipmentTags.Find(x => x.TagIndex == ii - 1);
                                    if (item != null)
                                    {
                                        TT4MAEx.ShipmentTag? tag = new TT4MAEx.ShipmentTag(item.TagDefID, item.LOVPossibleValueID, item.Label, item.Value, (TT4MAEx.FlexTagType)item.TagType);
                                        ma.SetShipmentTag(ii, tag.Value);
                                        LOGGER.Info(string.Format("SetShipmentTag[{0}]  {1} : {2}", ii, item.Label, item.Value));
                                    }
                                }
                            }
                            return;
                        }
                    }
                }
                LOGGER.Info("Skipped setting Shipment Details, as the monitor doesn't support shipment tags");
            }
            catch (System.Exception ex)
            {
                LOGGER.Error(string.Format("  Exception in PopulateShipmentDetails; {0}", ex.StackTrace));
                throw new TrayAppException("Exception during TryConfigureMonitor.", ex);
            }

        }

        /// <summary>
        /// Empties the config's tag list first. When TTDevice is not a TT4MAEx, ma is null and the
        /// loop throws on its first call; the catch only logs, so the caller gets an empty list.
        /// </summary>
        public override void GetShipmentDetails(BasicConfig config)
        {
            try
            {
                config.ShipmentTags.Clear();
                var ma = TTDevice as TT4MAEx;
                for (uint ii = 1; ii <= 10; ii++)
                {
                    TT4MAEx.ShipmentTag? item = ma.GetShipmentTag(ii);
                    if (item.HasValue)
                    {
                        if (!string.IsNullOrEmpty(item.Value.TagDefID.Trim()))
                        {
                            // Blanked slots carry tag IDs containing this zero run, so they are
                            // skipped rather than returned as tags.
                            if (!item.Value.TagDefID.Contains("000000000000"))
                            {
                                // Saves the zero-based index ii - 1, matching the slot mapping
                                // used when the tags are written back.
                                ShipmentTag tag = new ShipmentTag(item.Value.TagDefID, item.Value.LOVPossibleValueID, item.Value.Label, item.Value.Value, (FlexTagType)item.Value.TagType, (int)ii - 1);
                                tag.TripShipmentFields();
                                config.ShipmentTags.Add(tag);
                                LOGGER.Info(string.Format("  GetShipmentTag[{0}]  {1} : {2}", ii, item.Value.Label, item.Value.Value));
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                LOGGER.Error(string.Format("  Exception in GetShipmentDetails; {0}", ex.StackTrace));
            }
        }
    }
}
