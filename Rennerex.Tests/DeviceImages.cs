using System;
using Rennerex.Devices;

namespace Rennerex.Tests
{
    /// <summary>
    /// Byte images of loggers, laid out as the device classes read them.
    /// </summary>
    internal static class DeviceImages
    {
        public static readonly DateTime Start = new DateTime(2026, 3, 2, 8, 0, 0);

        /// <summary>
        /// Writes the low count bytes of value, least significant first; higher bytes are dropped.
        /// Example: 7001 is 0x1B59, so four bytes give 59 1B 00 00.
        /// </summary>
        public static void Put(byte[] image, int offset, ulong value, int count)
        {
            for (int i = 0; i < count; i++)
                image[offset + i] = (byte)(value >> (8 * i));
        }

        /// <summary>
        /// The reading of a temperature in the two-byte setpoint form of the loggers.
        /// </summary>
        public static ushort Reading(float value)
        {
            // high must be assigned before it is passed by ref.
            byte high = 0, low;
            Utilities.SetpointToBytes(value, ref high, out low, false);
            // Only the low 12 bits are kept. This lets a TTMini pack two readings into three bytes
            // and leaves the top four bits free for the point flags.
            return (ushort)(((high << 8) | low) & 0x0FFF);
        }

        private static void PutPoints(byte[] image, int data, float[] points)
        {
            for (int i = 0; i < points.Length; i++)
                Put(image, data + 2 * i, Reading(points[i]), 2);
        }

        /// <summary>
        /// A logger of each family that TemptaleInterface.GuessConnectedDevice creates from bytes, downloaded from an image
        /// with serial 7001, trip 42, 3 resets, an interval of 600 s and the points (a TT4Plus: the points of both sensors, in turn).
        /// </summary>
        public static AbstractTemptale Downloaded(string family, float[] points)
        {
            // family must name a class in Rennerex.Devices with a parameterless constructor. An
            // unknown name makes GetType return null and CreateInstance throw.
            AbstractTemptale device = (AbstractTemptale)Activator.CreateInstance(typeof(TT4).Assembly.GetType("Rennerex.Devices." + family));
            if (device is TTMini)
            {
                var page = new byte[271];
                Put(page, 6, 7001, 4);
                Put(page, 18, 42, 4);
                page[30] = 3;
                // Byte count of the packed 12-bit points, rounded up: 6 points give (72 + 7) / 8 =
                // 9.
                Put(page, 33, (ulong)(points.Length * 12 + 7) / 8, 2);
                page[35] = (byte)AbstractTemptale.State.STOPPED;
                Put(page, 38, 600, 2);
                Put(page, 42, Utilities.DateTimeToSeconds(Start), 4);
                device.SetConfiguration(page);
                var data = new byte[(points.Length * 12 + 7) / 8];
                for (int i = 0; i < points.Length; i++)
                {
                    // Each pair of points shares three bytes. An even point takes byte at and the
                    // low nibble of at + 1; an odd point takes the high nibble of at + 1 and byte
                    // at + 2.
                    int raw = Reading(points[i]), at = i / 2 * 3;
                    // Byte at + 1 is shared by both points of a pair, so it is ORed, not assigned.
                    if (i % 2 == 0) { data[at] = (byte)raw; data[at + 1] |= (byte)(raw >> 8); }
                    else { data[at + 1] |= (byte)(raw << 4); data[at + 2] = (byte)(raw >> 4); }
                }
                device.DownloadAll(data);
            }
            else if (device is AbstractMultiAlarm)
            {
                device.DownloadAll(new MultiAlarm((AbstractMultiAlarm)device, 7001, 42, 600, 3, AbstractTemptale.State.STOPPED, points).Bytes);
            }
            else
            {
                byte[] image = TT4(7001, 42, 600, points);
                // The resets sit at offset 8 of the rennerex pages, which TT4 does not write.
                Put(image, 32 + 8, 3, 2);
                device.DownloadAll(image);
            }
            return device;
        }

