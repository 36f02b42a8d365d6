using System;

namespace Rennerex.ViewMonitorData
{
    public class GeneralUtils
    {
        public GeneralUtils() { }
        /// <summary>
        /// Converts Fahrenheit into Celsius Temperature.
        /// </summary>
        /// <param name="fVal">Calculated into Fahrenheit</param>
        /// <returns>Value Converted in to Celsius</returns>
        public static decimal TempFToC(decimal fVal)
        {
            // Works in double and then rounds to one decimal place, so 212 gives 100.0.
            return Math.Round(Convert.ToDecimal(TempFToC(Convert.ToDouble(fVal))),1);
        }

        public static double TempFToC(double fVal)
        {
            // 5.0 / 9.0 keeps the division in floating point, so it is not integer division.
            double cVal = (fVal - 32.0) * (5.0 / 9.0);
            return cVal;
        }

        /// <summary>
        /// Converts Celsius into Fahrenheit Temperature.
        /// </summary>
        /// <param name="fVal">Can be Calculated into Celsius</param>
        /// <returns>Value Converted into Fahrenheit</returns>
        public static decimal TempCToF(decimal fVal)
        {
            return Math.Round(Convert.ToDecimal(TempCToF(Convert.ToDouble(fVal))),1);
        }

        public static double TempCToF(double fVal)
        {
            double fTemp = (fVal * (9.0 / 5.0)) + 32;
            return fTemp;
        }

        public static double NonTempFToC(double fVal)
        {
            // Scales without the 32 offset, for temperature differences rather than readings. For
            // example, a change of 18 °F is a change of 10 °C.
            return fVal * (5.0 / 9.0);
        }

        public static double NonTempCToF(double fVal)
        {
            return fVal * (9.0 / 5.0);
        }

        public static double MKTToC(double kVal)
        {
            return kVal - 273.15;
        }

        public static double MKTToF(double kVal)
        {
            // 273.15 K × 9/5 − 459.67 = 32 °F.
            return (kVal * (9.0 / 5.0) - 459.67);
        }
    }
}
