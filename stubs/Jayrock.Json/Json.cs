// Stand-in for the Jayrock JSON library (Jayrock.Json), which no package registry serves: only the
// members the pages call, JsonObject.Accumulate, JsonArray.Add and ToString as JSON text.
// The serialising is handed to Newtonsoft.Json.
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Jayrock.Json
{
    public class JsonObject : Dictionary<string, object>
    {
        /// <summary>Adds the member; a second value under the same name turns it into an array.</summary>
        public void Accumulate(string name, object value)
        {
            object current;
            if (!TryGetValue(name, out current))
            {
                this[name] = value;
                return;
            }
            JsonArray array = current as JsonArray;
            if (array == null)
            {
                array = new JsonArray();
                array.Add(current);
                this[name] = array;
            }
            array.Add(value);
        }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }

    public class JsonArray : List<object>
    {
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
