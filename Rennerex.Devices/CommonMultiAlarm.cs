/*
 * Parses a raw byte image from a multi-alarm monitor. The image holds a 32-byte status block, a
 * 61-byte monitor information block, the configuration pages, and then the readings as 16-bit
 * little-endian values. DownloadAll checks the length first, hands each block to its setter in
 * that order, and only then builds the single sensor object. The LCD cross-check flag is one bit
 * in the user configuration pages.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Rennerex.Devices
{
    public abstract class CommonMultiAlarm : AbstractMultiAlarm
    {
         #region AbstractTemptale Overrides

        /// <summary>
        /// The image must be at least as long as both fixed blocks plus the configuration area. An
        /// image of exactly that size passes but yields no readings.
        /// </summary>
        protected override bool DownloadAllDataVerified(object data)
        {
            byte[] calibratedData = (byte[])data;

            int minSize = 32 + 61 + GetConfigurationAreaLength();

            if (calibratedData.Length < minSize)
            {
                return false;
            }

            return true;
        }

        internal override void SetConfiguration(object data)
        {
            byte[] bc = (byte[])data;

            int configSize = GetConfigurationAreaLength();
            // An image shorter than the configuration area is ignored without error, and the
            // current pages stay unchanged.
            if (bc.Length < configSize)
            {
                return;
            }

            CopyConfigurationPages(bc, 0, null);
        }

        internal override void DownloadAll(
            object data
            )
        {
            if (DownloadAllDataVerified(data))
            {
                byte[] calibratedData = (byte[])data;

                byte[] status = new byte[32];
                int unsigned16Index = 0;
                Array.Copy(calibratedData, unsigned16Index, status, 0, status.Length);
                SetStatus(status);
                unsigned16Index += status.Length;

                byte[] monitorInfo = new byte[61];
                Array.Copy(calibratedData, unsigned16Index, monitorInfo, 0, monitorInfo.Length);
                SetMonitorInformation(monitorInfo);
                unsigned16Index += monitorInfo.Length;

                // CopyConfigurationPages returns the offset just past the configuration pages,
                // where the readings begin.
                unsigned16Index = CopyConfigurationPages(calibratedData, unsigned16Index, null);
                // create a sensor data object
                // only one sensor for these device sensor configurations
                sensorData[0] = new LegacySensorData(
                    StartTime,
                    StartUpDelay,
                    MeasurementInterval
                    );

                // parse sensor data
                while (unsigned16Index + 1 < calibratedData.Length)
                {
                    // Each reading is two bytes with the low byte first, so 0x34 followed by 0x12
                    // gives 0x1234. A trailing odd byte is never read, because the loop needs two
                    // bytes left.
                    UInt16 data16 = (UInt16)(calibratedData[unsigned16Index] | ((UInt16)calibratedData[unsigned16Index + 1]) << 8);
                    ((LegacySensorData)sensorData[0]).AddDatapoint(
                        data16
                        );

                    unsigned16Index += 2;
                }
            }
        } 
        #endregion

        public bool LcdAlarmCrossCheck
        {
            // Bit 3 (0x8) of byte 6 in the first user configuration page. The clear mask 0xF7
            // leaves the other seven bits unchanged.
            get { return (userConfigPages[0][6] & 0x8) != 0; }
            internal set
            {
                if (value)
                {
                    userConfigPages[0][6] |= 0x8;
                }
                else
                {
                    userConfigPages[0][6] &= 0xF7;
                }
            }
        }

        public override XDocument DiffConfiguration(AbstractTemptale other)
        {
            XDocument result = base.DiffConfiguration(other);
            // The extra property is compared only when the base result has no Comment element at
            // its root.
            if (result.Root.Element("Comment") == null)
            {
                List<string> list = new List<string>
                    {
                       "LcdAlarmCrossCheck",
                    };
                CompareProperties(list, other, result);
            }
            return result;
        }

    }
}
