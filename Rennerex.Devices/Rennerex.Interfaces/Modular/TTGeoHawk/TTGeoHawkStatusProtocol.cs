/*
 * Reads a GeoHawk's status. Over one AT serial session it queries the IMEI and the firmware and
 * hardware versions, loads other.xml from the MODES folder if present, and feeds the trip data
 * reply to ProcessStatus. After the port is closed it reads the serial number through the
 * configure protocol and stamps the read time. Failures become status codes rather than
 * exceptions.
 */
using System;
using System.IO;
using System.Linq;
using Rennerex.Devices;
using Rennerex.Interfaces.PnP;
using TT = Rennerex.Devices;

namespace Rennerex.Interfaces.Modular.TTGeoHawk
{
    internal class TTGeoHawkStatusProtocol : TTGeoHawkProtocol, IReadStatusProtocol
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        public TemptaleInterface.Status ReadStatus(TemptaleInterface inf, AbstractTemptale monitorData)
        {
            try
            {
                logger.Debug($"Beginning ReadStatus [{inf.InterfacePnP}]");
                var pnp = inf.InterfacePnP as TTGeoHawkPnPInterface;
                var ttGeo = monitorData as TT.TTGeoHawk;
                // The serial session is disposed at the end of this block, after all four queries.
                using (var serial = GenerateSerial(pnp.SerialPort))
                {
                    logger.Debug($"Reading IMEI [{inf.InterfacePnP}]");
                    // A reply counts only when the query completed, has at least two lines and
                    // ends with OK; the value is the line just before OK, so ["12345", "OK"] sets
                    // IMEI to "12345".
                    var imeiResponse = serial.Query("AT+IMEI", 5000, null, QueryIgnoreHandlerWithGreylockExceptions)
                        .ToArray();
                    if (serial.QueryCompletionState == ATCommandSerial.QueryState.Completed &&
                        imeiResponse.Length > 1 && imeiResponse[imeiResponse.Length - 1] == "OK")
                    {
                        ttGeo.IMEI = imeiResponse[imeiResponse.Length - 2].Trim();
                    }
                    else
                    {
                        // Unlike the version fields below, which keep their previous values on a
                        // bad reply, the IMEI falls back to "0".
                        ttGeo.IMEI = "0";
                    }
                    logger.Debug($"IMEI = {ttGeo.IMEI} [{inf.InterfacePnP}]");

                    logger.Debug($"Reading Firmware Version [{inf.InterfacePnP}]");
                    var firmwareResponse = serial.Query("AT+VERSION=APPLICATION", 5000, null,
                        QueryIgnoreHandlerWithGreylockExceptions).ToArray();
                    if (serial.QueryCompletionState == ATCommandSerial.QueryState.Completed &&
                        firmwareResponse.Length > 1 && firmwareResponse[firmwareResponse.Length - 1] == "OK")
                    {
                        ttGeo.FirmwareVersionString = firmwareResponse[firmwareResponse.Length - 2].Trim();
                    }
                    logger.Debug($"Firmware Version = {ttGeo.FirmwareVersionString} [{inf.InterfacePnP}]");

                    logger.Debug($"Reading Hardware Version [{inf.InterfacePnP}]");
                    var hardwareResponse = serial.Query("AT+VERSION=HARDWARE", 5000, null,
                        QueryIgnoreHandlerWithGreylockExceptions).ToArray();
                    if (serial.QueryCompletionState == ATCommandSerial.QueryState.Completed &&
                        hardwareResponse.Length > 1 && hardwareResponse[hardwareResponse.Length - 1] == "OK")
                    {
                        ttGeo.HardwareVersionString = hardwareResponse[hardwareResponse.Length - 2].Trim();
                    }
                    logger.Debug($"Hardware Version = {ttGeo.HardwareVersionString} [{inf.InterfacePnP}]");

                    logger.Debug($"Reading Other Data [{inf.InterfacePnP}]");
                    var otherPath = Path.Combine(Path.Combine(pnp.DataDrive, MODES_SUBDIRECTORY), OTHER_DATA_FILE);
                    // A missing other.xml is skipped, leaving SoftwareVersion unchanged.
                    if (File.Exists(otherPath))
                    {
                        using (var s = File.OpenRead(otherPath))
                        {
                            var other = TTGeoHawkOtherData.Deserialize(s);
                            other.ApplyValues(ttGeo);
                        }
                    }

                    logger.Debug($"Reading Trip Data [{inf.InterfacePnP}]");
                    // Trip data uses its own completion handler, which finishes on a line
                    // mentioning monitor state; the lines are passed to ProcessStatus whatever the
                    // completion state.
                    var tripDataResponse = serial.Query("AT+TRIPDATA", 5000, HandleCompletionTripData,
                        QueryIgnoreHandlerWithGreylockExceptions);
                    ttGeo.ProcessStatus(tripDataResponse);
                }
                logger.Debug($"Reading Serial Number [{inf.InterfacePnP}]");
                // Read outside the using block, after the serial session has been disposed.
                ttGeo.SerialNumber = TTGeoHawkConfigureProtocol.GetSerialNumberFromDevice(pnp);
                logger.Debug($"Applying Read Time [{inf.InterfacePnP}]");
                ttGeo.ReadTime = DateTime.Now;
                logger.Debug($"Completed ReadStatus [{inf.InterfacePnP}]");
                return TemptaleInterface.Status.Success;
            }
            catch (IOException ioe)
            {
                // IOException, such as a failing port or file, maps to a communication error;
                // anything else, including a null result from the as casts, maps to
                // UnknownInterfaceError.
                logger.Error($"TTGeo Hawk Read Status Error [{inf.InterfacePnP}]", ioe);
                return TemptaleInterface.Status.UnknownCommunicationError;
            }
            catch (Exception ex)
            {
                logger.Error($"TTGeo Hawk Read Status Error [{inf.InterfacePnP}]", ex);
                return TemptaleInterface.Status.UnknownInterfaceError;
            }
        }

        private static ATCommandSerial.QueryState HandleCompletionTripData(string input)
        {
            input = input.Trim();
            // Blank lines keep the query running; ERROR is tested before monitor state, so a line
            // containing both ends the query as an error.
            if (string.IsNullOrEmpty(input)) return ATCommandSerial.QueryState.Processing;
            if (input.Contains("ERROR")) return ATCommandSerial.QueryState.Error;
            if (input.Contains("monitor state")) return ATCommandSerial.QueryState.Completed;
            return ATCommandSerial.QueryState.Processing;
        }
    }
}
