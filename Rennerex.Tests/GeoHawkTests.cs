/*
 * Tests the GeoHawk logger's configure, read-configuration and download protocols against a
 * temporary folder that takes the place of its data drive. Each test instance creates the folder,
 * points a PnP interface's DataDrive at it by reflection and writes a radio profile into it. The
 * profile's Converter section maps device properties onto protobuf configuration and trigger-group
 * fields for writing, and its ReadConverter section maps them back. Configured writes a mode file
 * under MODES that the other tests read or build on, and Dispose deletes the whole folder
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using com.zenmera.protobuf;
using com.zenmera.protobuf.greylock;
using Rennerex.Devices;
using Rennerex.Interfaces;
using Rennerex.Interfaces.Modular.TTGeoHawk;
using Rennerex.Interfaces.PnP;
using Rennerex.Protobuf;
using Xunit;

namespace Rennerex.Tests
{
    /// <summary>
    /// The GeoHawk logger through its protocols, on a data drive that is a folder, and its radio profile.
    /// </summary>
    public class GeoHawkTests : IDisposable
    {
        /// <summary>
        /// The random name gives every test its own drive, since xUnit creates a new instance of
        /// the class for each test.
        /// </summary>
        private readonly string drive = Path.Combine(Path.GetTempPath(), "geohawk-" + Path.GetRandomFileName());
        private readonly string profile;
        private readonly TemptaleInterface inf;

        public GeoHawkTests()
        {
            Directory.CreateDirectory(drive);
            var pnp = new TTGeoHawkPnPInterface(@"USB\VID_217C&PID_2012\GH1", TTGeoHawkPnPInterface.PnPIDSource.Serial);
            // DataDrive is set by reflection so that the protocols read and write this folder in
            // place of a real drive.
            typeof(TTGeoHawkPnPInterface).GetProperty("DataDrive").SetValue(pnp, drive);
            // The interface carries the PnP object, and the GeoHawk protocols find the data drive
            // through it.
            inf = new TemptaleInterface(drive, "GeoHawk", RennerexInterfaceType.USB_TTGEOHAWK_DATA_DRIVE, false, pnp);

            // The profile lives on the drive itself, so Dispose removes it along with everything
            // else.
            profile = Path.Combine(drive, "geohawk-profile.xml");
            // the first read rule's applies throws on the empty notes: the rules after it still read
            var highTemperature = new TriggerGroup { name = "TEMP_HIGH" };
            // The TEMP_HIGH event group holds one empty trigger, so that triggerIndex 0 in the
            // TriggerGroupRules can refer to it.
            highTemperature.triggers.Add(new Trigger());
            // The BaseMessage holds a TRANSIT mode whose only mode trigger group is MODE_RUN. The
            // read-side TriggerGroupRule matches event groups by the pattern TEMP_*, while the
            // write-side rules name TEMP_HIGH exactly.
            File.WriteAllText(profile, $@"<Profile>
  <Converter>
    <BaseMessage>{ProtobufUtil.Serialize(Message("TRANSIT", "MODE_RUN"))}</BaseMessage>
    <Rule location=""TT_SERIAL_NUMBER"">Config.SerialNumber</Rule>
    <Rule location=""TT_TRIP_NUMBER"">Config.TripNumber</Rule>
    <Rule location=""INTERVAL_SENSOR_DATA_S"">Config.MeasurementInterval</Rule>
    <EventRule base=""{Convert.ToBase64String(ProtobufUtil.SerializeToBytes(highTemperature))}""></EventRule>
    <TriggerGroupRule type=""Event"" name=""TEMP_HIGH"" triggerIndex=""0"" property=""on_debounce_time"">Config.StartUpDelay</TriggerGroupRule>
    <TriggerGroupRule type=""Mode"" name=""TEMP_HIGH"" triggerIndex=""0"" property=""off_debounce_time"">Config.StartUpDelay</TriggerGroupRule>
  </Converter>
  <ReadConverter>
    <Rule location=""TripNumber"" mode=""TRANSIT"" applies='Proto.TT_CONFIGURATION_NOTES.Substring(0, 1) == ""X""'>Proto.TT_TRIP_NUMBER</Rule>
    <Rule location=""TripNumber"" mode=""TRANSIT"">Proto.TT_TRIP_NUMBER</Rule>
    <Rule location=""MeasurementInterval"" mode=""TRANSIT"">Proto.INTERVAL_SENSOR_DATA_S</Rule>
    <TriggerGroupRule mode=""TRANSIT"" location=""StartUpDelay"" type=""Event"" name=""TEMP_*"" triggerIndex=""0"" property=""on_debounce_time"">Proto</TriggerGroupRule>
  </ReadConverter>
</Profile>");
        }

        public void Dispose()
        {
            Directory.Delete(drive, true);
        }

        private static ProtobufMessage Message(string mode, string modeTriggerGroup)
        {
            // The message has one Greylock entry with protocol version 1 and a server part with a
            // single mode, and that mode has an empty Configure and one mode trigger group with
            // the given name.
            var greylock = new GreylockMessage { header = new Header { protocol_version = 1 }, server = new ServerMessage() };
            var m = new Mode { name = mode, config = new Configure() };
            m.mode_trigger_groups.Add(new TriggerGroup { name = modeTriggerGroup });
            greylock.server.mode.Add(m);
            var message = new ProtobufMessage { protocol_version = 1, device = new DeviceMessages() };
            message.device.greylock.Add(greylock);
            return message;
        }

        private TTGeoHawk Configured()
        {
            // These values (trip 12, interval 300, start-up delay 60, software version 7) are what
            // the read tests expect to get back from the drive.
            var device = new TTGeoHawk { RadioProfile = profile, TripNumber = 12, MeasurementInterval = 300, StartUpDelay = 60, SoftwareVersion = 7 };
            device.SerialNumber = "GH0001";
            // The assertion makes every test that calls this stop at once if the mode file could
            // not be written.
            Assert.Equal(TemptaleInterface.Status.Success, new TTGeoHawkConfigureProtocol().Configure(inf, device, null, new Dictionary<string, string>()));
            return device;
        }

        [Fact]
        public void ConfigureWritesTheModeThatProtobufUtilReadsBack()
        {
            Configured();

            // The mode file is named after the mode in the base message: TRANSIT gives
            // MODES/TRANSIT.pb.
            var message = (ProtobufMessage)ProtobufUtil.DeserializeFromBytes(typeof(ProtobufMessage), File.ReadAllBytes(Path.Combine(drive, "MODES", "TRANSIT.pb")));
            Mode mode = message.device.greylock[0].server.mode.Single();
            Assert.Equal("TRANSIT", mode.name);
            // Each configuration entry is a separately serialized GreylockConfiguration that sets
            // one field, so each value is found by its Specified flag.
            var configuration = mode.config.configuration.Select(c => (GreylockConfiguration)ProtobufUtil.DeserializeFromBytes(typeof(GreylockConfiguration), c)).ToList();
            Assert.Equal("GH0001", configuration.Single(c => c.TT_SERIAL_NUMBERSpecified).TT_SERIAL_NUMBER);
            Assert.Equal(300, configuration.Single(c => c.INTERVAL_SENSOR_DATA_SSpecified).INTERVAL_SENSOR_DATA_S);
            TriggerGroup events = mode.event_trigger_groups.Single();
            Assert.Equal("TEMP_HIGH", events.name);
            // The Event rule copied StartUpDelay, 60, into on_debounce_time of trigger 0 of the
            // TEMP_HIGH event group.
            Assert.Equal(60, events.triggers.Single().on_debounce_time);
            // the Mode rule finds no mode trigger group named TEMP_HIGH: nothing of it is written
            Assert.Equal(new[] { "MODE_RUN" }, mode.mode_trigger_groups.Select(g => g.name));
            // No rule wrote off_debounce_time, so it keeps its default of 0.
            Assert.Equal(0, events.triggers.Single().off_debounce_time);
        }

        [Fact]
        public void ReadConfigurationThenTryConfigureReachesTheWrittenConfiguration()
        {
            Configured();
            var device = new TTGeoHawk { RadioProfile = profile };

            // The device starts with only the profile set; everything asserted next comes from the
            // drive written by Configured.
            Assert.Equal(TemptaleInterface.Status.Success, inf.ReadConfiguration(device));

            Assert.Equal(Tuple.Create("GH0001", 12u, 300u, 60u, (ushort)7), Tuple.Create(device.SerialNumber, device.TripNumber, device.MeasurementInterval, device.StartUpDelay, device.SoftwareVersion));
            // After the read, RadioProfile holds only the profile's file name, so the full path is
            // set again before the device is configured.
            Assert.Equal("geohawk-profile.xml", device.RadioProfile);

            device.RadioProfile = profile;
            device.TripNumber = 13;
            device.CustomerResets = 1;
            // TryConfigure takes no device. It writes the device passed to ReadConfiguration, as
            // the trip number 13 read back below shows.
            Assert.Equal(TemptaleInterface.Status.Success, inf.TryConfigure(false));

            var written = new TTGeoHawk { RadioProfile = profile };
            Assert.Equal(TemptaleInterface.Status.Success, new TTGeoHawkConfigureProtocol().ReadConfigure(inf, written));
            Assert.Equal(Tuple.Create("GH0001", 13u), Tuple.Create(written.SerialNumber, written.TripNumber));
        }

        [Fact]
        public void StatusAndDownloadReadTheDataDriveIntoTheDevice()
        {
            Configured();
            Directory.CreateDirectory(Path.Combine(drive, "SENSORS", "TEMP"));
            // Each point takes 6 bytes: a 4-byte time in seconds at offset 6·i and a 2-byte
            // reading at 6·i + 4. The points are 5 minutes apart, so the third one falls 10
            // minutes after Start.
            var points = new byte[3 * TTGeoHawk.BYTES_PER_POINT];
            for (int i = 0; i < 3; i++)
            {
                DeviceImages.Put(points, 6 * i, Utilities.DateTimeToSeconds(DeviceImages.Start.AddMinutes(5 * i)), 4);
                DeviceImages.Put(points, 6 * i + 4, DeviceImages.Reading(40.0f + i), 2);
            }
            // The 18 bytes are split into 12 (points one and two) in 0001.bin and 6 (point three)
            // in 0002.bin, so the download must join the files in name order to get 40, 41, 42.
            File.WriteAllBytes(Path.Combine(drive, "SENSORS", "TEMP", "0001.bin"), points.Take(12).ToArray());
            File.WriteAllBytes(Path.Combine(drive, "SENSORS", "TEMP", "0002.bin"), points.Skip(12).ToArray());
            var device = new TTGeoHawk { RadioProfile = profile };

            // ReadConfigure supplies serial and software version from the mode file; the status
            // lines below supply the trip, start time, point count and state.
            Assert.Equal(TemptaleInterface.Status.Success, new TTGeoHawkConfigureProtocol().ReadConfigure(inf, device));
            // what the logger answers to AT+TRIPDATA
            device.ProcessStatus(new[] { "trip number: 12", "start time: " + Utilities.DateTimeToSeconds(DeviceImages.Start), "number of points: 3", "monitor state: STOPPED" });
            Assert.Equal(TemptaleInterface.Status.Success, new TTGeoHawkDownloadProtocol().Download(inf, device));

            Assert.Equal("GH0001", device.SerialNumber);
            Assert.Equal(7, device.SoftwareVersion);
            // The state comes from the "monitor state: STOPPED" status line.
            Assert.Equal(AbstractTemptale.State.STOPPED, device.CommandByte);
            Assert.Equal(new[] { 40.0f, 41.0f, 42.0f }, device.PrimarySensorData.GetDataPoints().Select(p => p.Data));
            Assert.Equal(DeviceImages.Start.AddMinutes(10), device.PrimarySensorData.GetDataPoints().Last().Time);
            // the download file's document
            var ttv = System.Xml.Linq.XDocument.Parse(DataConverter.AbstractTemptaleToOldXml(device)).Root.Element("Monitor");
            // The old XML writes each point with one decimal, so 40.0f becomes "40.0".
            Assert.Equal(new[] { "40.0", "41.0", "42.0" }, ttv.Element("Sensors").Element("Sensor").Element("DownloadData").Elements("D").Select(d => (string)d.Attribute("V")));
        }

        [Fact]
        public void AGreylockMessageRoundTripsThroughProtobufUtil()
        {
            ProtobufMessage message = Message("HOME", "MODE_HOME");
            // The configuration entry is stored as the serialized bytes of a GreylockConfiguration
            // with trip number 5, so the round trip must carry nested bytes as well.
            message.device.greylock[0].server.mode[0].config.configuration.Add(ProtobufUtil.SerializeToBytes(new GreylockConfiguration { TT_TRIP_NUMBER = 5 }));

            // Serialize produces the form that DeserializeModern reads back into a
            // ProtobufMessage.
            ProtobufMessage back = ProtobufUtil.DeserializeModern(ProtobufUtil.Serialize(message));

            Mode mode = back.device.greylock[0].server.mode.Single();
            Assert.Equal(Tuple.Create("HOME", "MODE_HOME"), Tuple.Create(mode.name, mode.mode_trigger_groups.Single().name));
            Assert.Equal(5, ((GreylockConfiguration)ProtobufUtil.DeserializeFromBytes(typeof(GreylockConfiguration), mode.config.configuration.Single())).TT_TRIP_NUMBER);
        }
    }
}
