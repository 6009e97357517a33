// Stands in for the framework's JSON data object (GEst.Basetypes.DataObject): a JSON object read with the
// framework's JSON reader (JavaScriptSerializer); a top-level array is kept as the list "Objects".
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;

namespace GEst.Basetypes
{
    public partial class DataObject
    {
        private readonly IDictionary<string, object> values;

        public DataObject(IDictionary<string, object> values)
        {
            this.values = values;
        }

        public static DataObject GetFromJson(string json)
        {
            object value = new JavaScriptSerializer() { MaxJsonLength = int.MaxValue }.DeserializeObject(json);
            var dictionary = value as IDictionary<string, object>;
            if (dictionary == null)
                dictionary = new Dictionary<string, object> { { "Objects", value } };
            return new DataObject(dictionary);
        }

        private object Get(string name)
        {
            object value;
            return values.TryGetValue(name, out value) ? value : null;
        }

        public string GetString(string name) { return Get(name)?.ToString(); }

        public int GetInt(string name) { return Convert.ToInt32(Get(name)); }

        public List<DataObject> GetList(string name)
        {
            var list = Get(name) as IEnumerable;
            return list == null ? new List<DataObject>() : list.OfType<IDictionary<string, object>>().Select(d => new DataObject(d)).ToList();
        }
    }
}