        /// <summary>
        /// A TT4: 32 status bytes, 2 rennerex config pages, 3 user config pages, 3 user info pages, then the points.
        /// </summary>
        public static byte[] TT4(uint serial, uint trip, uint interval, params float[] points)
        {
            // Pages are 32 bytes. The points follow 8 config pages: 32 + 8 * 32 = 288.
            const int rennerex0 = 32, user0 = 96, user2 = 160, data = 288;
            var image = new byte[data + 2 * points.Length];
            Put(image, rennerex0 + 4, serial, 4);
            Put(image, rennerex0 + 16, (ulong)points.Length, 2);
            Put(image, rennerex0 + 31, (ulong)AbstractTemptale.State.STOPPED, 1);
            Put(image, user0 + 0, interval, 3);
            Put(image, user0 + 10, trip, 4);
            Put(image, user2 + 4, Utilities.DateTimeToSeconds(Start), 4);
            // The end time is the start plus one interval per point: 6 points of 600 s end 3600 s
            // later.
            Put(image, user2 + 8, Utilities.DateTimeToSeconds(Start.AddSeconds(interval * points.Length)), 4);
            PutPoints(image, data, points);
            return image;
        }

        /// <summary>
        /// A multi-alarm logger: 32 status bytes, 61 bytes of monitor information, (TT4MAEx, TTUltra, VaxAlertMA: 32 bytes of
        /// multi-alarm status), the config pages (rennerex 2, user 3, user info 4 or 8 (TTUltra), alarm 3, password 1,
        /// programmer 1, certificate 10; TTGeo: 3 geo pages), then the points. TT4MAEx.DownloadAll passes over the 10 pages
        /// that follow the first 24 config pages and reads the rest and the 50 label pages after them; VaxAlertMA passes over
        /// 6 pages, reads its 4 alarm event pages, and passes over 50 pages before the points.
        /// </summary>
        public sealed class MultiAlarm
        {
            public readonly byte[] Bytes;
            private readonly int pages;

            private readonly int alarms;
            private readonly int data;

            public MultiAlarm(AbstractMultiAlarm device, uint serial, uint trip, uint interval, ushort resets, AbstractTemptale.State state, params float[] points)
            {
                bool ex = device is TT4MAEx || device is VaxAlertMA;
                int userInfoPages = device is TTUltra ? 8 : 4;
                // The 32 status bytes plus 61 of monitor information give 93; the multi-alarm
                // status raises it to 125.
                pages = ex ? 125 : 93;
                alarms = pages + 32 * (5 + userInfoPages);
                // 861 = 93 + 24 * 32. TTGeo adds 3 geo pages, giving 957. The others add 60 more
                // pages: 125 + 84 * 32 = 2813, and TTUltra's 4 extra user info pages give 2941.
                data = device is TTUltra ? 2941 : ex ? 2813 : device is TTGeo ? 957 : 861;
                Bytes = new byte[data + 2 * points.Length];
                Put(Bytes, pages + 0, ex ? 6UL : 5UL, 2); // product id
                Put(Bytes, pages + 4, serial, 4);
                Put(Bytes, pages + 8, resets, 2);
                Put(Bytes, pages + 16, (ulong)points.Length, 2);
                Put(Bytes, pages + 31, (ulong)state, 1);
                Put(Bytes, pages + 64 + 0, interval, 3);
                Put(Bytes, pages + 64 + 10, trip, 4);
                Put(Bytes, pages + 128 + 4, Utilities.DateTimeToSeconds(Start), 4);
                Put(Bytes, pages + 128 + 8, Utilities.DateTimeToSeconds(Start.AddSeconds(interval * points.Length)), 4);
                PutPoints(Bytes, data, points);
            }

            /// <summary>
            /// Enables alarm <paramref name="id"/> (0-based) with its type (1-15) and setpoints.
            /// </summary>
            public MultiAlarm Alarm(int id, int type, float hi, float lo, uint threshold)
            {
                // There are two alarms per 32-byte page, 16 bytes each, so alarm 3 starts at
                // alarms + 48.
                int at = alarms + 32 * (id / 2) + (id % 2 == 0 ? 0 : 16);
                // Bit 0 enables the alarm and the type goes in the high nibble, so type 2 gives
                // 0x21. Types above 15 lose bits.
                Bytes[at] = (byte)(0x01 | (type << 4));
                Put(Bytes, at + 2, Reading(hi), 2);
                Put(Bytes, at + 4, Reading(lo), 2);
                Put(Bytes, at + 13, threshold, 3);
                return this;
            }

            /// <summary>
            /// Sets flags of a point (0-based): 0x8000 marked, 0x4000 disconnected.
            /// </summary>
            public MultiAlarm Flag(int point, int flags)
            {
                // Only the high byte of flags is ORed in, above the 12-bit reading: 0x8000 sets
                // 0x80.
                Bytes[data + 2 * point + 1] |= (byte)(flags >> 8);
                return this;
            }
        }
    }
}
