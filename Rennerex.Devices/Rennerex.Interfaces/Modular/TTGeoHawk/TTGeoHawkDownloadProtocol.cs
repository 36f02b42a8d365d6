/*
 * Downloads TTGeoHawk recordings by joining the raw files in the SENSORS/TEMP folder of the data
 * drive into one buffer and passing it to the device object's DownloadAll. Reading stops once
 * enough bytes are collected for the expected number of points. Exceptions are turned into status
 * codes instead of escaping.
 */
using System;
using System.IO;
using System.Linq;
using Rennerex.Devices;
using Rennerex.Interfaces.PnP;
using TT = Rennerex.Devices;

namespace Rennerex.Interfaces.Modular.TTGeoHawk
{
    internal class TTGeoHawkDownloadProtocol : TTGeoHawkProtocol, IDownloadProtocol
    {
        private static DnILogger logger = DnILogger.GetCurrentClassLogger();
        private static readonly string DATA_SUBDIRECTORY = Path.Combine("SENSORS", "TEMP");

        public TemptaleInterface.Status Download(TemptaleInterface inf, AbstractTemptale monitorData)
        {
            try
            {
                logger.Debug($"Beginning Download [{inf.InterfacePnP}]");
                var pnp = inf.InterfacePnP as TTGeoHawkPnPInterface;
                var ttGeo = monitorData as TT.TTGeoHawk;
                // When the temptale reports no data points, no file is opened and Success is
                // returned.
                var numberOfPoints = monitorData.NumberOfDataPoints;
                if (numberOfPoints > 0)
                {
                    var tempFiles = Directory.GetFiles(Path.Combine(pnp.DataDrive, DATA_SUBDIRECTORY), "*",
                        SearchOption.TopDirectoryOnly);
                    // Each point takes 6 bytes here, so 100 points need 600 bytes.
                    var total = 6*numberOfPoints;
                    using (var ms = new MemoryStream())
                    {
                        foreach (var tempFile in tempFiles)
                        {
                            // The check runs before each read, so whole files are appended and the
                            // buffer may end up longer than total.
                            if (ms.Length >= total) break;
                            logger.Debug($"Reading file {tempFile} [{inf.InterfacePnP}]");
                            var b = File.ReadAllBytes(tempFile);
                            ms.Write(b, 0, b.Length);
                        }

                        logger.Debug($"Processing data [{inf.InterfacePnP}]");
                        ttGeo.DownloadAll(ms.ToArray());
                    }
                }

                logger.Debug($"Completed Download [{inf.InterfacePnP}]");
                return TemptaleInterface.Status.Success;
            }
            catch (FileNotFoundException fnfe)
            {
                // FileNotFoundException derives from IOException, so this handler must stay ahead
                // of the IOException one to return FileNotFound.
                logger.Error($"TTGeo Hawk Download Error [{inf.InterfacePnP}]", fnfe);
                return TemptaleInterface.Status.FileNotFound;
            }
            catch (IOException fe)
            {
                logger.Error($"TTGeo Hawk Download Error [{inf.InterfacePnP}]", fe);
                return TemptaleInterface.Status.DriveAccessError;
            }
            catch (Exception ex)
            {
                logger.Error($"TTGeo Hawk Download Error [{inf.InterfacePnP}]", ex);
                return TemptaleInterface.Status.UnknownInterfaceError;
            }
        }
    }
}
