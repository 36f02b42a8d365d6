/*
 * Drives the tray app's jobs end to end: each test starts a hub process and a ForTesting tray app
 * copy through HubRun. It sends command lines to the hub's standard input and waits for the reply
 * line the hub prints. Replies are a name, a space and a JSON argument, which Argument parses;
 * configuration replies carry the configuration as a JSON string that is parsed a second time.
 * Write jobs are checked again in the JSON files under the copy's Monitors folder, and downloads
 * in the hub's upload store.
 */
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Rennerex.Tests
{
    /// <summary>
    /// The hub's jobs from the program's start with ForTesting = true: the loggers are those of stubs/Loggers/Monitor.xml.
    /// </summary>
    public class HubJobTests
    {
        /// <summary>
        /// Everything after the first space is parsed as JSON; a reply with no space would make
        /// IndexOf return -1, so the whole line would be parsed.
        /// </summary>
        private static JToken Argument(string line)
        {
            return JToken.Parse(line.Substring(line.IndexOf(' ') + 1));
        }

        /// <summary>
        /// Returns only after the tray app has connected, so no command reaches the hub before a
        /// client joined; trayDir gives the tests the copy whose files they check, and the caller
        /// disposes the run.
        /// </summary>
        private static HubRun Start(out string trayDir, bool attachPdf = false)
        {
            var run = new HubRun();
            trayDir = run.StartForTestingTrayApp(attachPdf);
            run.WaitFor("connected");
            return run;
        }

        [Fact]
        public void WithoutForTestingNoLoggerIsDetectedOnThisMachine()
        {
            using (var run = new HubRun())
            {
                // The unmodified tray app from TrayAppDir, without the ForTesting copy and its
                // Monitor.xml.
                run.StartTrayApp("G1");
                run.WaitFor("connected");

                // WMI and SetupAPI find nothing here: the list is empty after the retries
                run.Send("GetInterfaces");
                Assert.Equal("SetInterfaces []", run.WaitFor("SetInterfaces"));

                run.Send("GetConfig COM9");
                // An unknown id here fails with SIGNALR_ERROR_100 rather than answering SetConfig.
                Assert.Equal("RequestFailed \"SIGNALR_ERROR_100\"", run.WaitFor("RequestFailed"));
            }
        }

        [Fact]
        public void GetInterfacesListsTheLoggersOfMonitorXml()
        {
            string trayDir;
            using (HubRun run = Start(out trayDir))
            {
                run.Send("GetInterfaces");
                var interfaces = (JArray)Argument(run.WaitFor("SetInterfaces"));

                // The arrays are compared in order, so the order of the reply is part of what is
                // checked.
                Assert.Equal(new[] { "COM3", "COM4" }, interfaces.Select(i => (string)i["deviceId"]));
                Assert.Equal(new[] { 6, 20 }, interfaces.Select(i => (int)i["interfaceType"]));
                // Names are trimmed so that only their text is compared.
                Assert.Equal(new[] { "TempTale 4 MultiAlarm", "TempTale Ultra Logger" }, interfaces.Select(i => ((string)i["interfaceName"]).Trim()));
                Assert.Equal(new[] { 1, 1 }, interfaces.Select(i => (int)i["DeviceState"]));
                Assert.Equal(new[] { false, true }, interfaces.Select(i => (bool)i["isMultiDrop"]));
                Assert.All(interfaces, i => Assert.False((bool)i["isRunning"]));
            }
        }

        [Fact]
        public void GetConfigAnswersTheLoggersConfigurationAndNullForAnUnknownId()
        {
            string trayDir;
            using (HubRun run = Start(out trayDir))
            {
                run.Send("GetConfig COM3");
                // The argument is a JSON string whose content is itself JSON, hence the second
                // parse.
                var config = JObject.Parse((string)Argument(run.WaitFor("SetConfig")));
                Assert.Equal(1001, (int)config["TripNumber"]);
                Assert.Equal("4001001", (string)config["SerialNumber"]);
                Assert.Equal(600, (int)config["MeasIntervalSec"]);
                // Two alarm entries: the first with 46.4 as its high set point, the second with 0.
                Assert.Equal(new[] { 46.4, 0 }, config["MultiAlarms"].Select(a => (double)a["HiSetpoint1"]));

                run.Send("GetConfig NOPE");
                // An unknown id answers SetConfig instead of failing.
                Assert.Equal("null", (string)Argument(run.WaitFor("SetConfig")));
            }
        }

        [Fact]
        public void WriteConfigWritesTheLoggersConfigFileAndReportsInvalidJson()
        {
            string trayDir;
            using (HubRun run = Start(out trayDir))
            {
                run.Send("WriteConfig COM4 {\"TripNumber\":7777,\"SerialNumber\":\"5002002\",\"MeasIntervalSec\":120}");
                Assert.Equal("sWriteConfig_Success", (string)Argument(run.WaitFor("WriteConfigDone")));
                Assert.Equal(7777, (int)JObject.Parse(File.ReadAllText(Path.Combine(trayDir, "Monitors", "COM4.json")))["TripNumber"]);

                run.Send("GetConfig COM4");
                // GetConfig reads the newly written file: the interval 120 from the WriteConfig
                // above.
                Assert.Equal(120, (int)JObject.Parse((string)Argument(run.WaitFor("SetConfig")))["MeasIntervalSec"]);

                run.Send("WriteConfig COM4 {not json");
                // The failure's argument carries the JSON parser's message.
                Assert.Contains("Invalid character", (string)Argument(run.WaitFor("WriteConfigFailed")));
            }
        }

        [Fact]
        public void TryBasicConfigureConfiguresAKnownLoggerAndFailsForAnUnknownId()
        {
            string trayDir;
            using (HubRun run = Start(out trayDir))
            {
                run.Send("TryBasicConfigure COM3 {\"TripNumber\":4242}");
                // The prefix WriteConfig matches both WriteConfigDone and WriteConfigFailed, so
                // the first of either is taken.
                Assert.Equal("sWriteConfig_Success", (string)Argument(run.WaitFor("WriteConfig")));
                Assert.Equal(4242, (int)JObject.Parse(File.ReadAllText(Path.Combine(trayDir, "Monitors", "COM3.json")))["TripNumber"]);

                run.Send("TryBasicConfigure NOPE {\"TripNumber\":4242}");
                // Unlike GetConfig, an unknown id here fails, with SIGNALR_ERROR_XXX.
                Assert.Equal("WriteConfigFailed \"SIGNALR_ERROR_XXX\"", run.WaitFor("WriteConfig"));
            }
        }

        [Fact]
        public void DownloadMonitorUploadsTheFileAndThePdfToTheMonitorService()
        {
            string trayDir;
            using (HubRun run = Start(out trayDir, attachPdf: true))
            {
                run.Send("DownloadMonitor COM4 USB_TTULTRA_SERIAL token-1");
                // The reply's argument names the folder of the store that holds this download's
                // uploads.
                string downloadId = (string)Argument(run.WaitFor("DownloadDone"));

                string[] stored = Directory.GetFiles(Path.Combine(run.Store, downloadId)).Select(Path.GetFileName).OrderBy(f => f).ToArray();
                // With attachPdf both the .ttv and a .pdf are uploaded; names are sorted so the
                // comparison is independent of file system order.
                Assert.Equal(new[] { "2002_5002002_1.pdf", "2002_5002002_1.ttv" }, stored);
                Assert.Equal(File.ReadAllBytes(Path.Combine(trayDir, "Monitors", "2002_5002002_1.ttv")),
                    File.ReadAllBytes(Path.Combine(run.Store, downloadId, "2002_5002002_1.ttv")));

                run.Send("DownloadMonitor NOPE USB_TTULTRA_SERIAL token-1");
                // The prefix Download matches both DownloadDone and DownloadFailed.
                Assert.Equal("DownloadFailed \"NOPE\"", run.WaitFor("Download"));
            }
        }
    }
}
