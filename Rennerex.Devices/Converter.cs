using System;

namespace Rennerex.Devices
{
    // --------------------------------
    // @Namespace      : Rennerex.Devices
    // @Class          : Converter
    // @Description    : Provides functions to convert digital values from monitors, as well as temperatures.
    // --------------------------------
    public static class Converter
    {
        // --------------------------------
        // @Function      : DigitalValueToCelsius
        // @Summary       : Converts a sensor digital value to Degree Celsius
        // @Parameters    : dv (*) => Integer containing the sensor digital value to convert to Degree Celsius
        // @Returns       : Decimal indicating the resulting temperature in Degree Celsius
        // --------------------------------
        public static Decimal DigitalValueToCelsius(Int32 dv)
        {
            // One count is 0.0625 °C and a count of 1 reads -35 °C. For example, 561 gives 560 ×
            // 0.0625 - 35 = 0 °C.
            return (dv - 1) * 0.0625M - 35.0M;
        }

        // --------------------------------
        // @Function      : DigitalValueToFahrenheit
        // @Summary       : Converts a sensor digital value to Degree Fahrenheit
        // @Parameters    : dv (*) => Integer containing the sensor digital value to convert to Degree Fahrenheit
        // @Returns       : Decimal indicating the resulting temperature in Degree Fahrenheit
        // --------------------------------
        public static Decimal DigitalValueToFahrenheit(Int32 dv)
        {
            return CelsiusToFahrenheit(DigitalValueToCelsius(dv));
        }

        public static Decimal DigitalValueToFahrenheitDegMinThd(Int32 dv, Int32 samplingRate)
        {
            // This applies the scale only, with no -35 or +32 offset: 0.0625 °C per count, times
            // 9/5, divided by samplingRate. For example, dv 80 at samplingRate 1 gives 80 × 9 ×
            // 0.0625 / 5 = 9. A samplingRate of 0 throws DivideByZeroException.
            return Convert.ToDecimal(dv * 9 * 0.0625M / (5 * samplingRate));
        }

        public static Int32 FahrenheitDegMinThdToDigitalValue(Decimal fdm, Int32 samplingRate)
        {
            // Inverse of DigitalValueToFahrenheitDegMinThd. 0.5625 is 9 × 0.0625, so 9 at
            // samplingRate 1 gives 45 / 0.5625 = 80. Math.Round rounds halves to even.
            Decimal dv = Math.Round(5 * fdm  * samplingRate / 0.5625M);
            // Clamped before the cast, because casting an out-of-range decimal to Int32 throws
            // OverflowException.
            if (dv > Int32.MaxValue)
            {
                dv = Int32.MaxValue;
            }
            else if (dv < Int32.MinValue)
            {
                dv = Int32.MinValue;
            }
            return (Int32)dv;
        }

        // --------------------------------
        // @Function      : CelsiusToFahrenheit
        // @Summary       : Converts a temperature from Celsius to Fahrenheit
        // @Parameters    : c (*) => Decimal containing the Celsius temperature to convert
        // @Returns       : Decimal indicating the temperature in Fahrenheit
        // --------------------------------
        public static Decimal CelsiusToFahrenheit(Decimal c)
        {
            return 1.8M * c + 32.0M;
        }

        // --------------------------------
        // @Function      : FahrenheitToCelsius
        // @Summary       : Converts a temperature from Fahrenheit to Celsius
        // @Parameters    : f (*) => Decimal containing the Fahrenheit temperature to convert
        // @Returns       : Decimal indicating the temperature in Celsius
        // --------------------------------
        public static Decimal FahrenheitToCelsius(Decimal f)
        {
            return (f - 32.0M) * 5.0M / 9.0M;
        }

        // --------------------------------
        // @Function      : FahrenheitToDigitalValue
        // @Summary       : Converts a temperature to digital value. 
        // @Parameters    : f (*) => Decimal containing the Fahrenheit temperature to convert
        // @Returns       : the digitla value of the temperature.
        // --------------------------------
        public static Int32 FahrenheitToDigitalValue(Decimal f)
        {
            // Goes through Celsius, so the same 0 to 1682 limit applies.
            return CelsiusToDigitalValue(FahrenheitToCelsius(f));
        }

        // --------------------------------
        // @Function      : CelsiusToDigitalValue
        // @Summary       : Converts a temperature to digital value. 
        // @Parameters    : c (*) => Decimal containing the Celsius temperature to convert
        // @Returns       : the digitla value of the temperature.
        // --------------------------------
        public static Int32 CelsiusToDigitalValue(Decimal c)
        {
            // Inverse of DigitalValueToCelsius, rounding halves to even: 0 °C gives 35 / 0.0625 +
            // 1 = 561.
            Int32 dv = (Int32)Math.Round((c + 35.0M) / 0.0625M + 1.0M);
            // Results stay within 0 to 1682. 1682 reads back as 1681 × 0.0625 - 35 = 70.0625 °C.
            if (dv > 1682)
                dv = 1682;
            else if (dv < 0)
                dv = 0;

            return dv;
        }
    }
}
