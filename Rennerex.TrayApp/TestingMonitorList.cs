/*
 * Builds the monitor list from Monitor.xml in the application's base directory and reads the file
 * again on every access to Monitors, so edits to it show up on the next access. Each child element
 * of the root becomes one RennerexMonitor.
 */
using NLog;
using Rennerex.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;


namespace Rennerex.TrayApp
{
    public class TestingMonitorList
    {
        private static Logger LOGGER = LogManager.GetCurrentClassLogger();
        private static List<RennerexMonitor> _monitors;
        static readonly string MONITOR_FILE = @"Monitor.xml";

        public static List<RennerexMonitor> Monitors
        {
            get
            {
                // Parse runs on every get. If it fails, the getter returns whatever _monitors then
                // holds: null before any load has succeeded, or the old or emptied list.
                Parse();
                return _monitors;
            }
        }

        static void Parse()
        {
            try
            {
                // If the file cannot be loaded, the exception is caught below and _monitors keeps
                // its previous contents.
                var xml = XElement.Load(AppDomain.CurrentDomain.BaseDirectory + MONITOR_FILE);

                if (_monitors == null)
                {
                    _monitors = new List<RennerexMonitor>();
                }

                //Clear our the existing list

                _monitors.Clear();

                // Clearing happens before the query runs. An error inside it therefore leaves an
                // empty list rather than the old one. Such errors include a missing ID or Type
                // element, a Type that is not a case-sensitive RennerexInterfaceType name, or a
                // non-numeric DeviceState.
                _monitors = (from e in xml.Elements()
                             select new RennerexMonitor
                             {
                                 // ID and Type are required; the other elements are optional.
                                 // Absent paths become null, DeviceState defaults to 0 and both
                                 // flags default to false.
                                 ID = e.Element("ID").Value,
                                 Type = (RennerexInterfaceType)Enum.Parse(typeof(RennerexInterfaceType), e.Element("Type").Value),
                                 FilePath = e.Element("FilePath")?.Value,
                                 ConfigFilePath = e.Element("ConfigFilePath")?.Value,
                                 PDFFilePath = e.Element("PDFFilePath")?.Value,
                                 DeviceState = string.IsNullOrEmpty(e.Element("DeviceState")?.Value) ? 0 : Convert.ToInt32(e.Element("DeviceState")?.Value),
                                 IsMultiDrop = !string.IsNullOrEmpty(e.Element("IsMultiDrop")?.Value) && Convert.ToBoolean(e.Element("IsMultiDrop")?.Value),
                                 IsRunning = !string.IsNullOrEmpty(e.Element("IsRunning")?.Value) && Convert.ToBoolean(e.Element("IsRunning")?.Value)
                             }).ToList();
            }
            catch (Exception ex)
            {
                // Errors are only logged; callers never see an exception from parsing.
                LOGGER.Error("Unable to parse the XML file. {0}", ex.Message);
            }
        }
    }
}
