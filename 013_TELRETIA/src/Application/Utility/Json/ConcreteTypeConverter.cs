using System;
using Newtonsoft.Json;

namespace TELRETIA.Application.Utility.Json
{
    /// <summary>
    /// Reads a property declared as an interface into the concrete model <typeparamref name="TConcrete"/>.
    /// </summary>
    public class ConcreteTypeConverter<TConcrete> : JsonConverter
    {
        public override bool CanConvert(Type objectType) => true;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return serializer.Deserialize<TConcrete>(reader);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }
}
