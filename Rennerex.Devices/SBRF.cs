/*
 * Models a single-board RF monitor on top of AbstractRF: it keeps two 32-byte RF configuration
 * pages and 25 32-byte location-tag pages, and maps its properties onto fixed byte offsets of
 * these and of the inherited page buffers. DownloadAll splits one downloaded byte array into the
 * RF pages, a status page, the inherited configuration pages, 16-bit data points and location
 * records. SetConfiguration and CopyConfigurationPages handle configuration-only data, with the
 * inherited pages placed first. GetXDocument, PopulateFromXml and DiffConfiguration add the four
 * LCD flags to the base XML handling, and Locations decodes the location pages into LocationTag
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Rennerex.Devices
{
    public class SBRF : AbstractRF
    {
        #region Variables
        // [0] => Configuration pages
        // [1] => EUID
        protected Dictionary<uint, byte[]> rfConfigPages   = new Dictionary<uint, byte[]>();
        // Location tag pages, 25 pages of 32 bytes
        protected Dictionary<uint, byte[]> locationTagPages = new Dictionary<uint, byte[]>();
        #endregion

        /// <summary>
        /// Length in bytes of one location record, so two records fill a 32-byte location page; the
        /// same value, 16 (0x10), also serves as the bit mask of the startup delay icon flag.
        /// </summary>
        private const int LOCTAG_SIZE = 16;

        #region Properties
        #region Version
        public override string MonitorType
        {
            get { return "Single Board RF"; }
        }
        #endregion

        #region Configuration
        #region Basic
        // --------------------------------
        /// <summary>
        ///     Gets/Sets the extended memory offset
        /// </summary>
        // --------------------------------
        public override byte ExtendedMemoryOffset
        {
            // Byte 23 of page 0 of the inherited rennerexConfigPages; WakeupInterval below uses
            // the next byte, 24.
            get { return rennerexConfigPages[0][23]; }
            internal set { rennerexConfigPages[0][23] = value; }
        }

        // --------------------------------
        /// <summary>
        ///     Gets/Sets the wakeup interval
        /// </summary>
        // --------------------------------
        public override byte WakeupInterval
        {
            get { return rennerexConfigPages[0][24]; }
            internal set { rennerexConfigPages[0][24] = value; }
        }
        #endregion

        #region LCD Parameters
        // --------------------------------
        /// <summary>
        ///     Gets/Sets the LCD startup delay icon
        /// </summary>
        // --------------------------------
        public bool LcdStartupDelayIcon
        {
            // Bit 4 (mask 16 = 0x10) of byte 6 in user configuration page 0; OR sets it and 0xEF,
            // which is every bit except 0x10, clears it, so the other flags in that byte keep
            // their values.
            get { return (userConfigPages[0][6] & LOCTAG_SIZE) != 0; }
            internal set
            {
                if (value)
                    userConfigPages[0][6] |= LOCTAG_SIZE;
                else
                    userConfigPages[0][6] &= 0xEF;
            }
        }

        // --------------------------------
        /// <summary>
        ///     Gets/Sets the LCD battery indicator
        /// </summary>
        // --------------------------------
        public bool LcdBatteryIndicator
        {
            // Bit 5 (0x20) of the same byte 6; 0xDF clears only that bit, e.g. 0x30 becomes 0x10.
            get { return (userConfigPages[0][6] & 0x20) != 0; }
            internal set
            {
                if (value)
                    userConfigPages[0][6] |= 0x20;
                else
                    userConfigPages[0][6] &= 0xDF;
            }
        }

        // --------------------------------
        /// <summary>
        ///     Gets/Sets the LCD download indicator
        /// </summary>
        // --------------------------------
        public bool LcdDownloadIndicator
        {
            // Bit 6 (0x40) of byte 6; 0xBF clears only that bit.
            get { return (userConfigPages[0][6] & 0x40) != 0; }
            internal set
            {
                if (value)
                    userConfigPages[0][6] |= 0x40;
                else
                    userConfigPages[0][6] &= 0xBF;
            }
        }

        // --------------------------------
        /// <summary>
        ///     Gets/Sets the LCD Signal strength indicator
        /// </summary>
        // --------------------------------
        public bool LcdSignalStrenghtIndicator
        {
            // Bit 7 (0x80) of byte 6; 0x7F clears only that bit.
            get { return (userConfigPages[0][6] & 0x80) != 0; }
            internal set
            {
                if (value)
                    userConfigPages[0][6] |= 0x80;
                else
                    userConfigPages[0][6] &= 0x7F;
            }
        }

        #endregion

        #region RF Parameters
        // --------------------------------
        /// <summary>
        ///     Gets/Sets the RF application id
        /// </summary>
        // --------------------------------
        public override byte ApplicationID
        {
            // Byte 0 of RF page 0; bytes 1 to 5 of that page hold the customer id, the location
            // tag count and the type id.
            get { return rfConfigPages[0][0]; }
            internal set { rfConfigPages[0][0] = value; }
        }

        // --------------------------------
        /// <summary>
        ///     Gets/Sets the customer id
        /// </summary>
        // --------------------------------
        public override uint CustomerID
        {
            // A 24-bit little-endian value in bytes 1 to 3 of RF page 0, e.g. the bytes 0x56,
            // 0x34, 0x12 read as 0x123456.
            get { return (uint)(rfConfigPages[0][1] | (rfConfigPages[0][2] << 8) | (rfConfigPages[0][3] << 16)); }
            // Only the low three bytes are written, so bits above 23 are dropped: 0x01123456 reads
            // back as 0x123456.
            internal set
            {
                rfConfigPages[0][1] = (byte)value;
                rfConfigPages[0][2] = (byte)(value >> 8);
                rfConfigPages[0][3] = (byte)(value >> 16);
            }
        }

        // --------------------------------
        /// <summary>
        ///     Gets/Sets the number of location tags
        /// </summary>
        // --------------------------------
        public override byte NumberOfLocationTags
        {
            // The number of 16-byte records that Locations decodes; InitializeForConfiguration
            // resets it to zero, and it has no setter here.
            get { return rfConfigPages[0][4]; }
        }

        // --------------------------------
        /// <summary>
        ///     Gets type id
        /// </summary>
        // --------------------------------
        public byte TypeID
        {
            get { return rfConfigPages[0][5]; }
        }

        // --------------------------------
        /// <summary>
        ///     Gets/Sets the EUID of the RF
        /// </summary>
        // --------------------------------
        public override string EUID
        {
            // Built from bytes 28 down to 21 of RF page 1, each written as two uppercase hex
            // digits, so byte 28 gives the first two characters of the 16-character string.
            get
            {
                String id = "";

                for (int i = 28, j = 0; j < 8; i--, j++)
                    id += rfConfigPages[1][i].ToString("X2");

                return id;
            }
            internal set
            {
                // Any length other than 16 is ignored and leaves the stored bytes as they are.
                if (value.Length != 16)
                    return;

                // Only uppercase hex digits are accepted; a lowercase letter or any other
                // character makes the setter return before anything is copied.
                const String ch = "0123456789ABCDEF";

                List<Byte> list = new List<Byte>();

                // Pairs are taken from the end of the string, so the last two characters become
                // byte 21 and the first two byte 28, mirroring the getter: "0011223344556677"
                // stores 0x77 at 21 through 0x00 at 28 and reads back unchanged.
                for (int i = value.Length - 1; i >= 0; i -= 2)
                {
                    if (ch.IndexOf(value[i]) < 0 || ch.IndexOf(value[i - 1]) < 0)
                        return;

                    byte hex = 0;
                    string str = value[i - 1].ToString() + value[i].ToString();

                    try
                    {
                        hex = (byte)Int32.Parse(str, System.Globalization.NumberStyles.HexNumber);
                    }
                    catch
                    {
                        continue;
                    }

                    list.Add(hex);
                }

                // The page is written only when all eight pairs were parsed.
                if (list.Count == 8)
                    Array.Copy(list.ToArray(), 0, rfConfigPages[1], 21, list.Count);
            }
        }
        #endregion
        #endregion

        #region Data
        // --------------------------------
        /// <summary>
        ///     Gets/Sets the logged locations
        /// </summary>
        // --------------------------------
        public override List<LocationTag> Locations
        {
            // Records are packed two per 32-byte page, so record n is on page n / 2 at offset 0 or
            // 16; in each record, bytes 0 to 7 are the little-endian location id and bytes 12 to
            // 15 a little-endian seconds count that Utilities.SecondsToDateTime turns into Time.
            get
            {
                List<LocationTag> locations = new List<LocationTag>();

                uint page = 0;
                uint index = 0;

                for (uint i = 0; i < NumberOfLocationTags; i++)
                {
                    LocationTag location = new LocationTag();

                    // k grows by 8, so byte j lands at bits 8j and upward; e.g. the bytes 01 02
                    // followed by zeros give id 0x0201.
                    for (int j = 0, k = 0; j < 8; j++, k += 8)
                        location.LocationID |= (ulong)locationTagPages[page][index + j] << k;

                    var seconds = (uint)(locationTagPages[page][index + 12] | (locationTagPages[page][index + 13] << 8) |
                        (locationTagPages[page][index + 14] << 16) | (locationTagPages[page][index + 15] << 24));
                    location.Time = Utilities.SecondsToDateTime(seconds);

                    locations.Add(location);

                    // After two records index reaches 32, so the third record is read from page 1
                    // at offset 0.
                    index += 16;

                    if (index >= 32)
                    {
                        page++;
                        index = 0;
                    }
                }
                return locations;
            }
        }
        #endregion
        #endregion

        /// <summary>
        /// Creates RF pages 0 and 1 and location pages 0 to 24, each 32 zero bytes; the other
        /// members index these keys directly, so they must exist before any property is read.
        /// </summary>
        public SBRF()
            : base()
        {
            for (uint i = 0; i < 2; i++)
                rfConfigPages[i] = new byte[32];

            for (uint i = 0; i < 25; i++)
                locationTagPages[i] = new byte[32];
        }

        #region Configuration
        internal void SetLocationPages(byte[] response)
        {
            // Only whole 16-byte records are accepted, at most 50 of them (800 bytes, which fill
            // the 25 pages); any other length leaves the pages unchanged, and an empty array
            // copies nothing.
            if (response.Length % SBRF.LOCTAG_SIZE != 0 || response.Length > (50 * SBRF.LOCTAG_SIZE))
                return;

            uint page = 0;
            int start = 0;

            // Records fill the pages from the start: with 48 bytes, record 0 goes to page 0 at
            // offset 0, record 1 to page 0 at offset 16 and record 2 to page 1 at offset 0; bytes
            // after the last record keep their earlier content.
            for (int i = 0; i < response.Length; i += SBRF.LOCTAG_SIZE)
            {
                Array.Copy(response, i, locationTagPages[page], start, SBRF.LOCTAG_SIZE);
                start += SBRF.LOCTAG_SIZE;

                if (start >= 32)
                {
                    page++;
                    start = 0;
                }
            }
        }

        /// <summary>
        /// The base copies its pages first and returns the offset just past them; the two 32-byte
        /// RF pages follow, so the returned offset is 64 bytes beyond the base's.
        /// </summary>
        protected override int CopyConfigurationPages(byte[] response, int nStart, object parameter = null)
        {
            nStart = base.CopyConfigurationPages(response, nStart, parameter);

            foreach (byte[] buffer in rfConfigPages.Values)
            {
                Array.Copy(response, nStart, buffer, 0, buffer.Length);
                nStart += buffer.Length;
            }
            return nStart;
        }

        /// <summary>
        /// The data must cover the 32-byte status page plus the whole configuration area (base
        /// pages and both RF pages); data points and location records are optional, so data of
        /// exactly that length passes.
        /// </summary>
        protected override bool DownloadAllDataVerified(object data) 
        {
            byte[] response = (byte[])data;
            int configLength = 32 + GetConfigurationAreaLength();
            if (response.Length < configLength)
                return false;

            return true;
        }

        // --------------------------------
        /// <summary>
        ///     Gets the byte array representation of the configuration area
        /// </summary>
        // --------------------------------
        protected override int GetConfigurationAreaLength()
        {
            // Adds 64 bytes for the two RF pages to the inherited length; SetConfiguration and
            // DownloadAllDataVerified size their checks with this total.
            int total = base.GetConfigurationAreaLength();

            foreach (byte[] buffer in rfConfigPages.Values)
                total += buffer.Length;

            return total;
        }

        /// <summary>
        /// XContainer.Element returns null for a missing child, so the base document must contain
        /// the Data/Configuration/UserConfiguration and RFConfiguration elements before these
        /// additions.
        /// </summary>
        protected override XDocument GetXDocument(System.Globalization.CultureInfo xmlCulture)
        {
            XDocument doc = base.GetXDocument(xmlCulture);

            #region User configuration
            // PopulateFromXml reads these element names back; TypeID is only written, since it has
            // no setter.
            doc.Element("Data").Element("Configuration").Element("UserConfiguration").Add(
                new XElement("LcdStartupDelayIcon", LcdStartupDelayIcon),
                new XElement("LcdBatteryIndicator", LcdBatteryIndicator),
                new XElement("LcdDownloadIndicator", LcdDownloadIndicator),
                new XElement("LcdSignalStrenghtIndicator", LcdSignalStrenghtIndicator));
            #endregion

            #region RF configuration
            doc.Element("Data").Element("Configuration").Element("RFConfiguration").Add(
                new XElement("TypeID", TypeID));
            #endregion

            return doc;
        }
        #endregion

        internal List<byte[]> GetRFConfigPages()
        {
            return GetPage(rfConfigPages);
        }

        internal override void InitializeForConfiguration()
        {
            base.InitializeForConfiguration();
            // Clears the location tag count, so Locations returns an empty list until a new count
            // is loaded.
            rfConfigPages[0][4] = 0;
        }

        /// <summary>
        /// Data shorter than the configuration area is ignored; longer data is copied from offset 0
        /// in the CopyConfigurationPages order (base pages first, then RF pages), and bytes past
        /// that area are not read.
        /// </summary>
        internal override void SetConfiguration(object data)
        {
            byte[] response = (byte[])data;
            int configLength = GetConfigurationAreaLength();
            if (response.Length < configLength)
                return;

            CopyConfigurationPages(response, 0);
        }

        /// <summary>
        /// Expected layout: RF page 0, RF page 1, one 32-byte status page, the inherited
        /// configuration pages, 2-byte little-endian data points and then location records; data
        /// that fails DownloadAllDataVerified changes nothing.
        /// </summary>
        internal override void DownloadAll(object data)
        {
            if (!DownloadAllDataVerified(data))
                return;

            byte[] response = (byte[])data;
            int startIndex = 0;

            // Unlike CopyConfigurationPages, the RF pages come first here and are addressed by
            // keys 0 and 1.
            for (uint i = 0; i < rfConfigPages.Values.Count; i++)
            {
                Array.Copy(response, startIndex, rfConfigPages[i], 0, rfConfigPages[i].Length);

                startIndex += rfConfigPages[i].Length;
            }

            byte[] statusPages = new byte[32];
            Array.Copy(response, startIndex, statusPages, 0, statusPages.Length);
            SetStatus(statusPages);
            startIndex += statusPages.Length;

            // The base method is called directly, so the RF pages, already read above, are not
            // copied a second time by this class's override.
            startIndex = base.CopyConfigurationPages(response, startIndex);

            // Created only after the status and configuration pages are copied, so StartTime,
            // StartUpDelay and MeasurementInterval are read after that copy.
            sensorData[0] = new LegacySensorData(StartTime, StartUpDelay, MeasurementInterval);

            int j = 0;

            // Stops after NumberOfDataPoints values or when fewer than two bytes remain; e.g. the
            // bytes 0x34, 0x12 become the data point 0x1234.
            while (startIndex + 1 < response.Length && j < NumberOfDataPoints)
            {
                ushort dataPoint = (ushort)(response[startIndex] | response[startIndex + 1] << 8);
                ((Rennerex.Devices.LegacySensorData)sensorData[0]).AddDatapoint(dataPoint);

                startIndex += 2;
                j++;
            }

            // Whatever follows the data points goes to SetLocationPages, which drops it unless it
            // is a whole number of 16-byte records, at most 50.
            if (startIndex < response.Length)
            {
                statusPages = new byte[response.Length - startIndex];
                Array.Copy(response, startIndex, statusPages, 0, statusPages.Length);
                SetLocationPages(statusPages);
            }
        }

        /// <summary>
        /// Old files keep the flags as children of the root under other names, such as
        /// DisplayDelayIcon; Utilities.ExtractValueOrDefault supplies each value with a fallback.
        /// </summary>
        internal override void PopulateFromOldXml(XDocument xdoc, System.Globalization.CultureInfo xmlCulture)
        {
            base.PopulateFromOldXml(xdoc, xmlCulture);

            LcdStartupDelayIcon = Utilities.ExtractValueOrDefault(xdoc.Root, "DisplayDelayIcon", xmlCulture, Convert.ToBoolean);
            LcdBatteryIndicator = Utilities.ExtractValueOrDefault(xdoc.Root, "DisplayBatteryIndicator", xmlCulture, Convert.ToBoolean);
            LcdDownloadIndicator = Utilities.ExtractValueOrDefault(xdoc.Root, "DisplayDownloadIndicator", xmlCulture, Convert.ToBoolean);
            LcdSignalStrenghtIndicator = Utilities.ExtractValueOrDefault(xdoc.Root, "DisplaySignalStrenghtIndicator", xmlCulture, Convert.ToBoolean);
        }

        internal override void PopulateFromXml(XDocument xdoc, System.Globalization.CultureInfo xmlCulture)
        {
            base.PopulateFromXml(xdoc, xmlCulture);

            // All four flag elements must be present here: Element returns null for a missing one,
            // and .Value would then be read on null.
            XElement userConfig = xdoc.Element("Data").Element("Configuration").Element("UserConfiguration");

            LcdStartupDelayIcon = Convert.ToBoolean(userConfig.Element("LcdStartupDelayIcon").Value, xmlCulture);
            LcdBatteryIndicator = Convert.ToBoolean(userConfig.Element("LcdBatteryIndicator").Value, xmlCulture);
            LcdDownloadIndicator = Convert.ToBoolean(userConfig.Element("LcdDownloadIndicator").Value, xmlCulture);
            LcdSignalStrenghtIndicator = Convert.ToBoolean(userConfig.Element("LcdSignalStrenghtIndicator").Value, xmlCulture);
        }

        public override XDocument DiffConfiguration(AbstractTemptale other)
        {
            XDocument doc = base.DiffConfiguration(other);

            //if ConfigurationCharacteristics due to old xml file, we will not update
            if (doc.Root.Element("Comment") == null)
            {
                // The same four names that GetXDocument writes as XML elements, added to the base
                // comparison only when the base diff has no Comment element.
                List<string> properties = new List<string>
                {
                    "LcdStartupDelayIcon",
                    "LcdBatteryIndicator",
                    "LcdDownloadIndicator",
                    "LcdSignalStrenghtIndicator",
                };
                CompareProperties(properties, other, doc);
            }
            return doc;
        }
    }
}
