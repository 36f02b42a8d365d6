/*
 * Reads device data files stored as DES-encrypted XML text, and can also write such files. The
 * same constant key serves as both DES key and IV. Decryption removes a leading UTF-8 XML
 * declaration and trims the text, and the result is parsed into an XDocument. Read takes the
 * Monitor element's Type attribute, creates the matching AbstractTemptale subclass and fills it
 * through either PopulateFromTtx or PopulateFromTtv. It then copies four optional download
 * attributes into CustomData. The public methods catch every exception and return an error string
 * in the tuple's second item instead of throwing.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Security.Cryptography;
using System.Xml.Linq;
using System.Globalization;
using Rennerex.Devices.Properties;
using Tuple = System.Tuple;

namespace Rennerex.Devices
{
    public class TtxTtvParser
    {
        /// <summary>
        /// This constant is both the DES key and the IV, and DES needs exactly 8 bytes for each. It
        /// must therefore encode to 8 ASCII bytes, or the Key and IV setters throw.
        /// </summary>
        private const string s_sKEY = "CHANGEME";
        /// <summary>
        /// The culture is fixed to en-US with user overrides turned off (false), so numbers and
        /// dates in the XML parse the same way on every machine.
        /// </summary>
        static CultureInfo xmlCulture = new CultureInfo("en-US", false);
        /// <summary>
        /// Only this exact text at the start of the decrypted content is removed; any other form of
        /// declaration is left for XDocument.Parse to handle.
        /// </summary>
        const string utf8Header = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";

        /// <summary>
        /// Creates or truncates the target file and writes the text through a DES encryptor in the
        /// provider's default CBC mode with PKCS7 padding, encoded by StreamWriter's default UTF-8.
        /// DecryptFile reverses this when given the same key.
        /// </summary>
        internal static void EncryptFile(string sInputData, string sFullFilePath)
        {
            using (FileStream fStream = new FileStream(sFullFilePath, FileMode.Create, FileAccess.Write))
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                des.Key = System.Text.Encoding.ASCII.GetBytes(s_sKEY);
                des.IV = System.Text.Encoding.ASCII.GetBytes(s_sKEY);
                ICryptoTransform encryptor = des.CreateEncryptor();
                using (CryptoStream cStream = new CryptoStream(fStream, encryptor, CryptoStreamMode.Write))
                {
                    using (StreamWriter s_writer = new StreamWriter(cStream))
                    {
                        s_writer.Write(sInputData);
                        // Flush moves the buffered text into the CryptoStream. Closing the
                        // CryptoStream writes the final padded block, so the file is complete only
                        // after that close; the using blocks then dispose objects that are already
                        // closed.
                        s_writer.Flush();

                        cStream.Close();
                        s_writer.Close();
                        fStream.Close();
                    }
                }
            }
        }

        

        internal static void WriteEncryptedFile(string sInputData, string sFullFilePath)
        {
            EncryptFile(sInputData, sFullFilePath);
        }

        /// <summary>
        /// The caller must pass the key that was used for encryption, because it is used as both
        /// key and IV. A wrong key or a damaged file usually fails with a CryptographicException
        /// when the padding is read at the end of the stream. For example, decrypted text "&lt;?xml
        /// version=\"1.0\" encoding=\"UTF-8\"?&gt;\r\n&lt;Root/&gt;" comes back as "&lt;Root/&gt;".
        /// </summary>
        internal static string DecryptFile(FileStream fsRead, string sKey)
        {
            string fileContent = string.Empty;
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();
            des.Key = System.Text.Encoding.ASCII.GetBytes(sKey);
            des.IV = System.Text.Encoding.ASCII.GetBytes(sKey);

            using (ICryptoTransform desdecrypt = des.CreateDecryptor())
            {
                using (CryptoStream cryptostreamDecr = new CryptoStream(fsRead, desdecrypt, CryptoStreamMode.Read))
                {
                    using (StreamReader sr = new StreamReader(cryptostreamDecr))
                    {
                        fileContent = sr.ReadToEnd();
                        if (fileContent.StartsWith(utf8Header))
                        {
                            fileContent = fileContent.Substring(utf8Header.Length);
                        }
                    }
                }
            }
            return fileContent.Trim();
        }

        /// <summary>
        /// Opens the file read-only and decrypts it with the class key. The catch only rethrows, so
        /// a missing file or a decryption failure reaches the caller unchanged.
        /// </summary>
        internal static string GetDecryptedString(string sMonitorFilePath)
        {
            string fileContent = string.Empty;
            try
            {
                using (FileStream fsRead = new System.IO.FileStream(sMonitorFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                {
                    fileContent = DecryptFile(fsRead, s_sKEY);
                }
            }
            catch
            {
                throw;
            }
            return fileContent;
        }

        /// <summary>
        /// On success, returns the XML re-serialized by XDocument.ToString, which indents it and
        /// leaves out any declaration, paired with an empty error. On any failure, returns an empty
        /// string and a message naming the file; the exception's own details are dropped.
        /// </summary>
        public static Tuple<string, string> ReadTtxTtvReturnString(string sFileName)
        {
            string errorDescription = string.Empty;
            XDocument ttxTtvXml = null;
            string ttxTtvContent;
            try
            {
                ttxTtvContent = GetDecryptedString(sFileName);
                ttxTtvXml = XDocument.Parse(ttxTtvContent);
                return Tuple.Create<string, string>(ttxTtvXml.ToString(), string.Empty);
            }
            catch (Exception)
            {
                errorDescription = "Failed to parse Xml file " + sFileName;
                return Tuple.Create<string, string>("", errorDescription);
            }
        }

        /// <summary>
        /// If the Monitor element or its Type attribute is missing, the resulting
        /// NullReferenceException is caught below and reported like any other failure.
        /// </summary>
        public static Tuple<AbstractTemptale, string> Read(string sFileName)
        {
            AbstractTemptale device = null;

            try
            {
                string ttxTtvContent = GetDecryptedString(sFileName);
                XDocument ttxTtvXml = XDocument.Parse(ttxTtvContent);

                // Read the Monitor Device
                string monitorType = ttxTtvXml.Root.Element("Monitor").Attribute("Type").Value;
                // Uppercasing makes the type match case-insensitive, so "TempTale4USB" selects
                // TT4USB. Each case also chooses which populate method reads the document, Ttx or
                // Ttv.
                switch (monitorType.ToUpper())
                {
                    case "TEMPTALE4":
                        device = new TT4Plus();
                        device.PopulateFromTtx(ttxTtvXml, xmlCulture);
                        break;
                    case "TEMPTALE4USB":
                        device = new TT4USB();
                        device.PopulateFromTtx(ttxTtvXml, xmlCulture);
                        break;
                    case "TEMPTALEMINI":
                        device = new TTMini();
                        device.PopulateFromTtx(ttxTtvXml, xmlCulture);
                        break;
                    case "TEMPTALE4MA":
                        // For this type, whether a Shipment element exists under the root decides
                        // between the two classes.
                        if (ttxTtvXml.Root.Element("Shipment") == null)
                            device = new TT4MA();
                        else
                            device = new TT4MAEx();
                        device.PopulateFromTtv(ttxTtvXml, xmlCulture);
                        break;
                    case "VAXALERTMA":
                        device = new VaxAlertMA();
                        device.PopulateFromTtv(ttxTtvXml, xmlCulture);
                        break;
                    case "TEMPTALEDIRECT":
                    case "TEMPTALE DIRECT":
                        device = new TTDirect();
                        device.PopulateFromTtx(ttxTtvXml, xmlCulture);
                        break;
                    case "TEMPTALEGEO":
                        device = new TTGeo();
                        device.PopulateFromTtv(ttxTtvXml, xmlCulture);
                        break;
                    case "TEMPTALEULTRA":
                        device = new TTUltra();
                        device.PopulateFromTtv(ttxTtvXml, xmlCulture);
                        break;
                    // An unknown type string ends up as an error tuple with the resource message,
                    // not as a device.
                    default:
                        throw new NotSupportedException();
                }

                XElement monitor = ttxTtvXml.Root.Element("Monitor");
                if (monitor != null)
                {
                    // Each of the four values is stored only when both the element and its V
                    // attribute exist. Assigning through the indexer overwrites any value that
                    // PopulateFrom* put under the same key.
                    XElement tmpMonitor = monitor.Element("DownloadedOn");
                    if (tmpMonitor != null)
                    {
                        XAttribute tmpAttr = tmpMonitor.Attribute("V");
                        if (tmpAttr != null)
                            device.CustomData["DownloadedOn"] = tmpAttr.Value;
                    }

                    tmpMonitor = monitor.Element("DownloadTimeZone");
                    if (tmpMonitor != null)
                    {
                        XAttribute tmpAttr = tmpMonitor.Attribute("V");
                        if (tmpAttr != null)
                            device.CustomData["DownloadTimeZone"] = tmpAttr.Value;
                    }

                    tmpMonitor = monitor.Element("DownloadedBy");
                    if (tmpMonitor != null)
                    {
                        XAttribute tmpAttr = tmpMonitor.Attribute("V");
                        if (tmpAttr != null)
                            device.CustomData["DownloadedBy"] = tmpAttr.Value;
                    }

                    tmpMonitor = monitor.Element("DownloadNotes");
                    if (tmpMonitor != null)
                    {
                        XAttribute tmpAttr = tmpMonitor.Attribute("V");
                        if (tmpAttr != null)
                            device.CustomData["DownloadNotes"] = tmpAttr.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                // The resource format string receives the file name, the exception message and the
                // stack trace as arguments 0, 1 and 2.
                return Tuple.Create<AbstractTemptale, string>(null, string.Format(Resources.TtxParserCommonException, sFileName, ex.Message, ex.StackTrace));
            }
            return Tuple.Create<AbstractTemptale, string>(device, "");
        }

        /// <summary>
        /// Fills a device the caller already created, always through PopulateFromTtv, without
        /// checking the Monitor Type and without copying the download fields. A null device causes
        /// a NullReferenceException, which comes back as (false, message).
        /// </summary>
        public static Tuple<bool, string> Read(string sFileName, AbstractTemptale device)
        {
            try
            {
                string ttxTtvContent = GetDecryptedString(sFileName);
                XDocument ttxTtvXml = XDocument.Parse(ttxTtvContent);
                device.PopulateFromTtv(ttxTtvXml, xmlCulture);
            }
            catch (Exception ex)
            {
                return Tuple.Create<bool, string>(false, string.Format(Resources.TtxParserCommonException, sFileName, ex.Message, ex.StackTrace));
            }
            return Tuple.Create<bool, string>(true, "");
        }
    }
}
