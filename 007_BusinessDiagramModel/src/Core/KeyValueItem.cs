/*
 * Key/value pair with the JSON names "key" and "value". Converter stores dictionaries as JSON
 * arrays of these pairs.
 */
using Newtonsoft.Json;

namespace BusinessDiagramModel.Core
{
    internal class KeyValueItem<TKey, TValue>
    {
        [JsonProperty("key")]
        public TKey Key { get; set; }

        [JsonProperty("value")]
        public TValue Value { get; set; }


        public KeyValueItem()
        {
        }


        public KeyValueItem(TKey key, TValue value)
        {
            Key = key;

            Value = value;
        }
    }
}
