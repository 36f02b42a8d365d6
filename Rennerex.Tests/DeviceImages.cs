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
            for (int i = 0; i < points.Length; i++)
                Put(image, data + 2 * i, Reading(points[i]), 2);
            return image;
        }
    }
}
