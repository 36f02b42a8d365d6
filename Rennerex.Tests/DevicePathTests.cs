/*
 * Tests the hub's paths after a logger is detected: reading, configuring and downloading, each run
 * on a device class filled from a byte image that DeviceImages builds. The tests pick a
 * configuration reader or writer through ConfigFactory by interface type and check the
 * configuration object or the device's config pages. The download tests turn a device into the old
 * XML, encrypt it into a temporary TTV file with DNIDecryptor and parse it back with TtxTtvParser.
 * They check that points, flags, alarms and the start time survive that round trip, including
 * under a German culture. The last test checks the name that XmlProcessor gives the written file.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Rennerex.Devices;
using Rennerex.Interfaces;
using Rennerex.TraditionalMonitorWrapper;
using Rennerex.TrayApp.Configuration;
using Rennerex.TrayApp.Model.Configuration;
using Xunit;

namespace Rennerex.Tests
{
    /// <summary>
    /// The hub jobs below the detection of a logger: reading, configuring and downloading a logger built from a byte image.
    /// </summary>
    public class DevicePathTests
    {
        /// <summary>
        /// Both port arguments are "COM9"; only the interface type changes between tests, and
        /// ConfigFactory picks the reader or writer from that type.
        /// </summary>
        private static TemptaleInterface Interface(RennerexInterfaceType type)
        {
            return new TemptaleInterface("COM9", "COM9", type, false, null);
        }

        private static AbstractMultiAlarm MultiAlarm(AbstractMultiAlarm device, ushort resets = 3)
        {
            // The image gets serial 7001, trip 42, interval 600 and the given resets, as the
            // assertions below show, with two readings of 40.0 and 41.0 and two alarms: alarm 0
            // with a high setpoint of 46.4 over 1800 s, and alarm 1 with a low setpoint of 35.6
            // over 900 s.
            device.DownloadAll(new DeviceImages.MultiAlarm(device, 7001, 42, 600, resets, AbstractTemptale.State.STOPPED, 40.0f, 41.0f)
                .Alarm(0, 1, 46.4f, 0, 1800).Alarm(1, 3, 0, 35.6f, 900).Bytes);
            return device;
        }

        [Theory]
        [InlineData(RennerexInterfaceType.USB_TT4MA_SERIAL, "TT4MAEx")]
        [InlineData(RennerexInterfaceType.USB_TTULTRA_DRIVE, "TTUltra")]
        [InlineData(RennerexInterfaceType.USB_TTDIRECT_SERIAL, "TTDirect")]
        public void ReadConfigurationFillsTheBasicConfigFromTheDevice(RennerexInterfaceType type, string family)
        {
            // The device class is found by name in the assembly that holds TT4, so each family
            // passed in must be a type in Rennerex.Devices with a parameterless constructor that
            // derives from AbstractMultiAlarm.
            var device = MultiAlarm((AbstractMultiAlarm)Activator.CreateInstance(typeof(TT4).Assembly.GetType("Rennerex.Devices." + family)));
            var config = new BasicConfig();

            AbstractConfig reader = ConfigFactory.GetDeviceConfig(device, Interface(type));
            // GetConfig fills the general settings and GetAlarms fills the alarms. Both write into
            // the same BasicConfig.
            reader.GetConfig(config);
            reader.GetAlarms(config);

            Assert.Equal("7001", config.SerialNumber);
            Assert.Equal(42u, config.TripNumber);
            Assert.Equal(600, config.MeasIntervalSec);
            Assert.Equal(3, config.CustomerResets);
            // The reader decides the alarm model. In two-alarm mode only the limits in Alarms are
            // compared; otherwise each MultiAlarm is compared as a (high, low, time threshold)
            // triple, which matches the two alarms the helper put into the image.
            if (config.IsTwoAlarmMode)
                Assert.Equal(new[] { 46.4f, 35.6f }, config.Alarms.Select(a => a.Limit));
            else
                Assert.Equal(new[] { Tuple.Create(46.4f, 0f, 1800u), Tuple.Create(0f, 35.6f, 900u) },
                    config.MultiAlarms.Select(a => Tuple.Create(a.HiSetpoint1, a.LoSetpoint1, a.TimeThreshold)));
        }

        [Fact]
        public void ReadConfigurationOfAnUnsupportedInterfaceRaisesTheFactoryError()
        {
            // Assert.Throws needs the exact type, so the factory must throw a plain Exception and
            // not a subclass, with the interface type's name at the end of the message.
            var error = Assert.Throws<Exception>(() => ConfigFactory.GetDeviceConfig(new TT4(), Interface(RennerexInterfaceType.USB_TT4)));
            Assert.Equal("Configuration is not supported for Interface Type : USB_TT4", error.Message);
        }

        [Fact]
        public void ConfigureWritesTheMultiAlarmsAndSettingsIntoTheConfigPages()
        {
            var device = (TT4MA)MultiAlarm(new TT4MA());
            var config = new BasicConfig { TripNumber = 77, MeasIntervalSec = 300, StartDelay = 60, OrigNotes = "Lot 9" };
            // Only alarm ID 0 is given, a cumulative high limit of 50.0 over 600 s; alarm 1 is
            // left out so the test can check that the writer disables it.
            config.MultiAlarms.Add(new TTAlarm(true, false, AlarmType.HighTempLimitCumulative, 50.0f, 0, 0, 0, 600) { AlarmID = 0 });

            AbstractConfig writer = ConfigFactory.GetDeviceConfig(device, Interface(RennerexInterfaceType.USB_TT4MA_SERIAL));
            // The writer changes the device's pages directly; the assertions read them back from
            // the device and not from the writer.
            writer.PopulateAlarms(config);
            writer.PopulateConfig(config);

            byte[] user0 = device.GetUserConfigPages()[0];
            Assert.Equal(new byte[] { 0x2C, 0x01, 0x00, 0x3C, 0x00, 0x00 }, user0.Take(6));   // interval 300, start-up delay 60
            // Bytes 10 to 13 of the first user page hold the trip number as a little-endian 32-bit
            // value: 77 becomes 77, 0, 0, 0.
            Assert.Equal(new byte[] { 77, 0, 0, 0 }, user0.Skip(10).Take(4));
            byte[] alarm0 = device.GetAlarmConfigPages()[0];
            Assert.Equal(0x21, alarm0[0]);                                                   // enabled, type 2
            // Read little-endian, 0xF4, 0x01 is 500, ten times the 50.0 limit.
            Assert.Equal(new byte[] { 0xF4, 0x01 }, alarm0.Skip(2).Take(2));                 // 50.0
            // Read little-endian, 0x58, 0x02, 0x00 is 600, the time threshold, in three bytes
            // starting at offset 13.
            Assert.Equal(new byte[] { 0x58, 0x02, 0x00 }, alarm0.Skip(13).Take(3));          // 600 s
            Assert.Equal(0x00, alarm0[16] & 0x01);                                           // alarm 2 is not in the config: disabled
            // OrigNotes ends up at the start of the device's user information; the first 5 bytes
            // are decoded as ASCII.
            Assert.Equal("Lot 9", Utilities.BytesToString(device.UserInformation.ToArray(), 0, 5, System.Text.Encoding.ASCII));
        }

        [Fact]
        public void ConfigureATTDirectWritesTheHighAndTheLowAlarm()
        {
            var device = (TTDirect)MultiAlarm(new TTDirect());
            // Turning shipping information on before the reads makes GetConfig report shipment
            // tags as enabled, and it lets PopulateShipmentDetails run on the same config.
            device.ShippingInformationEnable = true;
            AbstractConfig writer = ConfigFactory.GetDeviceConfig(device, Interface(RennerexInterfaceType.USB_TTDIRECT_SERIAL));
            var config = new BasicConfig();
            writer.GetConfig(config);
            writer.GetAlarms(config);
            Assert.True(config.IsShipmentTagsEnabled);
            config.TripNumber = 43;
            // The low alarm goes into the list first and the high alarm second, yet the assertions
            // expect the high alarm in Alarm1 and the low one in Alarm2. The writer therefore
            // places the alarms by type, not by their order in the list.
            config.Alarms.Clear();
            config.Alarms.Add(new TTAlarm(true, false, AlarmType.LowTempLimitCumulative, threshold: 300) { Limit = 32.0f });
            config.Alarms.Add(new TTAlarm(true, false, AlarmType.HighTempLimitSingle, threshold: 120) { Limit = 50.0f });

            // the calls of MonitorManager.TryConfigureMonitor
            writer.PopulateAlarms(config);
            writer.PopulateConfig(config);
            writer.PopulateShipmentDetails(config);

            Assert.Equal(43u, device.TripNumber);

            // GetAlarm returns a nullable value; .Value throws if the slot was not written.
            var high = device.GetAlarm(AbstractMultiAlarm.AlarmID.Alarm1).Value;
            var low = device.GetAlarm(AbstractMultiAlarm.AlarmID.Alarm2).Value;
            Assert.Equal(Tuple.Create(AbstractMultiAlarm.AlarmType.HighTempLimitSingle, 50.0f, 120u), Tuple.Create(high.Type, high.HiSetpoint1, high.TimeThreshold));
            Assert.Equal(Tuple.Create(AbstractMultiAlarm.AlarmType.LowTempLimitCumulative, 32.0f, 300u), Tuple.Create(low.Type, low.LoSetpoint1, low.TimeThreshold));
        }

        [Theory]
        [InlineData("TT4")]
        [InlineData("TT4Plus")]
        [InlineData("TT4MA")]
        [InlineData("TT4MAEx")]
        [InlineData("TTUltra")]
        [InlineData("TTDirect")]
        [InlineData("TTGeo")]
        [InlineData("TTMini")]
        [InlineData("VaxAlertMA")]
        public void DownloadGivesTheImagesPointsAndTimesAndItsEncryptedFileReadsBack(string family)
        {
            // There are six points, with values in the 35 to 41 range and in the 68 to 72 range
            // taking turns.
            float[] points = { 35.6f, 72.5f, 38.2f, 70.1f, 41.0f, 68.4f };
            // For TT4Plus, sensor 1 is expected to hold only the values at even positions (35.6,
            // 38.2, 41.0); every other family gets all six points on sensor 1.
            float[] sensor1 = family == "TT4Plus" ? new[] { 35.6f, 38.2f, 41.0f } : points;
            AbstractTemptale device = DeviceImages.Downloaded(family, points);

            string xml = DataConverter.AbstractTemptaleToOldXml(device);
            // The first sensor is found by its Num attribute "1", not by its position among the
            // Sensor elements.
            XElement sensor = XDocument.Parse(xml).Root.Element("Monitor").Element("Sensors").Elements("Sensor").First(s => (string)s.Attribute("Num") == "1");
            // The V attributes are parsed with the invariant culture, so the XML must write the
            // points with a dot as the decimal separator.
            Assert.Equal(sensor1, sensor.Element("DownloadData").Elements("D").Select(d => float.Parse((string)d.Attribute("V"), CultureInfo.InvariantCulture)));
            Assert.Equal("600", (string)sensor.Element("Interval").Attribute("V"));
            Assert.Equal(DeviceImages.Start, DateTime.Parse((string)sensor.Element("FirstPointRecorded").Attribute("V"), CultureInfo.InvariantCulture));

            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            // The XML is encrypted into a random temporary file and TtxTtvParser reads it back.
            // The file is deleted before any assertion, so the checks run only on the parsed
            // result.
            DNIDecryptor.EncryptFile(xml, file);
            var read = TtxTtvParser.Read(file);
            File.Delete(file);

            // Item2 carries the parser's error text and is empty on success; passing it as the
            // message shows the error when the check fails.
            Assert.True(read.Item2 == "", read.Item2);
            Assert.Equal(Tuple.Create("7001", 42u, (ushort)3), Tuple.Create(read.Item1.SerialNumber, read.Item1.TripNumber, read.Item1.CustomerResets));
            // Every family is expected to read back as a SingleSensorTemptale, so for TT4Plus only
            // the first sensor's points come back through PrimarySensorData.
            Assert.Equal(sensor1, ((SingleSensorTemptale)read.Item1).PrimarySensorData.GetDataPoints().Select(p => p.Data));
        }

        [Fact]
        public void TheTtvOfATTUltraKeepsItsMarkedAndDisconnectedPoints()
        {
            var device = new TTUltra();
            // Flag marks a point by its 0-based index: 0x8000 on point 1, and 0x4000 on points 3
            // and 4.
            device.DownloadAll(new DeviceImages.MultiAlarm(device, 7001, 42, 600, 3, AbstractTemptale.State.STOPPED, 40f, 41f, 42f, 43f, 44f, 45f)
                .Flag(1, 0x8000).Flag(3, 0x4000).Flag(4, 0x4000).Bytes);
            string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            DNIDecryptor.EncryptFile(DataConverter.AbstractTemptaleToOldXml(device), file);

            var back = (TTUltra)TtxTtvParser.Read(file).Item1;
            File.Delete(file);

            // Only the point flagged 0x8000 comes back as marked, and it is not disconnected.
            Assert.Equal(new[] { false, true, false, false, false, false }, back.PrimarySensorData.GetDataPoints().Select(p => p.IsMarked));
            Assert.False(back.PrimarySensorData.GetDataPoints()[1].IsDisconnected);
            // 1-based: the run of 2 points that starts at point 4
            Assert.Equal(new[] { new System.Collections.Generic.KeyValuePair<uint, uint>(4, 2) }, back.DisconnectedPoints);
        }

        [Fact]
        public void TheTtvWrittenUnderTheUsersCultureReadsBackItsStartAndTemperatureRangeAlarm()
        {
            CultureInfo culture = CultureInfo.CurrentCulture;
            // German formats use a comma as the decimal separator. Writing and reading under this
            // culture checks that the TTV's dates and temperatures do not depend on the current
            // culture. The finally block puts the old culture back so that other tests are not
            // affected.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                var device = new TTUltra();
                // Alarm 0 is built with code 5 and both setpoints, 46.4 high and 35.6 low, and the
                // test expects it back as a range alarm with both setpoints.
                device.DownloadAll(new DeviceImages.MultiAlarm(device, 7001, 42, 600, 3, AbstractTemptale.State.STOPPED, 40f, 41f)
                    .Alarm(0, 5, 46.4f, 35.6f, 1800).Bytes);
                string file = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
                DNIDecryptor.EncryptFile(DataConverter.AbstractTemptaleToOldXml(device), file);

                var read = TtxTtvParser.Read(file);
                File.Delete(file);

                Assert.True(read.Item2 == "", read.Item2);
                var back = (TTUltra)read.Item1;
                Assert.Equal(DeviceImages.Start, back.StartTime);
                var alarm = back.GetAlarm(AbstractMultiAlarm.AlarmID.Alarm1).Value;
                Assert.Equal(Tuple.Create(AbstractMultiAlarm.AlarmType.SingleTempRangeSingle, 46.4f, 35.6f), Tuple.Create(alarm.Type, alarm.HiSetpoint1, alarm.LoSetpoint1));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
        }

        [Fact]
        public void TheXmlOfATTRF2KeepsItsDegreeMinuteAlarmThresholds()
        {
            // Both alarm types are time-and-temperature types, one single and one cumulative; the
            // thresholds 100 and 250 must reach the XML as they are, with no change of unit.
            var device = new TTRF2 { MeasurementInterval = 60, HiAlarmType = TemptaleAlarmType.TimeAndTempSingle, LoAlarmType = TemptaleAlarmType.TimeAndTempCumulative };
            device.HiAlarmTimeThreshold = 100;
            device.LoAlarmTimeThreshold = 250;

            XDocument xml = XmlProcessor.GetXDocument(device).Item1;

            // Single() also requires each threshold element to appear exactly once in the
            // document.
            Assert.Equal(new[] { "100", "250" }, new[] { "HighAlarmTimeThreshold", "LowAlarmTimeThreshold" }.Select(e => xml.Descendants(e).Single().Value));
        }

        [Fact]
        public void DownloadFileIsNamedByTripOrSerialThenSerialAndResetsWithTheDeviceClassesExtension()
        {
            AbstractTemptale device = DeviceImages.Downloaded("TT4MA", new[] { 40.0f });
            // With trip number 0 the file name falls back to the serial number, so the expected
            // name is serial, serial and resets: 7001_7001_3, with the .ttv extension for a TT4MA.
            device.TripNumber = 0;
            // The folder is given a trailing separator, the form in which WriteTtxTtv receives it
            // here.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);

            // Item1 is the success flag of the write.
            Assert.True(XmlProcessor.WriteTtxTtv(device, folder).Item1);

            Assert.Equal(new[] { "7001_7001_3.ttv" }, Directory.GetFiles(folder).Select(Path.GetFileName));
            // The folder is deleted only after the file name assertion passes.
            Directory.Delete(folder, true);
        }
    }
}
