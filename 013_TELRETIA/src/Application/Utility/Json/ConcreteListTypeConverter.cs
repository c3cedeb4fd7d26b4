using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace TELRETIA.Application.Utility.Json
{
    /// <summary>
    /// Reads a list declared of the interface <typeparamref name="TInterface"/> as a list of the concrete
    /// model <typeparamref name="TConcrete"/>.
    /// </summary>
    public class ConcreteListTypeConverter<TConcrete, TInterface> : JsonConverter where TConcrete : TInterface
    {
        public override bool CanConvert(Type objectType) => true;

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return serializer.Deserialize<List<TConcrete>>(reader)?.Cast<TInterface>().ToList();
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            serializer.Serialize(writer, value);
        }
    }
}
