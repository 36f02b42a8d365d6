using System;
using System.Linq;

namespace Rennerex.Devices
{
    /// <summary>
    /// Public const values are copied into calling assemblies at compile time, so a change only
    /// reaches code that is rebuilt. Several blocks are laid out back to back. The config password
    /// occupies 0 to 15 and the download password starts at 16 (0 + 16), ending at 32, which equals
    /// MEMORY_PAGE_SIZE. TTMINI user info starts at 79 and is 192 long, and 79 + 192 = 271, exactly
    /// TTMINI_CONFIG_SIZE, so it runs to the end of the config block. PROGNAME_SIZE of 30 fits
    /// inside one 32-byte page. LABEL_INFO_PAGE_START minus ALARM_EVENT_PAGE_START is 0x80, or 128,
    /// which is four 32-byte pages. Moving either address or resizing a block changes these
    /// relationships. TTMINI_TEMPDATA_OFFSET is int while the rest are uint.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// The size of a memory page (bytes)
        /// </summary>
        public const uint MEMORY_PAGE_SIZE = 32;

        /// <summary>
        /// The size of a GEORADIO memory page (bytes)
        /// </summary>
        public const uint GEORADIO_PAGE_SIZE = 300;

        /// <summary>
        /// The size of the unit status memory block (bytes)
        /// </summary>
        public const uint UNIT_STATUS_SIZE = 32;

        /// <summary>
        /// Size of the serial number field in the memory (in chars)
        /// </summary>
        public const uint ALPHANUMERIC_SERIAL_LENGTH = 10;

        /// <summary>
        /// The probe model number length (in chars)
        /// </summary>
        public const uint PROBE_MODEL_LENGTH = 5;

        /// <summary>
        /// Size of the Monitor Information memory block (bytes)
        /// </summary>
        public const uint MONITOR_INFORMATION_SIZE = 61;

        /// <summary>
        /// Index in EEPROM holding the configuration password
        /// </summary>
        public const uint CONFIG_PASSWORD_INDEX = 0;

        /// <summary>
        /// Size of the configuration password memory block (chars)
        /// </summary>
        public const uint CONFIG_PASSWORD_SIZE = 16;

        /// <summary>
        /// Index in EEPROM holding the download password
        /// </summary>
        public const uint DOWNLOAD_PASSWORD_INDEX = 16;

        /// <summary>
        /// Size of the download password memory block (chars)
        /// </summary>
        public const uint DOWNLOAD_PASSWORD_SIZE = 16;

        /// <summary>
        /// Index in EEPROM holding the program name
        /// </summary>
        public const uint PROGNAME_INDEX = 0;

        /// <summary>
        /// Size of the program name memory block (chars)
        /// </summary>
        public const uint PROGNAME_SIZE = 30;

        /// <summary>
        /// Index in EEPROM of page containing program name
        /// </summary>
        public const uint PROGNAME_PAGE_START = 416;

        /// <summary>
        /// Max number of alarm limits for TempTale 4 Type 5
        /// </summary>
        public const uint TT4MA_NALARMS = 6;

        /// <summary>
        /// size in bytes of a config block
        /// </summary>
        public const uint TTMINI_CONFIG_SIZE = 271;

        /// <summary>
        /// Start of user info string
        /// </summary>
        public const uint TTMINI_USERINFO_START = 79;

        /// <summary>
        /// Size of user info string
        /// </summary>
        public const uint TTMINI_USERINFO_SIZE = 192;

        /// <summary>
        /// Temperature Data offset from beginning of data
        /// </summary>
        public const int TTMINI_TEMPDATA_OFFSET = 2192;

        /// <summary>
        /// The product ID of the TempTale mini
        /// </summary>
        public const uint TTMINI_PRODUCT_ID = 2;

        /// <summary>
        /// The product ID of the TempTale 4 (MA) (VisiTemp)
        /// </summary>
        public const uint TT4MA_PRODUCT_ID = 5;

        /// <summary>
        /// Number of allowable shipment tags
        /// </summary>
        public const uint TT4MA_NSHIPMENT_TAGS = 10;

        /// <summary>
        /// Number of pages in a shipment tag
        /// </summary>
        public const uint TT4MA_SHIPMENT_TAG_NPAGE = 5;

        /// <summary>
        /// Page address for Label Information
        /// </summary>
        public const uint LABEL_INFO_PAGE_START = 0xF9C0;

        /// <summary>Page address for Extended User Info and Alarm Info</summary>
        public const uint EXTENDED_USER_INFO_PAGE_START = 0x8000;

        /// <summary>The product ID of the USB TempTale 4 (MA) (VisiTemp)</summary>
        public const uint USB_TT4MA_PRODUCT_ID = 6;


        /// <summary>
        /// Size of a data point on the TT device.
        /// </summary>
        public const uint DATAPOINT_SIZE = 12;

        /// <summary>
        /// The factory alphanumeric serial length
        /// </summary>
        public const uint ALPHANUMERIC_TRIP_LENGTH = 12;

        /// <summary>
        /// Starting address of alarm and event log
        /// </summary>
        public const uint ALARM_EVENT_PAGE_START = 0xF940;

        /// <summary>
        /// Starting address of TTGeo configuration memory space
        /// </summary>
        public const uint TTGEO_CONFIG_PAGE_START = 0x4180;
    }
}
