/*
 * Converts between byte arrays and uppercase hexadecimal text, two characters per byte with the
 * high nibble first. There are two encoder and decoder pairs, which differ in their null checks
 * and in how they turn characters into digit values.
 */
using System;
using System.Text;

namespace TELRETIA.Common.Extensions.Strings
{
    public static class HexExtension
    {
        #region ToHex Extension

        public static string ToHex(this byte[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // checked makes an array too large to double throw OverflowException instead of
            // wrapping.
            char[] c = new char[checked(value.Length * 2)];
            for (int i = 0; i < value.Length; i++)
            {
                // High nibble then low nibble: 0x3C becomes "3" then "C".
                c[i * 2] = "0123456789ABCDEF"[value[i] >> 4];
                c[i * 2 + 1] = "0123456789ABCDEF"[value[i] & 0xF];
            }
            return new string(c);
        }
        public static byte[] FromHexHelper(this string value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            // Integer division drops an odd trailing character.
            byte[] b = new byte[value.Length / 2];
            for (int i = 0; i < b.Length; i++)
            {
                int hexDigit = value[i * 2];
                // Branch-free decode: for '5' (53), 57 - 53 is non-negative, the mask is 0 and the
                // value is 5; for 'A' (65), -8 >> 31 is -1, masked to -7, giving 65 - 48 - 7 = 10.
                // Addition binds tighter than <<, so the whole nibble is shifted.
                int byteValue = hexDigit - 48 + ((57 - hexDigit) >> 31 & -7) << 4;
                hexDigit = value[i * 2 + 1];
                byteValue += hexDigit - 48 + ((57 - hexDigit) >> 31 & -7);
                // Lowercase letters decode past 15, and checked throws OverflowException when the
                // combined value exceeds 255.
                b[i] = checked((byte)byteValue);
            }
            return b;
        }

        #endregion ToHex Extension

        #region ToHexStrings Extensions

        //https://stackoverflow.com/questions/8669315/complete-byte-to-hex-conversion-c-sharp-net
        public static string ToHexString(this byte[] bytes)
        {
            // A null array fails here with NullReferenceException.
            var result = new StringBuilder(bytes.Length * 2);
            const string alphabet = "0123456789ABCDEF";

            foreach (var b in bytes)
            {
                result.Append(alphabet[b >> 4]);
                result.Append(alphabet[b & 0xF]);
            }

            return result.ToString();
        }
        public static byte[] FromHexString(this string hex)
        {
            var raw = new byte[hex.Length / 2];
            // Looked up by upper-cased character minus 48, so lowercase works here: "1F" gives
            // arr[1] << 4 | arr[22] = 16 | 15 = 31.
            int[] arr = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 0, 0, 0, 0, 0, 0, 0, 10, 11, 12, 13, 14, 15 };
            for (int i = 0, j = 0; j < hex.Length; i++, j += 2)
            {
                // An odd length reads past the end at hex[j + 1] and throws
                // IndexOutOfRangeException, as do characters below '0' or beyond 'F'.
                raw[i] = (byte)((arr[Char.ToUpper(hex[j]) - 48] << 4) | arr[Char.ToUpper(hex[j + 1]) - 48]);
            }

            return raw;
        }
        #endregion ToHexString Extensions
    }
}
