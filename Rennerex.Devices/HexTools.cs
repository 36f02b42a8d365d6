/*
 * Turns bytes into hexadecimal text by removing the dashes from BitConverter's output, and parses
 * such text back two digits at a time.
 */
using System;

namespace Rennerex.Devices
{
    /// <summary>
    /// Converts between bytes and their hexadecimal text (two upper-case digits a byte, no separators).
    /// </summary>
    public static class HexTools
    {
        public static string ByteArrayToHexString(byte[] data)
        {
            return ByteArrayToHexString(data, 0, data.Length);
        }

        public static string ByteArrayToHexString(byte[] data, int start, int count)
        {
            // BitConverter gives "0A-1F" for { 0x0A, 0x1F }; dropping the dashes leaves "0A1F".
            return BitConverter.ToString(data, start, count).Replace("-", "");
        }

        public static byte[] HexStringToByteArray(string hex)
        {
            if (hex.Length % 2 != 0)
                throw new FormatException("Hex string has an odd number of digits.");

            byte[] ret = new byte[hex.Length / 2];
            for (int i = 0; i < ret.Length; i++)
            {
                // Each pair is parsed in base 16, so "0A1F" gives 0x0A, then 0x1F.
                ret[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return ret;
        }
    }
}
