/*
 * Round-trips a TT4 image through the TTX/TTV writer and reader. XmlProcessor writes the device
 * into a fresh temp folder, and TtxTtvParser reads the .ttx back. The test then compares the
 * serial, trip, interval, start time and readings with the values that built the image.
 */
using System.IO;
using System.Linq;
using Rennerex.Devices;
using Xunit;

namespace Rennerex.Tests
{
    public class TtxTtvFileTests
    {
        [Fact]
        public void TtxWrittenByXmlProcessorReadsBackThroughTtxTtvParser()
        {
            var device = new TT4();
            device.DownloadAll(DeviceImages.TT4(1234567, 42, 600, 35.6f, 41.0f, 46.5f));
            // The folder ends with a separator because the reader's path is built by appending the
            // file name straight onto it.
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(folder);

            var written = XmlProcessor.WriteTtxTtv(device, folder);
            var read = TtxTtvParser.Read(folder + "42_1234567_0.ttx");

            Assert.True(written.Item1, written.Item2);
            Assert.Equal("", read.Item2);
            AbstractTemptale back = read.Item1;
            Assert.Equal("1234567", back.SerialNumber);
            Assert.Equal(42u, back.TripNumber);
            Assert.Equal(600u, back.MeasurementInterval);
            Assert.Equal(DeviceImages.Start, back.StartTime);
            Assert.Equal(new[] { 35.6f, 41.0f, 46.5f }, ((SingleSensorTemptale)back).PrimarySensorData.GetDataPoints().Select(p => p.Data));
        }
    }
}
