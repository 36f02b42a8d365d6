/*
 * Holds what the GeoHawk protocols share: folder and file names on the device's data drive, and a
 * serial link for AT commands opened at 115200 baud, 8 data bits, no parity, one stop bit and no
 * handshake.
 */
using System;
using System.IO.Ports;
using System.Linq;
using Rennerex.Interfaces.PnP;

namespace Rennerex.Interfaces.Modular.TTGeoHawk
{
    public abstract class TTGeoHawkProtocol : AbstractProtocol
    {
        protected const string OTHER_DATA_FILE = "other.xml";
        protected const string MODES_SUBDIRECTORY = "MODES";
        protected const string SENSOR_SUBDIRECTORY = "SENSORS";
        protected const string CERT_SUBDIRECTORY = "CERT";

        public static readonly string[] IGNORE_SERIAL_PREFIXES = {"<L0GGR>", "+DEVICEMODE"};

        protected static ATCommandSerial GenerateSerial(string serialPort)
        {
            return new ATCommandSerial(serialPort, 115200, 8, Parity.None, StopBits.One, "\n", "\r\n", Handshake.None,
                true, false);
        }

        public static bool QueryIgnoreHandlerWithGreylockExceptions(string input)
        {
            // Lines whose trimmed text starts with either prefix are skipped; anything else is
            // decided by ATCommandSerial's basic handler.
            if (IGNORE_SERIAL_PREFIXES.Any(x => input.Trim().StartsWith(x))) return true;
            return ATCommandSerial.BasicIgnoreHandler(input);
        }
    }
}
