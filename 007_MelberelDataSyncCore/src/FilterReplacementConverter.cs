/*
 * Reads a JSON object into an InOperatorFilterReplacement, the only concrete IFilterReplacement it
 * builds, picking out the ColumnName, Pattern and Separator properties. The instance is created on
 * the first recognized property, so {} or an object with no known names yields null. Writing
 * serializes the value as it is.
 */
using System;
using Newtonsoft.Json;

namespace Melberel.DataSync.Core
{
    public class FilterReplacementConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Matches the interface and any type that implements it, so it can also serve when
            // registered on a serializer.
            return typeof(IFilterReplacement).IsAssignableFrom(objectType);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A null token or any value that is not an object yields null.
            if (reader.TokenType != JsonToken.StartObject)
            {
                return null;
            }

            // Moves from StartObject to the first property name, or to EndObject for {}.
            reader.Read();

            IFilterReplacement replacement = null;

            do
            {
                // Returns at the first EndObject token the loop sees.
                if (reader.TokenType == JsonToken.EndObject)
                    return replacement;

                // ReadAsString moves the reader onto the value, so the checks that follow see a
                // string token and do not match until the loop reads again.
                if (reader.TokenType == JsonToken.PropertyName && reader.Value.ToString() == "ColumnName" )
                {
                    if (replacement == null)
                    {
                        replacement = new InOperatorFilterReplacement();
                    }

                    (replacement as InOperatorFilterReplacement).ColumnName = reader.ReadAsString();
                }

                if (reader.TokenType == JsonToken.PropertyName && reader.Value.ToString() == "Pattern")
                {
                    if (replacement == null)
                    {
                        replacement = new InOperatorFilterReplacement();
                    }

                    (replacement as InOperatorFilterReplacement).Pattern = reader.ReadAsString();
                }

                if (reader.TokenType == JsonToken.PropertyName && reader.Value.ToString() == "Separator")
                {
                    if (replacement == null)
                    {
                        replacement = new InOperatorFilterReplacement();
                    }

                    (replacement as InOperatorFilterReplacement).Separator = reader.ReadAsString();
                }
            }
            while (reader.Read());

            // Reached only when the input ends before the object closes.
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }
}
