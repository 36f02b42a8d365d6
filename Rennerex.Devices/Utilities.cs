/*
 * Static helpers for device data. They pack and unpack 12-bit signed setpoints stored in tenths of
 * a degree, convert between DateTime and seconds since the 1970 epoch, and cut NUL-padded byte
 * fields into strings. Other helpers map enums and encodings, convert temperature units and write
 * little-endian integers into byte arrays. The XML helpers read child values with the given
 * culture and then with a copy that uses day-first dates. Callers get default(T) or an exception
 * that names the node, depending on the helper.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Linq;
using System.Globalization;
using Rennerex.Devices.Properties;
using Convert = System.Convert;

namespace Rennerex.Devices
{
    public static class Utilities
    {
        #region Class Members

        /// <summary>
        /// Method to convert two bytes of temperature setpoint data to a float
        /// </summary>
        /// <param name="high">High byte of setpoint data (bits 8-11 used)</param>
        /// <param name="low">Low byte of setpoint data</param>
        /// <returns>Setpoint in the form of a float</returns>
        public static float BytesToSetpoint(byte high, byte low)
        {
            // Only the low nybble of high holds setpoint bits; its upper four bits are masked off
            // here.
            ushort tmp = (ushort)(high & 0x0F);
            tmp <<= 8;
            tmp |= low;

            bool isNeg = false;
            // Example: high 0x0F, low 0xF6 gives 0xFFF6 & 0x0FFF = 0x0FF6, and bit 11 is set.
            // ~0x0FF6 + 1 = 0xF00A, masked to 0x00A = 10, which returns -1.0. The decodable range
            // is -204.8 to 204.7.
            if ((tmp & 0x800) != 0)   // The 12-bit value is negative, two's-complement and convert it here
            {
                tmp = (ushort)(~tmp + 1);   // Two's complement
                tmp &= 0x0FFF;              // Strip off the high nybble of the ushort to isolate the 12-bit number
                isNeg = true;
            }

            float ret = (float)tmp;
            ret /= 10.0f;

            if (isNeg)
                ret *= -1;

            return ret;
        }

        /// <summary>
        /// Method to convert a float to two bytes of temperature setpoint data
        /// </summary>
        /// <param name="setpoint">Temperature setpoint in float form</param>
        /// <param name="high">High byte (bits 8-11 used) to store setpoint</param>
        /// <param name="low">Low byte to set setpoint</param>
        /// <param name="preserveHighNybble">Preserve high nybble of high byte passed in</param>
        public static void SetpointToBytes(float setpoint, ref byte high, out byte low, bool preserveHighNybble = true)
        {
            // Convert.ToInt16 rounds to the nearest tenth, with midpoints going to even, and
            // throws OverflowException outside the short range. Only values from -204.8 to 204.7
            // decode back correctly through BytesToSetpoint.
            short tmp = Convert.ToInt16(setpoint * 10);
            low = (byte)(tmp & 0x00FF);

            // Example with -1.0: tmp = -10 = 0xFFF6 and low = 0xF6. When preserving, high becomes
            // its own upper nybble OR 0x0F; otherwise high becomes 0xFF.
            if (preserveHighNybble)
                high = (byte)((high & 0xF0) | (((tmp & 0x0F00) >> 8) & 0x0F));
            else
                high = (byte)((tmp & 0xFF00) >> 8);
        }

        /// <summary>
        /// Convert time seconds value to a DateTime
        /// </summary>
        /// <param name="seconds">seconds</param>
        /// <returns>DataTime structure</returns>
        public static DateTime SecondsToDateTime(uint seconds)
        {
            // The result has Kind Unspecified. For example, 86400 gives one day after the epoch.
            DateTime dtTime = new DateTime(1970, 1, 1);
            return dtTime.AddSeconds(seconds);
        }

        /// <summary>
        /// Converts a DateTime to seconds since 1/1/70
        /// </summary>
        /// <param name="dt">DateTime structure</param>
        /// <returns>Seconds</returns>
        public static uint DateTimeToSeconds(DateTime dt)
        {
            // Subtract ignores Kind, and the cast drops fractional seconds. The input must be at
            // or after the epoch and within uint range for the result to mean anything.
            TimeSpan ts = dt.Subtract(new DateTime(1970, 1, 1));
            return (uint)(ts.TotalSeconds);
        }

        /// <summary>
        /// Converts the current UTC time to seconds since 1/1/70.
        /// </summary>
        /// <returns>Seconds</returns>
        public static uint CurrentUtcToSeconds()
        {
            DateTime dt = DateTime.UtcNow;
            return Utilities.DateTimeToSeconds(dt);
        }

        public static string BytesToString(byte[] bytes, int start, int count, Encoding enc)
        {
            // The string is cut at the first NUL, so a zero-padded fixed-width field such as
            // "AB\0\0" becomes "AB".
            string str = enc.GetString(bytes, start, count);

            int nullChar = str.IndexOf('\0');
            if (nullChar >= 0)
                str = str.Substring(0, nullChar);

            return str;
        }

        public static Encoding UserInfoEncodingToEncoding(UserInfoEncoding uiEnc)
        {
            Encoding enc = null;

            // Any enum value not listed here returns null. UnicodeEncoding is UTF-16
            // little-endian.
            switch (uiEnc)
            {
                case UserInfoEncoding.ASCII:
                    enc = new ASCIIEncoding();
                    break;

                case UserInfoEncoding.Unicode:
                    enc = new UnicodeEncoding();
                    break;

                case UserInfoEncoding.UTF8:
                    enc = new UTF8Encoding();
                    break;
            }

            return enc;
        }

        public static object FindEnum(Type enumType, string search)
        {
            // Search can be a decimal number or a string
            object enumValue;
            try
            {
                // Enum.Parse accepts case-sensitive names, comma-separated flag names or numeric
                // strings; numeric strings are accepted even when no member is defined for them. A
                // null or unmatched string raises an ArgumentException or subclass, which becomes
                // null. A number outside the underlying type's range throws OverflowException,
                // which is not caught.
                enumValue = Enum.Parse(enumType, search);
                return enumValue;
            }
            catch (ArgumentException)
            {
            }

            return null;
        }

        public static float CelsiusToFahrenheit(float celsius)
        {
            // For example, 100 °C gives 212 °F.
            return (float)((celsius * 1.8) + 32);
        }

        public static float FahrenheitToCelsius(float fahrenheit)
        {
            // For example, 212 °F gives 100 °C.
            return ((fahrenheit - 32) * 5) / 9;
        }

        public static void AssignBytes(byte[] arr, int nStartIndex, ulong n, uint nCount)
        {
            // Writes the low nCount bytes of n in little-endian order, so n = 0x1234 with nCount 2
            // stores 0x34 and then 0x12. A count above 8 writes zeros, and running past the array
            // throws.
            while (nCount > 0)
            {
                arr[nStartIndex] = Convert.ToByte(n & 0x00000000000000FF);
                n >>= 8;
                ++nStartIndex;
                --nCount;
            }
        }

        #region TTX/TTV XML Parsing Routines

        public static T ExtractValueOrDefault<T>(this XElement element, string sNodeName, CultureInfo xmlCulture, Func<string, CultureInfo, T> converter)
        {
            T retVal = default(T);

            List<CultureInfo> cultures = new List<CultureInfo>();
            cultures.Add(xmlCulture);
            // The second culture is a writable clone of xmlCulture with a day-first short date
            // pattern and a 24-hour long time pattern, tried only when the first culture throws
            // FormatException.
            DateTimeFormatInfo newDateTimeFormatInfo = (System.Globalization.DateTimeFormatInfo)xmlCulture.DateTimeFormat.Clone();
            newDateTimeFormatInfo.ShortDatePattern = "dd/MM/yy";
            newDateTimeFormatInfo.LongTimePattern = "HH:mm:ss";
            CultureInfo icNew = (System.Globalization.CultureInfo)xmlCulture.Clone();
            icNew.DateTimeFormat = newDateTimeFormatInfo;
            cultures.Add(icNew);

            // A missing element returns default(T) without calling the converter. If both cultures
            // throw FormatException, default(T) is also returned. Any other exception, such as
            // OverflowException, propagates.
            foreach (CultureInfo culture in cultures)
            {
                try
                {
                    XElement elem = element.Element(sNodeName);
                    if (elem != null)
                    {
                        retVal = converter.Invoke(elem.Value, culture);
                        break;
                    }
                }
                catch (FormatException)
                {

                }
            }
            return retVal;
        }

        public static T ExtractValueOrDefaultFromMultiple<T>(XElement element, string[] nodeName, CultureInfo xmlCulture, Func<string, CultureInfo, T> converter)
        {
            T retVal = default(T);
            foreach (string sNodeName in nodeName)
            {
                retVal = ExtractValueOrDefault<T>(element, sNodeName, xmlCulture, converter);
                // Any value equal to default(T) counts as absent, so a real 0 or false in the
                // first node moves on to the next name. With int nodes "0" and then "5", the
                // result is 5.
                if (!EqualityComparer<T>.Default.Equals(retVal, default(T)))
                    break;
            }
            return retVal;
        }

        public static object FindEnumFromXml(XElement element, string sNodeName, CultureInfo xmlCulture, Type enumType)
        {
            uint number = ExtractValueOrDefault<uint>(element, sNodeName, xmlCulture, Convert.ToUInt32);
            // Only the low 8 bits are kept, so 256 becomes 0. The error message still shows the
            // original number, and a missing node yields 0.
            object enumValue = Enum.ToObject(enumType, (byte)number);
            if (Enum.IsDefined(enumType, enumValue))
                return enumValue;

            throw new DevicesXmlException(string.Format(Resources.XmlUnsupportedException, sNodeName, number));
        }

        [Serializable]
        internal class DevicesXmlException : Exception
        {
            public DevicesXmlException(string sMessage)
                : base(sMessage) { }
        }

        public static bool IsCelsiusInXml(string str, string sDescription)
        {
            // Matching is exact and case-sensitive. "Percent" is treated as not Celsius, and any
            // other string throws with sDescription and the value in the message.
            switch (str)
            {
                case "C":
                case "Celsius":
                    return true;

                case "F":
                case "Fahrenheit":
                case "Percent":
                    return false;

                default:
                    throw new DevicesXmlException(string.Format(Resources.XmlUnsupportedException, sDescription, str));
            }
        }
        #endregion
        #region TTType to SensorID Converter

        public static SensorTypeID GetSensorTypeID(string ttxMonitorType)
        {
            SensorTypeID sensorTypeId = SensorTypeID.AMBIENT;
            // Matching is case-sensitive, and any unrecognized string maps to AMBIENT.
            switch (ttxMonitorType)
            {
                case "AMBIENTSENSOR":
                case "PROBEAMBIENT":
                    sensorTypeId = SensorTypeID.AMBIENT;
                    break;

                case "HUMIDITYSENSOR":
                    sensorTypeId = SensorTypeID.HUMIDITY;
                    break;
                
                case "DRYICESENSOR":
                case "DRYICEPROBE":
                    sensorTypeId = SensorTypeID.DRYICE;
                    break;

                default:
                    sensorTypeId = SensorTypeID.AMBIENT;
                    break;
            }
            return sensorTypeId;
        }
        #endregion
        #endregion
    }
}
