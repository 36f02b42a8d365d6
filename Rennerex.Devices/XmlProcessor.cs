/*
 * Converts between device objects and XML. Reading picks a concrete device class from a file or
 * string and lets that object fill itself from the document; writing asks a device for its own
 * XML, adds local-machine and assembly metadata, and saves the result read-only, either as plain
 * UTF-8 or through TtxTtvParser. The two read layouts are told apart by whether any AssemblyInfo
 * element exists: the newer one names the class under AssemblyInfo/ClassName, the older one is
 * recognised from ExtMemOffset and MonitorType. Parsing and output use one fixed en-US culture.
 * Public methods catch exceptions and return a result/error tuple instead of throwing, an empty
 * string meaning no error.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Globalization;
using System.Reflection;
using System.Resources;

using Rennerex.Devices.Properties;
using static Rennerex.Devices.Utilities;

namespace Rennerex.Devices
{
    public class XmlProcessor
    {
        // Logger
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        /// <summary>
        /// Created with useUserOverride false so the user's regional settings cannot change how
        /// numbers and dates are parsed or written; the device populate and representation calls
        /// here all receive this instance, as does ReadTTGeoRadioConfigurationXml unless given its
        /// own culture.
        /// </summary>
        private static CultureInfo xmlCulture = new CultureInfo("en-US", false);

        /// <summary>
        /// Written as AssemblyInfo/FileVersion by both GetXDocument and WriteTtxTtv.
        /// </summary>
        private static string FILE_VERSION = "1.0";

        // Misc

        /// <summary>
        ///     Internal helper for continuing to traverse a path of nodes in the XML.
        /// </summary>
        private static string FindValue(XDocument xdoc, string[] pathToNode)
        {
            // Walks down from the root, taking the first child with each name in turn, so
            // {"AssemblyInfo", "ClassName"} reads Root/AssemblyInfo/ClassName; the first missing
            // step throws, naming that step.
            XElement curNode = xdoc.Root;
            foreach (string node in pathToNode)
            {
                curNode = curNode.Element(node);
                if (curNode == null)
                {
                    throw new DevicesXmlException(string.Format(Resources.XmlNodeNotFoundException, node));
                }
            }

            if (curNode.Value == null)
            {
                throw new DevicesXmlException(string.Format(Resources.XmlEmptyNodeException, pathToNode[pathToNode.Length - 1]));
            }

            return curNode.Value;
        }

        /// <summary>
        /// Tries the converter on the named child's text with en-US first and then with a copy
        /// using dd/MM/yy short dates and HH:mm:ss long times, keeping the first result that does
        /// not throw FormatException. If every culture fails, or any other exception occurs,
        /// default(T) comes back, so a missing or unparsable flag reads as false.
        /// </summary>
        private static T ExtractValue<T>(XElement element, string sNodeName, Func<string, CultureInfo, T> converter)
        {
            String sPrefix = "Extracting from XML: ";
            T value = default(T);

            List<CultureInfo> cultures = new List<CultureInfo>();
            cultures.Add(xmlCulture);
            // Both clones are writable copies, so the patterns can be changed without touching the
            // shared xmlCulture.
            DateTimeFormatInfo shortDateFormat = (DateTimeFormatInfo)xmlCulture.DateTimeFormat.Clone();
            shortDateFormat.ShortDatePattern = "dd/MM/yy";
            shortDateFormat.LongTimePattern = "HH:mm:ss";
            CultureInfo shortDateCulture = (CultureInfo)xmlCulture.Clone();
            shortDateCulture.DateTimeFormat = shortDateFormat;
            cultures.Add(shortDateCulture);

            try
            {
                foreach (CultureInfo culture in cultures)
                {
                    try
                    {
                        XElement node = element.Element(sNodeName);
                        value = converter(node.Value, culture);
                        break;
                    }
                    catch (FormatException)
                    {
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any non-format exception ends all attempts at once; for example a missing child
                // makes node.Value throw NullReferenceException, which is logged here before
                // default(T) is returned.
                logger.Error(sPrefix + "Error with node '" + sNodeName + "'. " + ex.Message, ex);
            }

            return value;
        }

        #region Reading

        /// <summary>
        /// Tests run in order and the first hit wins: any ExtMemOffset element means SBRF whatever
        /// MonitorType says. The MonitorType tests use Single(), so none or more than one
        /// MonitorType throws InvalidOperationException, which ReadXml or ReadXMLString reports as
        /// an unexpected error.
        /// </summary>
        private static AbstractTemptale ParseOldXml(string sPrefix, XDocument xdoc)
        {
            logger.Debug(sPrefix + "Parsing old XML");
            AbstractTemptale device = null;
            // Looked up before the type is known, so a document without Data/ConfigData throws
            // NullReferenceException even when it would be an SBRF; a missing RennerexCfg alone
            // leaves xeSC null, which only matters in the TT4 branch, where ExtractValue catches
            // it and returns false.
            XElement xeSC = xdoc.Element("Data").Element("ConfigData").Element("RennerexCfg");


            if (xdoc.Descendants("ExtMemOffset").Count() > 0)
            {
                device = new SBRF();
            }
            else if (xdoc.Descendants("MonitorType").Single().Value.ToUpper() == "TEMPTALE4MA")
            {
                device = new TT4MA();
            }
            else if (xdoc.Descendants("MonitorType").Single().Value.ToUpper() == "TEMPTALE4")
            {
                // A TEMPTALE4 becomes TT4Plus when DualTemp or HumidSensor converts to true;
                // HumidSensor is read only when DualTemp is false, and a missing or unparsable
                // flag counts as false.
                bool hasDualTempOrHumidSensor = ExtractValue<bool>(xeSC, "DualTemp", Convert.ToBoolean) || ExtractValue<bool>(xeSC, "HumidSensor", Convert.ToBoolean);
                if (hasDualTempOrHumidSensor)
                {
                    device = new TT4Plus();
                }
                else
                {
                    device = new TT4();
                }
            }
            else if (xdoc.Descendants("MonitorType").Single().Value.ToUpper() == "VAXALERTMA")
            {
                device = new VaxAlertMA();
            }
            else
            {
                throw new DevicesXmlException(Resources.XmlUnknownXmlException);
            }

            // The chosen object fills itself from the old layout; ParseNewXml calls
            // PopulateFromXml instead.
            device.PopulateFromOldXml(xdoc, xmlCulture);
            return device;
        }

        /// <summary>
        /// The ClassName match is exact and case-sensitive; the names match what GetXDocument
        /// writes from device.GetType().Name under Data/AssemblyInfo, so its output for these
        /// classes reads back as the same class. Any other name throws with the value and the
        /// element name ClassName.
        /// </summary>
        private static AbstractTemptale ParseNewXml(string sPrefix, XDocument xdoc)
        {
            logger.Debug(sPrefix + "Parsing new XML");
            AbstractTemptale device = null;

            String[] pathToClass = { "AssemblyInfo", "ClassName" };
            String className = FindValue(xdoc, pathToClass);

            switch (className)
            {
                case "TT4":
                    device = new TT4();
                    break;
                case "TT4Plus":
                    device = new TT4Plus();
                    break;
                case "SBRF":
                    device = new SBRF();
                    break;

                case "TT4MA":
                    device = new TT4MA();
                    break;
                case "TT4MAEx":
                    device = new TT4MAEx();
                    break;
                case "VaxAlertMA":
                    device = new VaxAlertMA();
                    break;
                case "TT4USB":
                    device = new TT4USB();
                    break;
                case "TTMini":
                    device = new TTMini();
                    break;
                case "TTGeo":
                    device = new TTGeo();
                    break;
                case "TTGeoF4F5":
                    device = new TTGeoF4F5();
                    break;
                case "TTDirect":
                    device = new TTDirect();
                    break;
                case "TTUltra":
                    device = new TTUltra();
                    break;
                case "TTRF2":
                    device = new TTRF2();
                    break;

                case "TTGeoEagle":
                    device = new TTGeoEagle();
                    break;

                case "TTGeoHawk":
                    device = new TTGeoHawk();
                    break;

                default:
                    throw new DevicesXmlException(string.Format(Resources.XmlInvalidValueException, className, pathToClass[pathToClass.Length - 1]));
            }

            device.PopulateFromXml(xdoc, xmlCulture);
            return device;
        }

        /// <summary>
        /// With bDecryptNeeded the file is decrypted to text by TtxTtvParser before parsing;
        /// otherwise it is loaded as plain XML. Returns (device, "") on success and (null, message)
        /// on any failure, since device is only assigned once a parser returns.
        /// </summary>
        public static Tuple<AbstractTemptale, string> ReadXml(string sFilePath, bool bDecryptNeeded = false)
        {
            string sPrefix = "XmlProcessor.ReadXml() ";
            AbstractTemptale device = null;
            string sError = "";

            try
            {
                XDocument xdoc = null;
                logger.Debug(sPrefix + "Reading file " + sFilePath);

                if (bDecryptNeeded)
                {
                    string decrypted = TtxTtvParser.GetDecryptedString(sFilePath);
                    xdoc = XDocument.Parse(decrypted);
                }
                else
                {
                    xdoc = XDocument.Load(sFilePath);
                }

                // Descendants searches the whole tree, so an AssemblyInfo element at any depth
                // selects the new-layout parser, which then still requires it directly under the
                // root.
                if (xdoc.Descendants("AssemblyInfo").Count() == 0) // Old XML
                {
                    device = ParseOldXml(sPrefix, xdoc);
                }
                else // New XML
                {
                    device = ParseNewXml(sPrefix, xdoc);
                }
            }
            catch (DevicesXmlException ex)
            {
                // Expected format problems give a short message; the general catch below adds the
                // stack trace.
                sError = "Error occurred while parsing file '" + sFilePath + "': " + ex.Message;
                logger.Error(sPrefix + sError, ex);
            }
            catch (Exception ex)
            {
                sError = "Unexpected error occurred while parsing file '" + sFilePath + "': " + ex.Message + "\nStack trace: " + ex.StackTrace;
                logger.Error(sPrefix + sError, ex);
            }
            finally
            {
            }
            return Tuple.Create(device, sError);
        }

        /// <summary>
        /// Read TTx or TTv xml string into device object
        /// </summary>
        /// <param name="sXmlString">xmlstring</param>
        /// <returns></returns>
        public static Tuple<AbstractTemptale, string> ReadXMLString(string sXmlString)
        {
            // Same detection and results as ReadXml but from text already in memory, with no
            // decryption; the whole string is written to the debug log.
            string sPrefix = "XmlProcessor.ReadXmlString() ";
            AbstractTemptale device = null;
            string sError = "";

            try
            {
                XDocument xdoc = null;
                logger.Debug(sPrefix + "ReadingXML string " + sXmlString);

                xdoc = XDocument.Parse(sXmlString);

                if (xdoc.Descendants("AssemblyInfo").Count() == 0) // Old XML
                {
                    device = ParseOldXml(sPrefix, xdoc);
                }
                else // New XML
                {
                    device = ParseNewXml(sPrefix, xdoc);
                }
            }
            catch (DevicesXmlException ex)
            {
                sError = "Error occurred while parsing the Xml file'': " + ex.Message;
                logger.Error(sPrefix + sError, ex);
            }
            catch (Exception ex)
            {
                sError = "Unexpected error occurred while parsing the Xml file '': " + ex.Message + "\nStack trace: " + ex.StackTrace;
                logger.Error(sPrefix + sError, ex);
            }
            finally
            {
            }
            return Tuple.Create(device, sError);
        }

        #endregion Reading

        #region Writing

        /// <summary>
        ///     Converts a given TemperatureRecorder to a more general-format XDocument for serialization/output.
        /// </summary>
        /// <param name="device">The AbstractTemptale to convert.</param>
        /// <returns>A tuple where Item1 is the XDocument converted from the device, and Item2 is any error message, or null if generation was successful.</returns>
        public static Tuple<XDocument, string> GetXDocument(AbstractTemptale device)
        {
            // The device builds its own document; the LocalInfo and AssemblyInfo blocks are then
            // appended under the root element Data, so a document without that root throws
            // NullReferenceException and, like a null device, ends in the catch with (null,
            // message). Success returns (xdoc, "").
            string sPrefix = "XmlProcessor.GetXDocument() ";
            string sError = "";

            try
            {
                logger.Debug(sPrefix + "Generating XDocument for device " + device.GetType() + "...");
                // The ClassName added below is the key ParseNewXml switches on; UtcOffsetMinutes
                // is the offset in effect at write time, so it includes daylight saving while
                // TimeZone holds the standard name.
                XDocument xdoc = device.GetXmlRepresentation(xmlCulture);

                // Add common members to XDoc -- source(which machine, user, library version), details
                xdoc.Element("Data").Add(
                        // 2.3
                        new XElement("LocalInfo",
                                new XElement("TimeZone", TimeZone.CurrentTimeZone.StandardName),
                                new XElement("UtcOffsetMinutes", TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalMinutes),
                                new XElement("UserName", Environment.UserName),
                                new XElement("Culture", xmlCulture.Name)
                        ),
                        new XElement("AssemblyInfo",
                                new XElement("AssemblyName", Assembly.GetExecutingAssembly().GetName().Name),
                                new XElement("AssemblyVersion", Assembly.GetExecutingAssembly().GetName().Version),

                                // 2.3 file versioning
                                new XElement("ClassName", device.GetType().Name),
                                new XElement("FileVersion", FILE_VERSION)
                        )
                    );

                return Tuple.Create(xdoc, "");
            }
            catch (Exception ex)
            {
                sError = "Exception caught: " + ex.Message + "\nStack trace:\n" + ex.StackTrace;
                logger.Error(sPrefix + sError, ex);
            }
            finally
            {
            }
            // Only reached after an exception; WriteXml treats the null document as the failure
            // signal.
            return Tuple.Create((XDocument)null, sError);
        }

        /// <summary>
        ///     Writes the specified TemperatureRecorder to disk as an XML file.
        /// </summary>
        /// <param name="device">The AbstractTemptale to write.</param>
        /// <param name="sFilePath">The path to output to.</param>
        /// <returns>A tuple where Item1 is whether output was completed successfully, and Item2 is any error message (if any).</returns>
        public static Tuple<bool, string> WriteXml(AbstractTemptale device, string sFilePath)
        {
            // Writes only when GetXDocument produced a document; otherwise its message is returned
            // with false and no file is touched.
            string sPrefix = "XmlProcessor.WriteXml() ";
            string sError = "";
            bool bOk = false;

            logger.Debug(sPrefix + "Generating XDocument...");
            Tuple<XDocument, string> xdocAndError = GetXDocument(device);
            XDocument xdoc = xdocAndError.Item1;
            if (xdoc == null)
            {
                sError = xdocAndError.Item2;
            }
            else
            {
                try
                {
                    // Earlier saves leave the file read-only, and opening a read-only file for
                    // writing throws UnauthorizedAccessException, so the flag is cleared first.
                    if (File.Exists(sFilePath))
                    {
                        logger.Debug(sPrefix + "File already exists, unmarking as read-only...");
                        new FileInfo(sFilePath).IsReadOnly = false;
                    }

                    // append false truncates any existing content; Encoding.UTF8 writes a
                    // byte-order mark at the start.
                    using (StreamWriter sw = new StreamWriter(sFilePath, false, Encoding.UTF8))
                    {
                        logger.Debug(sPrefix + "Saving XML to file '" + sFilePath + "'...");
                        xdoc.Save(sw);
                    }

                    // Set only after a complete save; if the write throws, the file stays writable
                    // and bOk stays false.
                    new FileInfo(sFilePath).IsReadOnly = true;

                    logger.Debug(sPrefix + "Save successful.");
                    bOk = true;
                }
                catch (Exception ex)
                {
                    sError = "Exception caught: " + ex.Message + "\nStack trace:\n" + ex.StackTrace;
                    logger.Error(sPrefix + sError, ex);
                }
                finally
                {
                }
            }

            return Tuple.Create(bOk, sError);
        }

        #endregion Writing

        /// <summary>
        ///     Reads in TTGeo radio configuration settings from a given XML file.
        /// </summary>
        /// <param name="geo">The Geo to populate with settings from the file (must already have been instantiated).</param>
        /// <param name="sFilePath">The path of the XML file to read.</param>
        /// <param name="culture">The culture to use for parsing dates and numbers, or NULL for default.</param>
        /// <returns>A tuple where Item1 indicates success or failure, and Item2 is any error message, or an empty string if no error occurred.</returns>
        public static Tuple<bool, string> ReadTTGeoRadioConfigurationXml(TTGeo geo, string sFilePath, CultureInfo culture = null)
        {
            // A null culture falls back to en-US. The geo object fills itself from the document; a
            // false result is reported with a fixed message about parameter length over 256 bytes,
            // while exceptions such as a missing file, bad XML or a null geo are caught and
            // reported with their stack trace.
            string sPrefix = "XmlProcessor.ReadTTGeoRadioConfigurationXml() ";
            string sError = "";
            bool bOk = false;

            try
            {
                XDocument xdoc = null;
                logger.Debug(sPrefix + "Reading file " + sFilePath);

                if (culture == null)
                {
                    culture = xmlCulture;
                }

                xdoc = XDocument.Load(sFilePath);

                if (geo.PopulateFromRadioConfigurationXml(xdoc, culture))
                {
                    bOk = true;
                }
                else
                {
                    sError = "Error occurred while parsing file '" + sFilePath + "': Parameter Length over 256 bytes";
                    logger.Error(sPrefix + sError);
                }
            }
            catch (Exception ex)
            {
                sError = "Unexpected error occurred while parsing file '" + sFilePath + "': " + ex.Message + "\nStack trace: " + ex.StackTrace;
                logger.Error(sPrefix + sError, ex);
            }
            finally
            {
            }
            return Tuple.Create(bOk, sError);
        }

        /// <summary>
        /// sFilePath is used as a prefix and joined to the name by plain concatenation, so it needs
        /// a trailing directory separator. Without pfileName the name is Trip_Serial_CustomerResets
        /// from the Monitor element's attributes: Trip "A1", Serial "123" and 2 resets give
        /// "A1_123_2". The extension is appended after pfileName too.
        /// </summary>
        public static Tuple<bool, string> WriteTtxTtv(AbstractTemptale device, string sFilePath, string pfileName = "")
        {
            string sPrefix = "XmlProcessor.WriteTTxTtv() ";
            string sError = "";
            bool bOk = false;

            try
            {
                logger.Debug(sPrefix + "Generating XDocument...");
                XDocument xdoc = device.GetTTxTTvRepresentation(xmlCulture);

                // Requires a MonitorData root with a Monitor child carrying Serial and Trip
                // attributes; any of them missing throws NullReferenceException, caught below as a
                // failed write.
                XElement xeMonitor = xdoc.Element("MonitorData").Element("Monitor");
                string monitorID = xeMonitor.Attribute("Serial").Value;
                string dataCollectionID = xeMonitor.Attribute("Trip").Value;

                Int32 intMonitorID = 0;
                bool success = Int32.TryParse(monitorID, out intMonitorID);
              
                string filename = string.Empty;
                if (pfileName=="")
                    filename = dataCollectionID + "_" + monitorID + "_" + device.CustomerResets.ToString();
                else
                    filename = pfileName;

                

                sFilePath = sFilePath + filename;

                // is also matches subclasses, so a type derived from any of these five gets .ttx
                // too; every other device gets .ttv.
                if ((device is TT4)
                    || (device is TT4Plus)
                    || (device is TT4USB)
                    || (device is TTMini)
                    || (device is TTDirect)
                    )
                    sFilePath += ".ttx";
                else
                    sFilePath += ".ttv";

                // The metadata goes into a new Data element placed as the next sibling of Monitor
                // inside MonitorData, not under the root as in GetXDocument.
                xdoc.Element("MonitorData").Element("Monitor").AddAfterSelf(

                    new XElement("Data",
                        // 2.3
                        new XElement("LocalInfo",
                                new XElement("TimeZone", TimeZone.CurrentTimeZone.StandardName),
                                new XElement("UtcOffsetMinutes", TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now).TotalMinutes),
                                new XElement("UserName", Environment.UserName),
                                new XElement("Culture", xmlCulture.Name)
                        ),
                        new XElement("AssemblyInfo",
                                new XElement("AssemblyName", Assembly.GetExecutingAssembly().GetName().Name),
                                new XElement("AssemblyVersion", Assembly.GetExecutingAssembly().GetName().Version),
                                new XElement("ClassName", device.GetType().Name),
                                new XElement("FileVersion", FILE_VERSION)
                        ))
                        );

                if (File.Exists(sFilePath))
                {
                    logger.Debug(sPrefix + "File already exists, unmarking as read-only...");
                    new FileInfo(sFilePath).IsReadOnly = false;
                }

                logger.Debug(sPrefix + "Saving XML to file '" + sFilePath + "'...");

                // XDocument.ToString() omits the XML declaration; the text is handed to
                // TtxTtvParser.WriteEncryptedFile, and the file is then marked read-only as in
                // WriteXml.
                string xmlString = xdoc.ToString();
                TtxTtvParser.WriteEncryptedFile(xmlString, sFilePath);

                new FileInfo(sFilePath).IsReadOnly = true;

                logger.Debug(sPrefix + "Save successful.");
                bOk = true;
            }
            catch (Exception ex)
            {
                sError = "Exception caught: " + ex.Message + "\nStack trace:\n" + ex.StackTrace;
                logger.Error(sPrefix + sError, ex);
            }
            finally
            {
            }
            return Tuple.Create(bOk, sError);
        }
    }
}
