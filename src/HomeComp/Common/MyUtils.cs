using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace HomeComp.Common
{
    /// <summary>
    /// Helpers for converting between hex text and raw bytes, two characters per byte.
    /// </summary>
    public class MyUtils
    {
        
        /// <summary>
        /// Converts the ascii hex value to bytes
        /// </summary>
        /// <param name="asciiHexVal">The ascii hex val.</param>
        /// <returns></returns>
        public static byte[] AsciiHexToBytes(string asciiHexVal)
        {
            //split into two character blocks
            var bytes = new List<byte>();
            // Stops before a lone trailing character, so an odd length drops it: "0A1" gives
            // {0x0A}. Non-hex characters throw FormatException.
            for (int i = 0; i <= asciiHexVal.Length - 2; i += 2)
            {
                //convert the two bytes as they're hex encoded to the int value
                bytes.Add((byte)(
                //parse the hex string into an int
                int.Parse(
                //select the next two chars
                asciiHexVal.Substring(i, 2),
                //parse them as a hex digit
                System.Globalization.NumberStyles.AllowHexSpecifier)));
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// Bytes to ascii hex.
        /// </summary>
        /// <param name="bytes">The bytes.</param>
        /// <returns></returns>
        public static string BytesToAsciiHex(byte[] bytes)
        {
            // Output is always uppercase, e.g. {10, 255} gives "0AFF"; an empty array gives an
            // empty string.
            var sb = new StringBuilder();
            foreach (var b in bytes)
            {
                //convert each byte to it's two hex encoded chars
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
    }
}
