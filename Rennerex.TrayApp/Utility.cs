/*
 * Static helpers that parse the single launch argument into named values, strip characters XML
 * cannot hold, and convert BasicConfig and other objects to and from indented JSON, directly or
 * through files.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Rennerex.TrayApp.Model.Configuration;
using Newtonsoft.Json;
using NLog;

namespace Rennerex.TrayApp
{
    public class Utility
    {
        private static Logger LOGGER = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// This function takes the arguments and eextracts the group idd from it.
        /// If it finds the pattern like groupid=9876, it parses the value - 9876 - and returns the value as an out param - groupId
        /// </summary>
        /// <param name="args">Complete system ufgruments</param>
        /// <param name="groupId">A single string of group identifier</param>
        public static void ExtractGroupIdFromArgs(string[] args, out string groupId, out string baseUrl, out string culture, out string hubServerUrl, out bool attachPdf)
        {
            LOGGER.Info("Extracting the groupId from arguments.");

            groupId = baseUrl = culture = hubServerUrl = string.Empty;
            attachPdf = false;

            // Only args[0] is read, as key=value pairs separated by ';'. A key matches
            // case-insensitively anywhere in the pair, and the value is the text between the first
            // and second '='. Example: "GroupId=9876;culture=en-US;attachPdf=true" gives groupId
            // "9876", culture "en-US" and attachPdf true. Absent keys keep their empty or false
            // defaults, and a repeated key keeps the last value.
            string[] arguments = args[0].Split(';');
            foreach (string keyPair in arguments)
            {
                if (keyPair.ToLower().Contains("groupid="))
                {
                    string[] values = keyPair.Split('=');
                    groupId = values[1];
                }
                if (keyPair.ToLower().Contains("baseurl="))
                {
                    string[] values = keyPair.Split('=');
                    baseUrl = values[1];
                }
                if (keyPair.ToLower().Contains("culture="))
                {
                    string[] values = keyPair.Split('=');
                    culture = values[1];
                }
                if (keyPair.ToLower().Contains("hubserverurl="))
                {
                    string[] values = keyPair.Split('=');
                    hubServerUrl = values[1];
                }
                if (keyPair.ToLower().Contains("attachpdf="))
                {
                    string[] values = keyPair.Split('=');
                    // bool.Parse accepts only "true" or "false" (case-insensitive); anything else
                    // throws out of this method.
                    attachPdf = bool.Parse(values[1]);
                }
            }
        }



        /// <summary>
        /// Keeps only characters allowed by the XML 1.0 Char rule; null gives an empty string.
        /// </summary>
        public static string RemoveInvalidXmlCharacters(string xml)
        {
            if (xml == null)
            {
                return "";
            }
            var sb = new StringBuilder(xml.Length);
            foreach (char ch in xml)
            {
                // Each char is one UTF-16 unit, so surrogate halves (0xD800 to 0xDFFF) fall
                // outside every kept range and are removed. This drops any character above 0xFFFF.
                if ((ch == 0x9) || (ch == 0xA) || (ch == 0xD) ||
                    ((ch >= 0x20) && (ch <= 0xD7FF)) ||
                    ((ch >= 0xE000) && (ch <= 0xFFFD)) ||
                    ((ch >= 0x10000) && (ch <= 0x10FFFF)))
                {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Writes the object as indented JSON to filePath. With no path, it builds a name from RW,
        /// the object's type and the current time to the minute, so two calls in the same minute
        /// for the same type overwrite one file.
        /// </summary>
        public static void WritetoJSONToLog(Object objInput, string RW, string filePath = "")
        {
            if (string.IsNullOrEmpty(filePath))
            {
                filePath = string.Format(@"D:\Temp\Logs\{0}_{1}_{2}.txt", RW, objInput.GetType(), DateTime.Now.ToString("yy_MM_dd_HH_mm"));
            }

            var dirInfo = Path.GetDirectoryName(filePath);
            // When the directory does not exist, nothing is written and no error is raised. The
            // file is overwritten, not appended, and written as ASCII, so non-ASCII characters
            // become '?'.
            if (Directory.Exists(dirInfo))
            {
                var retJSON = JsonConvert.SerializeObject(objInput, Formatting.Indented);
                using (var streamWr = new StreamWriter(filePath, false, Encoding.ASCII, retJSON.Length))
                {
                    streamWr.Write(retJSON);
                }
            }
        }

        /// <summary>
        /// Sets objTarget to null first, so it stays null when the file is empty. With no path, a
        /// fixed default file is read. A missing file or invalid JSON throws to the caller.
        /// </summary>
        public static void GetConfigFromString(ref BasicConfig objTarget, string filePath = "")
        {
            objTarget = null;
            string jsonString = string.Empty;

            if (string.IsNullOrEmpty(filePath))
            {
                filePath = string.Format(@"D:\Rennerex.TrayApp.Model.Configuration.BasicConfig.txt", "");
            }
            using (var streamWr = new StreamReader(filePath, Encoding.ASCII, false))
            {
                jsonString = streamWr.ReadToEnd();
            }


            if (!string.IsNullOrEmpty(jsonString))
            {
                objTarget = JsonConvert.DeserializeObject<BasicConfig>(jsonString);
            }
        }


        /// <summary>
        /// Same as the file overload but takes the JSON text directly; null or empty text yields
        /// null.
        /// </summary>
        public static void GetConfigFromString(string jsonString, ref BasicConfig objTarget)
        {
            objTarget = null;
            if (!string.IsNullOrEmpty(jsonString))
            {
                objTarget = JsonConvert.DeserializeObject<BasicConfig>(jsonString);
            }
        }

        /// <summary>
        /// Produces the same indented format that WritetoJSONToLog writes and GetConfigFromString
        /// reads back.
        /// </summary>
        public static string GetJSONFromConfig(Object objInput)
        {
            string retJSON = JsonConvert.SerializeObject(objInput, Formatting.Indented);
            return retJSON;
        }


    }
}
