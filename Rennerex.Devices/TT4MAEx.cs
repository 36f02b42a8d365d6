/*
 * Extends the TempTale 4 multi-alarm monitor with ten shipment tags stored in fifty 32-byte
 * label-info pages, five per tag. GetShipmentTag and SetShipmentTag convert between those pages
 * and fixed-width ShipmentTag values. XML and TTX/TTV export read tags 1 to 10 through
 * GetShipmentTag, and the matching imports write them back through SetShipmentTag. Device reads
 * place the label pages directly after the inherited configuration area, so the page dictionary
 * also sets the configuration length used by the size checks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;

namespace Rennerex.Devices
{
    /// <summary>
    /// Class representing a TempTale multi-alarm 4 device with shipment information.
    /// </summary>
    public class TT4MAEx : TT4MA
    {
        #region Dictionary of LabelInfo Pages
        /// <summary>
        /// Holds keys 0 to 49, all created in the constructor. Tag n uses keys (n - 1) * 5 to (n -
        /// 1) * 5 + 4, so tag 3 uses pages 10 to 14. Each page must stay 32 bytes long, since the
        /// length and copy overrides work from page.Length.
        /// </summary>
        protected Dictionary<UInt32, byte[]> labelInfoPages = new Dictionary<UInt32, byte[]>();
        #endregion

        #region TT4MAEx
        public TT4MAEx()
        {
            // initialize label info dictionary pages to zeroes
            for (UInt32 i = 0; i < 50; i++)
            {
                labelInfoPages[i] = new byte[32];
            }
        }
        #endregion

        #region Flex Shipment Tag Retrieval and Setting

        /// <summary>
        /// Stored on the device as one ASCII digit. On reading, 0 gives Shipment and any other
        /// parsed number gives ShippedMonitor.
        /// </summary>
        public enum FlexTagType
        {
            Shipment = 0,
            ShippedMonitor = 1
        }

        /// <summary>
        /// The field widths match the device layout: 38 + 38 + 20 + 38 characters plus one type
        /// digit, which is 135 of a tag's 160 bytes. That lets SetShipmentTag copy fixed byte
        /// counts.
        /// </summary>
        public struct ShipmentTag
        {
            public String TagDefID { get; private set; }
            public String LOVPossibleValueID { get; private set; }
            public String Label { get; private set; }
            public String Value { get; private set; }
            public FlexTagType TagType { get; private set; }

            /// <summary>
            /// Each string is trimmed and passed through ASCII, so any non-ASCII character becomes
            /// '?' and takes one byte. It is then cut or space-padded to its width; a label "Pallet
            /// 7" becomes those 8 characters plus 12 spaces. A null string throws on Trim.
            /// </summary>
            public ShipmentTag(String tagdefid, String lov, String label, String value, FlexTagType flexTagType)
                : this()
            {
                TagDefID = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(tagdefid.Trim()));
                LOVPossibleValueID = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(lov.Trim()));
                Label = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(label.Trim()));
                Value = Encoding.ASCII.GetString(Encoding.ASCII.GetBytes(value.Trim()));
                TagType = flexTagType;

                if (TagDefID.Length > 38)
                {
                    TagDefID = TagDefID.Substring(0, 38);
                }
                TagDefID = TagDefID.PadRight(38);


                if (LOVPossibleValueID.Length > 38)
                {
                    LOVPossibleValueID = LOVPossibleValueID.Substring(0, 38);
                }
                LOVPossibleValueID = LOVPossibleValueID.PadRight(38);


                if (Label.Length > 20)
                {
                    Label = Label.Substring(0, 20);
                }
                Label = Label.PadRight(20);


                if (Value.Length > 38)
                {
                    Value = Value.Substring(0, 38);
                }
                Value = Value.PadRight(38);
            }
        }


        /// <summary>
        /// Returns null for n outside 1..10. Otherwise the tag's five pages are joined into 160
        /// bytes. If the first page is all zero bytes, a blank tag of spaces is returned. If not,
        /// the fields are cut at offsets 0, 38, 76 and 96 with widths 38, 38, 20 and 38, zero bytes
        /// are trimmed from each end, and the type digit is read at offset 134.
        /// </summary>
        public ShipmentTag? GetShipmentTag(UInt32 n)
        {
            ShipmentTag? st = null;

            ASCIIEncoding encoding = new ASCIIEncoding();
            char[] trimChars = { '\0' };
            if ((1 <= n) && (n <= 10))
            {
                List<byte> temp = new List<byte>();
                UInt32 shipNo = (n - 1) * 5;
                for (UInt32 i = 0; i < 5; i++)
                {
                    temp.AddRange(labelInfoPages[shipNo + i]);
                }

                // empty tags have all character values set to 0.  Trim them off and see if we have nothing left.
                string isEmpty = encoding.GetString(temp.GetRange(0, 32).ToArray());
                isEmpty = isEmpty.Trim(trimChars);

                if (!String.IsNullOrEmpty(isEmpty))
                {
                    Int32 startIndex = 0, length = 38;
                    string TagDefID = encoding.GetString(temp.GetRange(startIndex, length).ToArray()).Trim(trimChars);
                    startIndex += length; length = 38;
                    string LOVPossibleValue = encoding.GetString(temp.GetRange(startIndex, length).ToArray()).Trim(trimChars);
                    startIndex += length; length = 20;
                    string Label = encoding.GetString(temp.GetRange(startIndex, length).ToArray()).Trim(trimChars);
                    startIndex += length; length = 38;
                    string Value = encoding.GetString(temp.GetRange(startIndex, length).ToArray()).Trim(trimChars);
                    startIndex += length;
                    // A zero byte trims to an empty string, which fails TryParse and leaves the
                    // type as Shipment. A digit such as '1' gives ShippedMonitor.
                    string temptalecalled = encoding.GetString(temp.GetRange(startIndex, 1).ToArray()).Trim(trimChars);
                    Int32 TagType = 0;
                    bool success = Int32.TryParse(temptalecalled, out TagType);
                    FlexTagType flex = FlexTagType.Shipment;
                    if (success)
                    {
                        flex = (TagType == 0) ? FlexTagType.Shipment : FlexTagType.ShippedMonitor;
                    }

                    st = new ShipmentTag(TagDefID, LOVPossibleValue, Label, Value, flex);
                }
                else
                {
                    // Create empty struct instance and return it
                    st = new ShipmentTag("", "", "", "", FlexTagType.Shipment);
                }
            }

            return st;
        }

        /// <summary>
        /// Writes one tag into pages (n - 1) * 5 to (n - 1) * 5 + 4 and returns false, changing
        /// nothing, when n is outside 1..10. Fields straddle page boundaries: TagDefID fills page 0
        /// and bytes 0-5 of page 1, and LOVPossibleValueID fills page 1 from byte 6 plus bytes 0-11
        /// of page 2. Label takes bytes 12-31 of page 2, Value fills page 3 and bytes 0-5 of page
        /// 4, and the type digit lands at byte 6 of page 4. The other 25 bytes of page 4 keep their
        /// contents.
        /// </summary>
        public bool SetShipmentTag(UInt32 n, ShipmentTag shipTag)
        {
            if ((1 <= n) && (n <= 10))
            {
                ASCIIEncoding encoding = new ASCIIEncoding();
                UInt32 sn = (n - 1) * 5;
                List<byte> temp = new List<byte>(encoding.GetBytes(shipTag.TagDefID).ToArray());
                temp.CopyTo(0, labelInfoPages[sn], 0, labelInfoPages[sn].Length);
                temp.CopyTo(32, labelInfoPages[sn + 1], 0, 6);

                temp = new List<byte>(encoding.GetBytes(shipTag.LOVPossibleValueID).ToArray());
                temp.CopyTo(0, labelInfoPages[sn + 1], 6, 26);
                temp.CopyTo(26, labelInfoPages[sn + 2], 0, 12);

                temp = new List<byte>(encoding.GetBytes(shipTag.Label).ToArray());
                temp.CopyTo(0, labelInfoPages[sn + 2], 12, 20);

                temp = new List<byte>(encoding.GetBytes(shipTag.Value).ToArray());
                temp.CopyTo(0, labelInfoPages[sn + 3], 0, labelInfoPages[sn + 3].Length);
                temp.CopyTo(32, labelInfoPages[sn + 4], 0, 6);

                // The enum's integer value is written as decimal text and only its first character
                // is stored; for values 0 and 1 that is the whole number.
                temp = new List<byte>(encoding.GetBytes(((int)shipTag.TagType).ToString().ToArray()));
                temp.CopyTo(0, labelInfoPages[sn + 4], 6, 1);

                return true;
            }
            return false;
        }

        #endregion

        #region Abstract functions overriding the inherited data

        /// <summary>
        /// Adds the 50 * 32 = 1600 label bytes to the inherited length, so SetConfiguration and
        /// DownloadAllDataVerified require room for them.
        /// </summary>
        protected override Int32 GetConfigurationAreaLength()
        {
            Int32 configLength = base.GetConfigurationAreaLength();
            foreach (byte[] page in labelInfoPages.Values)
            {
                configLength += page.Length;
            }

            return configLength;
        }

        /// <summary>
        /// The base class consumes its own configuration bytes first. Each label page is then
        /// filled, in the dictionary's enumeration order, from the bytes that follow, and the
        /// offset just past them is returned. The response must hold 32 bytes per page beyond that
        /// point, or Array.Copy throws.
        /// </summary>
        protected override Int32 CopyConfigurationPages(byte[] response, Int32 nStart, Object parameter = null)
        {
            nStart = base.CopyConfigurationPages(response, nStart, null);

            foreach (byte[] page in labelInfoPages.Values)
            {
                Array.Copy(response, nStart, page, 0, page.Length);
                nStart += page.Length;
            }

            return nStart;
        }

        /// <summary>
        /// Accepts the response when it covers the 32-byte status page, the 61-byte monitor
        /// information block and the whole configuration area including label pages. Longer
        /// responses also pass, because measurements follow.
        /// </summary>
        protected override Boolean DownloadAllDataVerified(Object data)
        {
            bool validate = false;

            byte[] response = (byte[])data;

            Int64 minimumResponseSize = 32 + 61 + // Status & Monitor Info
                    GetConfigurationAreaLength(); // Configuration + status bits pages

            if (response.Length >= minimumResponseSize)
            {
                validate = true;
            }

            return validate;
        }
        #endregion

        #region Abstract functions overriding the inherited functionality

        /// <summary>
        /// Appends ShipmentInformation with one ShipmentTag per slot 1 to 10, blank ones included.
        /// Each carries the number attribute that PopulateFromXml uses to restore the same slot.
        /// Padding spaces are trimmed here and restored by the constructor on import.
        /// </summary>
        protected override XDocument GetXDocument(CultureInfo xmlCulture)
        {
            XDocument xdoc = base.GetXDocument(xmlCulture);

            xdoc.Root.Add(new XElement("ShipmentInformation")); // elements for push down to TTM-III software

            // get ship tag element
            XElement ele = xdoc.Root.Element("ShipmentInformation");
            for (UInt32 i = 1; i <= 10; i++)
            {
                ShipmentTag sTag = (ShipmentTag)GetShipmentTag(i);
                // push down what we know so far
                ele.Add(
                    new XElement("ShipmentTag",
                        new XAttribute("number", i),
                        new XElement("TagDefID", sTag.TagDefID.Trim()),
                        new XElement("LOVPossibleValue", sTag.LOVPossibleValueID.Trim()),
                        new XElement("Label", sTag.Label.Trim()),
                        new XElement("Value", sTag.Value.Trim()),
                        new XElement("FlexTagType", sTag.TagType)
                    ));
            }

            return xdoc;
        }

        /// <summary>
        /// Adds a Shipment element carrying the shipping-information flag and ten tags whose values
        /// are wrapped in double quotes. PopulateFromTtv removes one character from each end to
        /// undo this. The tag type is written as its number, e.g. "1" in quotes for ShippedMonitor.
        /// </summary>
        protected override XDocument CreateTtxTtv(CultureInfo xmlCulture)
        {
            XDocument xdoc = base.CreateTtxTtv(xmlCulture);

            XElement ele1 = new XElement("Shipment", new XAttribute("ShipmentInfoEnabled", ShippingInformationEnable), new XElement("ShipmentTags"));

            for (UInt32 i = 1; i <= 10; i++)
            {
                ShipmentTag sTag = (ShipmentTag)GetShipmentTag(i);
                string xmlLabel = '\"' + sTag.Label.Trim() + '\"';
                string xmlFlexTagType = '\"' + Convert.ToInt16(sTag.TagType).ToString() + '\"';
                string xmlValue = '\"' + sTag.Value.Trim() + '\"';
                string xmlTagDefId = '\"' + sTag.TagDefID.Trim() + '\"';
                string xmlLOVPossibleValueId = '\"' + sTag.LOVPossibleValueID.Trim() + '\"';
                ele1.Element("ShipmentTags").Add(new XElement("ShipmentTag",
                        new XElement("Label", xmlLabel.Trim()),
                        new XElement("Value", xmlValue),
                        new XElement("TagDefId", xmlTagDefId),
                        new XElement("LOVPossibleValueId", xmlLOVPossibleValueId),
                        new XElement("FlexTagType", xmlFlexTagType)
                    ));
            }

            xdoc.Element("MonitorData").Add(ele1);

            return xdoc;
        }

        #endregion

        #region Remaining Abstract Functions

        public override string MonitorType
        {
            get
            {
                return "Temptale4 MultiAlarm Ex";
            }
        }

        internal List<byte[]> GetLabelInfoPages()
        {
            return GetPage(labelInfoPages);
        }


        /// <summary>
        /// Copies configuration only when the data is at least as long as the whole configuration
        /// area including label pages. Shorter data is ignored without error.
        /// </summary>
        internal override void SetConfiguration(Object data)
        {
            byte[] readData = (byte[])data;
            Int32 configLength = GetConfigurationAreaLength();
            if (readData.Length >= configLength)
            {
                CopyConfigurationPages(readData, 0);
            }
        }

        /// <summary>
        /// First rebuilds the raw read: the first 893 bytes (32 * 25 + 61 + 32) are kept, the
        /// following 320 bytes are removed, and everything after them is appended. The result is
        /// then parsed as status (32 bytes), monitor information (61), multi-alarm status (32), the
        /// configuration pages including label pages, and the measurements. The caller's array is
        /// cloned, so it is not changed.
        /// </summary>
        internal override void DownloadAll(Object data)
        {
            if (DownloadAllDataVerified(data))
            {
                List<byte> measurements = new List<byte>((byte[])((byte[])data).Clone());
                List<byte> finalData = new List<byte>();

                Int32 end = 32 * 25 + 61 + 32; // to index to start of sensor data
                finalData.AddRange(measurements.GetRange(0, end));

                end += (32 * 10); // to index to end of label info data
                measurements.RemoveRange(0, end);

                finalData.AddRange(measurements);
                byte[] response = finalData.ToArray();

                byte[] page = new byte[32];
                int nStart = 0;

                Array.Copy(response, nStart, page, 0, page.Length);
                SetStatus(page);
                nStart += page.Length;
                page = new byte[61];

                Array.Copy(response, nStart, page, 0, page.Length);
                SetMonitorInformation(page);
                nStart += page.Length;
                page = new byte[32];

                Array.Copy(response, nStart, page, 0, page.Length);
                SetMultiAlarmStatus(page);
                nStart += page.Length;
                nStart = CopyConfigurationPages(response, nStart);

                sensorData[0] = new LegacySensorData(StartTime, StartUpDelay, MeasurementInterval);

                // Each measurement is two bytes, low byte first, so bytes 0x34, 0x12 give 0x1234.
                // The condition stops before a lone trailing byte, which is ignored.
                while (nStart + 1 < response.Length)
                {
                    UInt16 measurement = (UInt16)(response[nStart] | (response[nStart + 1] << 8));
                    ((LegacySensorData)(sensorData[0])).AddDatapoint(measurement);
                    nStart += 2;
                }
            }
        }

        /// <summary>
        /// Needs the ShipmentInformation element written by GetXDocument; if it is missing, Element
        /// returns null and the loop throws. Each tag goes to the slot its number attribute names.
        /// Numbers outside 1..10 store nothing, since SetShipmentTag returns false and the result
        /// is discarded.
        /// </summary>
        internal override void PopulateFromXml(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromXml(xdoc, xmlCulture);
            // look for shipment data pushed down by TTM-III
            foreach (XElement xele in xdoc.Root.Element("ShipmentInformation").Elements("ShipmentTag"))
            {
                UInt32 n = Convert.ToUInt32(xele.Attribute("number").Value, xmlCulture);
                string TagDefId = xele.Element("TagDefID").Value;
                string LOVPossibleValueId = xele.Element("LOVPossibleValue").Value;
                string Label = xele.Element("Label").Value;
                string Value = xele.Element("Value").Value;
                FlexTagType flexTagType = (FlexTagType)Utilities.FindEnum(typeof(FlexTagType), xele.Element("FlexTagType").Value);
                SetShipmentTag(n, new ShipmentTag(TagDefId, LOVPossibleValueId, Label, Value, flexTagType));
            }
        }

        /// <summary>
        /// Unlike PopulateFromXml, the Shipment element is optional here. Tags fill slots 1, 2, 3
        /// and so on in document order, and any tag past the tenth is not stored because
        /// SetShipmentTag rejects it.
        /// </summary>
        internal override void PopulateFromTtv(XDocument xdoc, CultureInfo xmlCulture)
        {
            base.PopulateFromTtv(xdoc, xmlCulture);

            // look for shipment data pushed down by TTM-III
            XElement ele = xdoc.Root.Element("Shipment");

            if (null != ele)
            {
                ShippingInformationEnable = Convert.ToBoolean(ele.Attribute("ShipmentInfoEnabled").Value, xmlCulture);
                UInt32 n = 1;
                foreach (XElement xele in ele.Element("ShipmentTags").Elements("ShipmentTag"))
                {
                    string TagDefId = xele.Element("TagDefId").Value;
                    string LOVPossibleValueId = xele.Element("LOVPossibleValueId").Value;
                    string Label = xele.Element("Label").Value;
                    string Value = xele.Element("Value").Value;
                    string FlexTagType = xele.Element("FlexTagType").Value;

                    //Trim quotes
                    TagDefId = TagDefId.Substring(1, TagDefId.Length - 2);
                    LOVPossibleValueId = LOVPossibleValueId.Substring(1, LOVPossibleValueId.Length - 2);
                    Label = Label.Substring(1, Label.Length - 2);
                    Value = Value.Substring(1, Value.Length - 2);
                    FlexTagType = FlexTagType.Substring(1, FlexTagType.Length - 2);

                    FlexTagType flexTagType = (FlexTagType)Utilities.FindEnum(typeof(FlexTagType), FlexTagType);
                    SetShipmentTag(n, new ShipmentTag(TagDefId, LOVPossibleValueId, Label, Value, flexTagType));
                    n++;
                }
            }
        }

        /// <summary>
        /// Resets every label page to zeros, which GetShipmentTag then reports as blank tags. The
        /// keys are copied to a list first, so entries are not replaced while the dictionary is
        /// being enumerated.
        /// </summary>
        internal void ClearShipmentTags()
        {
            foreach (UInt32 i in labelInfoPages.Keys.ToList())
            {
                labelInfoPages[i] = new byte[32];
            }
        }

        #endregion
    }
}
