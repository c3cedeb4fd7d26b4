/*
 * Gives typed access to four shared theme resources in a Xamarin.Forms ResourceDictionary. Each
 * getter indexes by a fixed key and casts the value, so a missing key or a value of another type
 * throws instead of returning a default.
 */
using System.Diagnostics.CodeAnalysis;

namespace Xamarin.Forms
{
    [ExcludeFromCodeCoverage]
    public static class ResourceDictionaryExtensions
    {
        public static Color DarkBackgroundColor(this ResourceDictionary resourceDictionary)
        {
            return (Color) resourceDictionary["DarkBackgroundColor"];
        }

        public static Color LightBackgroundColor(this ResourceDictionary resourceDictionary)
        {
            return (Color) resourceDictionary["LightBackgroundColor"];
        }

        /// <summary>
        /// Unboxing needs the stored value to be a float exactly; a boxed double under this key
        /// would throw InvalidCastException.
        /// </summary>
        public static float StandardCornerRadius(this ResourceDictionary resourceDictionary)
        {
            return (float) resourceDictionary["StandardCornerRadius"];
        }

        public static Thickness NoPadding(this ResourceDictionary resourceDictionary)
        {
            return (Thickness) resourceDictionary["NoPadding"];
        }
    }
}
