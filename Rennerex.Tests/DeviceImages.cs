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
            byte high = 0, low;
            Utilities.SetpointToBytes(value, ref high, out low, false);
            return (ushort)(((high << 8) | low) & 0x0FFF);
        }

        private static void PutPoints(byte[] image, int data, float[] points)
        {
            for (int i = 0; i < points.Length; i++)
                Put(image, data + 2 * i, Reading(points[i]), 2);
        }

        /// <summary>
        /// A TT4: 32 status bytes, 2 rennerex config pages, 3 user config pages, 3 user info pages, then the points.
        /// </summary>
        public static byte[] TT4(uint serial, uint trip, uint interval, params float[] points)
        {
            const int rennerex0 = 32, user0 = 96, user2 = 160, data = 288;
            var image = new byte[data + 2 * points.Length];
            Put(image, rennerex0 + 4, serial, 4);
            Put(image, rennerex0 + 16, (ulong)points.Length, 2);
            Put(image, rennerex0 + 31, (ulong)AbstractTemptale.State.STOPPED, 1);
            Put(image, user0 + 0, interval, 3);
            Put(image, user0 + 10, trip, 4);
            Put(image, user2 + 4, Utilities.DateTimeToSeconds(Start), 4);
            Put(image, user2 + 8, Utilities.DateTimeToSeconds(Start.AddSeconds(interval * points.Length)), 4);
            PutPoints(image, data, points);
            return image;
        }

        /// <summary>
        /// A multi-alarm logger (TT4MA, TT4MAEx, TTUltra): 32 status bytes, 61 bytes of monitor information, (Ex: 32 bytes of
        /// multi-alarm status), the config pages (rennerex 2, user 3, user info 4 or 8 (TTUltra), alarm 3, password 1,
        /// programmer 1, certificate 10), then the points. TT4MAEx.DownloadAll passes over the 10 pages that follow the
        /// first 24 config pages, and reads the rest of the config pages and the 50 label pages after them.
        /// </summary>
        public sealed class MultiAlarm
        {
            public readonly byte[] Bytes;
            private readonly int pages;

            private readonly int alarms;

            public MultiAlarm(AbstractMultiAlarm device, uint serial, uint trip, uint interval, ushort resets, AbstractTemptale.State state, params float[] points)
            {
                bool ex = device is TT4MAEx;
                int userInfoPages = device is TTUltra ? 8 : 4;
                pages = ex ? 125 : 93;
                alarms = pages + 32 * (5 + userInfoPages);
                int data = ex ? 893 + 320 + 32 * (userInfoPages - 4) + 50 * 32 : pages + 24 * 32;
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
                int at = alarms + 32 * (id / 2) + (id % 2 == 0 ? 0 : 16);
                Bytes[at] = (byte)(0x01 | (type << 4));
                Put(Bytes, at + 2, Reading(hi), 2);
                Put(Bytes, at + 4, Reading(lo), 2);
                Put(Bytes, at + 13, threshold, 3);
                return this;
            }

            /// <summary>
            /// Sets a byte of a user config page.
            /// </summary>
            public MultiAlarm User(int page, int offset, byte value)
            {
                Bytes[pages + 64 + 32 * page + offset] = value;
                return this;
            }
        }
    }
}
