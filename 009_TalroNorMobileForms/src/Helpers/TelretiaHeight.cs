/*
 * Represents a height stored as one integer whose last two digits are inches and whose leading
 * digits are feet, such as 511 for 5 feet 11 inches. ToTelretiaString renders it in
 * feet-and-inches notation. The constructor derives Feet, Inches and TotalInches by parsing that
 * rendering back, and ConvertToTelretiaHeight builds the integer from centimeters.
 */
using System;
using System.Collections.Generic;

namespace TalroNor.Mobile.Forms.Helpers
{
    public class TelretiaHeight
    {
        private readonly int? _height;

        public int? Height => _height;

        private readonly int _feet;

        public int Feet => _feet;

        private readonly int _inches;

        public int Inches => _inches;

        private readonly int _totalInches;

        public int TotalInches => _totalInches;

        /// <summary>
        /// A null input leaves Height null and every count at 0. For 511 the rendering 5'11" splits
        /// into 5 and 11", the trailing quote is dropped, and the result is Feet 5, Inches 11,
        /// TotalInches 71. A height of 0 renders as "0" with no apostrophe, so Inches stays 0.
        /// </summary>
        public TelretiaHeight(int? telretiaHeight)
        {
            if (telretiaHeight.HasValue)
            {
                _height = telretiaHeight.Value;

                // The feet and inches are read back out of the display string, so any change to
                // ToTelretiaString's format changes these fields too.
                var heights = ToTelretiaString().Split('\'');
                _feet = Convert.ToInt32(heights[0].Trim());
                if (heights.Length > 1)
                {
                    _inches = Convert.ToInt32(heights[1].Remove(heights[1].Length - 1).Trim());
                }

                _totalInches = (_feet * 12) + _inches;
            }
        }

        /// <summary>
        /// For 180 cm, about 70.87 inches, removing the remainder 10.87 leaves 60, which is 5 feet.
        /// The remainder rounds to 11 and is padded to two digits, so "5" plus "11" gives 511. Zero
        /// or null returns 0.
        /// </summary>
        public static int ConvertToTelretiaHeight(double? centimeters)
        {
            if (centimeters == 0 || !centimeters.HasValue)
            {
                return 0;
            }

            var totalInches = centimeters / 2.54;
            var inches = totalInches - (totalInches % 12);
            var feet = Convert.ToInt32(inches / 12);
            var remainingInches = Convert.ToInt32(totalInches % 12).ToString("D2");
            var height = string.Format("{0}{1}", feet, remainingInches);
            return Convert.ToInt32(height);
        }

        public string ToTelretiaString()
        {
            if (!Height.HasValue)
            {
                return string.Empty;
            }

            if (Height == 0)
            {
                return "0";
            }

            var num = Height.Value.ToString();
            var height = "";

            // One digit is feet only (5 gives 5'00"), and two digits are one feet digit and one
            // inch digit (59 gives 5'09"). From three digits on, the last two are inches, shown as
            // 12 when above 12 (515 gives 5'12").
            if (num.Length == 1)
            {
                height = num + "'00\"";
            }

            if (num.Length == 2)
            {
                height = num[0].ToString() + "'0" + num[1].ToString() + "\"";
            }

            if (num.Length >= 3)
            {
                int inches = Convert.ToInt32(num.Substring(num.Length - 2, 2));
                if (inches > 12)
                {
                    height = num.Substring(0, num.Length - 2) + "'12\"";
                }
                else
                {
                    height = num.Substring(0, num.Length - 2) + "'" + num.Substring(num.Length - 2, 2) + "\"";
                }
            }

            return height;
        }
    }
}
