// Stand-in for the IdParser package (not served): reads the AAMVA data elements of a driver's
// licence PDF417 barcode into the fields that 009's ContactDetailPageModel copies onto a contact.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace IdParser
{
    public enum Sex
    {
        NotSpecified,
        Male,
        Female
    }

    public enum HairColor
    {
        Bald,
        Black,
        Blond,
        Brown,
        Gray,
        Red,
        Sandy,
        White,
        Unknown
    }

    public enum EyeColor
    {
        Black,
        Blue,
        Brown,
        Gray,
        Green,
        Hazel,
        Maroon,
        Pink,
        Dichromatic,
        Unknown
    }

    public enum Ethnicity
    {
        AlaskanAmericanIndian,
        AsianPacificIslander,
        Black,
        Hispanic,
        NonHispanic,
        Unknown,
        White
    }

    public class Name
    {
        public string First { get; set; }
        public string Middle { get; set; }
        public string Last { get; set; }
    }

    public class Address
    {
        public string StreetLine1 { get; set; }
        public string StreetLine2 { get; set; }
        public string City { get; set; }
        public string JurisdictionCode { get; set; }
        public string PostalCode { get; set; }
        public string JurisdictionCountry { get; set; }
    }

    public class Height
    {
        public double Centimeters { get; set; }
    }

    public class Weight
    {
        public double? Kilograms { get; set; }
    }

    public class IdentificationCard
    {
        public string IdNumber { get; set; }
        public Name Name { get; set; } = new Name();
        public Address Address { get; set; } = new Address();
        public DateTime DateOfBirth { get; set; }
        public Height Height { get; set; }
        public Weight Weight { get; set; }
        public HairColor? HairColor { get; set; }
        public EyeColor? EyeColor { get; set; }
        public Sex Sex { get; set; }
        public Ethnicity? Ethnicity { get; set; }
    }

    public static class Barcode
    {
        static readonly Dictionary<string, HairColor> HairColors = new Dictionary<string, HairColor>
        {
            ["BAL"] = HairColor.Bald, ["BLK"] = HairColor.Black, ["BLN"] = HairColor.Blond, ["BRO"] = HairColor.Brown,
            ["GRY"] = HairColor.Gray, ["RED"] = HairColor.Red, ["SDY"] = HairColor.Sandy, ["WHI"] = HairColor.White,
            ["UNK"] = HairColor.Unknown
        };

        static readonly Dictionary<string, EyeColor> EyeColors = new Dictionary<string, EyeColor>
        {
            ["BLK"] = EyeColor.Black, ["BLU"] = EyeColor.Blue, ["BRO"] = EyeColor.Brown, ["GRY"] = EyeColor.Gray,
            ["GRN"] = EyeColor.Green, ["HAZ"] = EyeColor.Hazel, ["MAR"] = EyeColor.Maroon, ["PNK"] = EyeColor.Pink,
            ["DIC"] = EyeColor.Dichromatic, ["UNK"] = EyeColor.Unknown
        };

        static readonly Dictionary<string, Ethnicity> Ethnicities = new Dictionary<string, Ethnicity>
        {
            ["AI"] = Ethnicity.AlaskanAmericanIndian, ["AP"] = Ethnicity.AsianPacificIslander, ["BK"] = Ethnicity.Black,
            ["H"] = Ethnicity.Hispanic, ["O"] = Ethnicity.NonHispanic, ["U"] = Ethnicity.Unknown, ["W"] = Ethnicity.White
        };

        /// <summary>
        /// Each line of the barcode text starts with a three-letter element id followed by its value.
        /// </summary>
        public static IdentificationCard Parse(string rawPdf417Input)
        {
            var elements = new Dictionary<string, string>();
            foreach (var line in (rawPdf417Input ?? string.Empty).Split('\n', '\r', '\u001e'))
            {
                var text = line.Trim();
                // The first element may follow the file header and the subfile type ("DL" or "ID")
                // on the same line.
                var start = text.IndexOf("DAQ", StringComparison.Ordinal);
                if (start > 0 && (text.StartsWith("DL") || text.StartsWith("ID") || text.StartsWith("ANSI") || text.StartsWith("AAMVA")))
                {
                    text = text.Substring(start);
                }

                if (text.Length > 3 && text.StartsWith("D") && !elements.ContainsKey(text.Substring(0, 3)))
                {
                    elements[text.Substring(0, 3)] = text.Substring(3).Trim();
                }
            }

            var card = new IdentificationCard
            {
                IdNumber = Get(elements, "DAQ"),
                Address = new Address
                {
                    StreetLine1 = Get(elements, "DAG"),
                    StreetLine2 = Get(elements, "DAH"),
                    City = Get(elements, "DAI"),
                    JurisdictionCode = Get(elements, "DAJ"),
                    PostalCode = Get(elements, "DAK"),
                    JurisdictionCountry = Get(elements, "DCG")
                },
                Name = new Name
                {
                    First = Get(elements, "DAC") ?? Get(elements, "DCT"),
                    Middle = Get(elements, "DAD"),
                    Last = Get(elements, "DCS") ?? Get(elements, "DAB")
                },
                DateOfBirth = ParseDate(Get(elements, "DBB")),
                Height = ParseHeight(Get(elements, "DAU")),
                Weight = ParseWeight(Get(elements, "DAW"), Get(elements, "DAX")),
                Sex = ParseSex(Get(elements, "DBC"))
            };

            if (card.Name.First == null && Get(elements, "DAA") is string fullName)
            {
                // Older cards hold "LAST,FIRST,MIDDLE" in one element.
                var parts = fullName.Split(',');
                card.Name.Last = parts[0].Trim();
                card.Name.First = parts.Length > 1 ? parts[1].Trim() : null;
                card.Name.Middle = parts.Length > 2 ? parts[2].Trim() : null;
            }

            if (Get(elements, "DAZ") is string hair && HairColors.TryGetValue(hair.ToUpperInvariant(), out var hairColor))
            {
                card.HairColor = hairColor;
            }

            if (Get(elements, "DAY") is string eyes && EyeColors.TryGetValue(eyes.ToUpperInvariant(), out var eyeColor))
            {
                card.EyeColor = eyeColor;
            }

            if (Get(elements, "DCL") is string ethnicity && Ethnicities.TryGetValue(ethnicity.ToUpperInvariant(), out var value))
            {
                card.Ethnicity = value;
            }

            return card;
        }

        static string Get(Dictionary<string, string> elements, string id)
        {
            return elements.TryGetValue(id, out var value) && value.Length > 0 ? value : null;
        }

        /// <summary>
        /// US cards write MMDDCCYY, Canadian ones CCYYMMDD.
        /// </summary>
        static DateTime ParseDate(string value)
        {
            if (value != null
                && (DateTime.TryParseExact(value, "MMddyyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out var date)
                    || DateTime.TryParseExact(value, "yyyyMMdd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date)))
            {
                return date;
            }

            return default;
        }

        /// <summary>
        /// "070 IN" or "178 CM"; without a unit, three digits are feet and inches ("511").
        /// </summary>
        static Height ParseHeight(string value)
        {
            if (value == null)
            {
                return null;
            }

            var upper = value.ToUpperInvariant();
            var digits = new string(Array.FindAll(upper.ToCharArray(), char.IsDigit));
            if (!int.TryParse(digits, out var number) || number == 0)
            {
                return null;
            }

            if (upper.Contains("CM"))
            {
                return new Height { Centimeters = number };
            }

            var inches = upper.Contains("IN") ? number : (number / 100 * 12) + (number % 100);
            return new Height { Centimeters = Math.Round(inches * 2.54, 2) };
        }

        static Weight ParseWeight(string pounds, string kilograms)
        {
            if (int.TryParse(kilograms, out var kg))
            {
                return new Weight { Kilograms = kg };
            }

            if (pounds != null && int.TryParse(new string(Array.FindAll(pounds.ToCharArray(), char.IsDigit)), out var lb))
            {
                return new Weight { Kilograms = Math.Round(lb / 2.20462, 2) };
            }

            return null;
        }

        static Sex ParseSex(string value)
        {
            switch (value?.ToUpperInvariant())
            {
                case "1":
                case "M":
                    return Sex.Male;
                case "2":
                case "F":
                    return Sex.Female;
                default:
                    return Sex.NotSpecified;
            }
        }
    }
}
