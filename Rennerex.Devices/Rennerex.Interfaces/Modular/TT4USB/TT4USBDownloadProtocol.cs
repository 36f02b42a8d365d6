using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rennerex.Devices;
using Rennerex.Interfaces.PnP;
using TT = Rennerex.Devices;
using TTUtils = Rennerex.Devices.Utilities;

namespace Rennerex.Interfaces.Modular.TT4USB
{
    /// <summary>
    /// Downloads the data that has been recorded by the temptale
    /// </summary>
    public class TT4USBDownloadProtocol : TT4USBProtocol, IDownloadProtocol
    {
        /// <summary>
        /// Reads the status, loads the trip file found on the drive, sends the read config command,
        /// then populates the temptale and downloads the data recorded since the previous values.
        /// </summary>
        /// <param name="inf"></param>
        /// <param name="monitorData"></param>
        /// <returns></returns>
        public TemptaleInterface.Status Download(TemptaleInterface inf, AbstractTemptale monitorData)
        {
            var tt4usb = (TT.TT4USB)monitorData;
            var drive = ((PnP.TT4USBPnPInterface)inf.InterfacePnP).Drive;
            SetStatus(drive, tt4usb);

            // Trip file name pattern on the drive. With serial "12345", trip 0 gives
            // "12345_12345_*.ttx" and trip 7 gives "7_12345_*.ttx". A serial that is not a number
            // gives "7_0_*.ttx".
            var tripIndex = drive + "\\";
            uint val;
            if (uint.TryParse(tt4usb.SerialNumber, out val))
            {
                tripIndex += (tt4usb.TripNumber == 0 ? tt4usb.SerialNumber : tt4usb.TripNumber.ToString()) + "_" + tt4usb.SerialNumber + "_*.ttx";
            }
            else
            {
                tripIndex += tt4usb.TripNumber + "_0_*.ttx";
            }
            var di = new DirectoryInfo(drive);
            // GetFiles takes the pattern relative to the folder, so the drive prefix is cut off
            // again.
            var ttxs = di.GetFiles(tripIndex.Substring((drive + "\\").Length));
            if (ttxs.Length > 0)
            {
                // Only the first matching trip file is read.
                TT.TtxTtvParser.Read(ttxs[0].FullName, tt4usb);
            }

            SendReadConfigCommand(drive);
            // The drive is remounted, and given a second, after the read config command and before
            // Populate reads it.
            DiskDriveNativeMethods.UnmountMount(drive);
            System.Threading.Thread.Sleep(1000);
            // Copied before Populate so that DownloadAllData still has the datapoints from before
            // this read.
            var oldDataValues = new List<ushort>((tt4usb.PrimarySensorData as LegacySensorData).RawDatapoints.Count);
            oldDataValues.AddRange((tt4usb.PrimarySensorData as LegacySensorData).RawDatapoints);
            Populate(drive, tt4usb);
            DeleteFiles(drive, FILES_TO_PRESERVE);
            tt4usb.DownloadAllData(oldDataValues);
            tt4usb.ReadTime = DateTime.Now;
            return TemptaleInterface.Status.Success;
        }
    }
}
