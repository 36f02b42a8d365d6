using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using com.zenmera.protobuf;
using com.zenmera.protobuf.greylock;
using Rennerex.Devices;
using Rennerex.Interfaces.PnP;
using Rennerex.Protobuf;
using TT = Rennerex.Devices;

namespace Rennerex.Interfaces.Modular.TTGeoHawk
{
    /// <summary>
    /// Protocol that configures a TTGeo Hawk, and reads its configuration. The logger takes its configuration from the
    /// MODES folder of its data drive: one protobuf message a mode, and the data that the messages do not hold in other.xml.
    /// The radio profile that turns the device's values into the messages and back is named by the device's RadioProfile.
    /// </summary>
    internal class TTGeoHawkConfigureProtocol : TTGeoHawkProtocol, IConfigureProtocol, IReadConfigureProtocol
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();

        /// <summary>
        /// The extension of a mode file; the name before it is the name of the mode.
        /// </summary>
        protected const string MODE_FILE_EXTENSION = ".pb";

        /// <summary>
        /// Replaces the MODES folder contents: one .pb file per generated mode message, then
        /// other.xml. An IOException gives DriveAccessError; any other exception gives
        /// UnknownInterfaceError.
        /// </summary>
        public TemptaleInterface.Status Configure(TemptaleInterface inf, AbstractTemptale monitorData, DeviceProgramType? programType, Dictionary<string, string> configProperties)
        {
            try
            {
                logger.Debug($"Beginning Configure [{inf.InterfacePnP}]");
                var pnp = inf.InterfacePnP as TTGeoHawkPnPInterface;
                var ttGeo = monitorData as TT.TTGeoHawk;
                var messages = TTGeoHawkConfigurationInterpreter.Instance.GetProtobufsForData(ttGeo).ToList();

                // CreateDirectory also returns a folder that already exists, so a drive without
                // MODES can be configured.
                var modesPath = Directory.CreateDirectory(Path.Combine(pnp.DataDrive, MODES_SUBDIRECTORY)).FullName;
                // Old mode files go first, so modes no longer generated are not read back by
                // ReadConfigure.
                foreach (var oldMode in Directory.GetFiles(modesPath, "*" + MODE_FILE_EXTENSION))
                {
                    File.Delete(oldMode);
                }
                foreach (var message in messages)
                {
                    var modeName = message.device.greylock[0].server.mode[0].name;
                    logger.Debug($"Writing mode {modeName} [{inf.InterfacePnP}]");
                    // The file is named after the mode. Two messages with the same mode name leave
                    // only the later one.
                    File.WriteAllBytes(Path.Combine(modesPath, modeName + MODE_FILE_EXTENSION), ProtobufUtil.SerializeToBytes(message));
                }
                // other.xml is overwritten on every configure.
                File.WriteAllBytes(Path.Combine(modesPath, OTHER_DATA_FILE), TTGeoHawkOtherData.Generate(ttGeo).Serialize());

                logger.Debug($"Completed Configure [{inf.InterfacePnP}]");
                return TemptaleInterface.Status.Success;
            }
            catch (IOException ioe)
            {
                logger.Error($"TTGeo Hawk Configure Error [{inf.InterfacePnP}]", ioe);
                return TemptaleInterface.Status.DriveAccessError;
            }
            catch (Exception ex)
            {
                logger.Error($"TTGeo Hawk Configure Error [{inf.InterfacePnP}]", ex);
                return TemptaleInterface.Status.UnknownInterfaceError;
            }
        }

        /// <summary>
        /// Reads the mode files through the radio profile, then applies other.xml, then sets the
        /// serial number from the modes. A missing MODES folder raises DirectoryNotFoundException,
        /// an IOException, so the result is DriveAccessError.
        /// </summary>
        public TemptaleInterface.Status ReadConfigure(TemptaleInterface inf, AbstractTemptale monitorData)
        {
            try
            {
                logger.Debug($"Beginning ReadConfigure [{inf.InterfacePnP}]");
                var pnp = inf.InterfacePnP as TTGeoHawkPnPInterface;
                var ttGeo = monitorData as TT.TTGeoHawk;
                var modesPath = Path.Combine(pnp.DataDrive, MODES_SUBDIRECTORY);

                var modes = ReadModes(modesPath);
                TTGeoHawkConfigurationInterpreter.Instance.ReadDataFromProtobufs(ttGeo, modes, ttGeo.RadioProfile);
                // A missing other.xml raises FileNotFoundException and gives FileNotFound.
                using (var s = File.OpenRead(Path.Combine(modesPath, OTHER_DATA_FILE)))
                {
                    TTGeoHawkOtherData.Deserialize(s).ApplyValues(ttGeo);
                }
                ttGeo.SerialNumber = GetSerialNumber(modes.Values);

                logger.Debug($"Completed ReadConfigure [{inf.InterfacePnP}]");
                return TemptaleInterface.Status.Success;
            }
            catch (FileNotFoundException fnfe)
            {
                // FileNotFoundException derives from IOException, so this catch must stay ahead of
                // the IOException one.
                logger.Error($"TTGeo Hawk Read Configure Error [{inf.InterfacePnP}]", fnfe);
                return TemptaleInterface.Status.FileNotFound;
            }
            catch (IOException ioe)
            {
                logger.Error($"TTGeo Hawk Read Configure Error [{inf.InterfacePnP}]", ioe);
                return TemptaleInterface.Status.DriveAccessError;
            }
            catch (Exception ex)
            {
                logger.Error($"TTGeo Hawk Read Configure Error [{inf.InterfacePnP}]", ex);
                return TemptaleInterface.Status.UnknownInterfaceError;
            }
        }

        /// <summary>
        /// The serial number that the configuration on the logger's data drive holds.
        /// </summary>
        public static string GetSerialNumberFromDevice(TTGeoHawkPnPInterface pnp)
        {
            return GetSerialNumber(ReadModes(Path.Combine(pnp.DataDrive, MODES_SUBDIRECTORY)).Values);
        }

        /// <summary>
        /// The serial number that the configurations of the mode messages hold, the last one that names it.
        /// </summary>
        private static string GetSerialNumber(IEnumerable<ProtobufMessage> modes)
        {
            // Each compiled part is deserialized. A later part that specifies a serial number
            // replaces an earlier one. With none, the result is TT_SERIAL_NUMBER of a new
            // GreylockConfiguration.
            var configuration = new GreylockConfiguration();
            foreach (var message in modes)
            {
                foreach (var compiled in message.device.greylock[0].server.mode[0].config.configuration)
                {
                    var part = (GreylockConfiguration)ProtobufUtil.DeserializeFromBytes(typeof(GreylockConfiguration), compiled);
                    if (part.TT_SERIAL_NUMBERSpecified)
                    {
                        configuration.TT_SERIAL_NUMBER = part.TT_SERIAL_NUMBER;
                    }
                }
            }
            return configuration.TT_SERIAL_NUMBER;
        }

        /// <summary>
        /// The mode messages of a MODES folder, by mode name.
        /// </summary>
        private static Dictionary<string, ProtobufMessage> ReadModes(string modesPath)
        {
            // Keyed by file name without extension. An empty folder gives an empty dictionary.
            return Directory.GetFiles(modesPath, "*" + MODE_FILE_EXTENSION).ToDictionary(
                Path.GetFileNameWithoutExtension,
                f => (ProtobufMessage)ProtobufUtil.DeserializeFromBytes(typeof(ProtobufMessage), File.ReadAllBytes(f)));
        }
    }
}
