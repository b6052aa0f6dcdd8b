/*
 * Formats a byte count as text with a binary unit. It divides by 1024 until the value is at most
 * 1023 and picks the unit name from the number of divisions. Counts up to 1023 print as whole
 * numbers with Byte or Bytes. Larger values are rounded to two decimals and formatted with
 * formatString in the given culture or the current one.
 */
using System;
using System.Globalization;

namespace Brarebex.EvdaDor.UI
{
    public static class FileSize
    {
        private const int KiloFactor = 1024;

        public static string Format(long byteValue, string formatString = "0.00", CultureInfo culture = null)
        {
            if (culture == null)
            {
                culture = CultureInfo.CurrentCulture;
            }

            int unitIndex = 0;
            float value = byteValue;
            // For 1536 bytes there is one division, 1536 / 1024 = 1.5 with unitIndex 1, which
            // gives 1.50 KB with the default format; negative counts skip the loop.
            while (value > 1023)
            {
                value /= KiloFactor; 
                unitIndex++;
            }

            string extension;
            switch (unitIndex)
            {
                case 0:
                    extension = "Bytes";
                    break;
                case 1:
                    extension = "KB";
                    break;
                case 2:
                    extension = "MB";
                    break;
                case 3:
                    extension = "GB";
                    break;
                case 4:
                    extension = "TB";
                    break;
                case 5:
                    extension = "PB";
                    break;
                case 6:
                    extension = "EB";
                    break;
                case 7:
                    extension = "ZB";
                    break;
                case 8:
                    extension = "YB";
                    break;
                default:
                    throw new InvalidOperationException("The size of the value to display is beyond 1023.49 YottaByte.");
            }

            if (unitIndex == 0)
            {
                // Prints byteValue rather than the float, so small counts stay exact; 0, 1 and any
                // negative count take the singular, as in 1 Byte, while 500 gives 500 Bytes.
                return string.Format(culture, "{0:0} {1}", byteValue, byteValue < 2 ? "Byte" : extension);
            }

            // The float is widened to double for Math.Round, and formatString is placed into the
            // format item, so a string such as 0.0 prints one decimal.
            return string.Format(culture, "{0:" + formatString + "} {1}", Math.Round(value, 2), extension);
        }
    }
}
