// Stand-in for JsonFx's reader (Pathfinding.Serialization.JsonFx.JsonReader), handing on to Newtonsoft.Json.
using System;
using Newtonsoft.Json;

namespace Pathfinding.Serialization.JsonFx
{
    public class JsonReader
    {
        public static object Deserialize(string value, Type type) { return JsonConvert.DeserializeObject(value, type); }
    }
}
