/*
 * Reads a JSON array of dependency values into a List<object>, choosing the element type from the
 * first usable token. Integers give ints, strings that parse as Guids give Guids, and any other
 * string stays a string. The converter is attached directly to PullOperation.ExistingDependencies,
 * and writing falls back to the serializer's normal output.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using System.Collections;
using System.Collections.Generic;

namespace Melberel.DataSync.Core
{
    public class ExistingDependenciesConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Returns false so the converter is never picked up when it is registered globally; a
            // JsonConverter attribute on the property bypasses this check.
            return false;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            // A null token or any value that is not an array yields null, not an error.
            if (reader.TokenType != JsonToken.StartArray)
            {
                return null;
            }

            // Steps past StartArray, so the loop begins on the first element, or on EndArray when
            // the array is empty.
            reader.Read();
            IEnumerable dependencies = null;

            do
            {
                if (reader.TokenType  == JsonToken.EndArray)
                {
                    if (dependencies == null)
                    {
                        dependencies = Array.Empty<object>();
                    }

                    // An empty array gives an empty list; for example, [3, 5] gives a list holding
                    // the boxed ints 3 and 5.
                    return dependencies.Cast<object>().ToList();
                }

                // on vérifie le type des depencies en premier
                if (reader.TokenType == JsonToken.Integer)
                {
                    // The first usable element fixes the list type. Every later element must be of
                    // the same kind, or the as cast yields null and the Add throws.
                    if (dependencies == null)
                    {
                        dependencies = new List<int>();
                    }

                    var value = reader.Value.ToString();

                    // Integers outside the int range, such as 3000000000, fail to parse and are
                    // dropped.
                    if (int.TryParse(value, out var result))
                    {                       
                        (dependencies as List<int>).Add(result);
                    }
                }
                else if (reader.TokenType == JsonToken.String) {
                    var value = reader.Value as string;

                    // Empty or whitespace strings are skipped and add no element.
                    if (!string.IsNullOrWhiteSpace(value))
                    {
                        if (Guid.TryParse(value, out var guid))
                        {
                            if (dependencies == null)
                            {
                                dependencies = new List<Guid>();
                            }

                            (dependencies as List<Guid>).Add(guid);
                        }
                        else
                        {
                            if (dependencies == null)
                            {
                                dependencies = new List<string>();
                            }

                            (dependencies as List<string>).Add(value);
                        }
                    }
                }
            }
            while (reader.Read());

            // Reached only when the input ends before the closing bracket.
            throw new NotSupportedException();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) 
        {
            serializer.Serialize(writer, value);
        }
    }
}
