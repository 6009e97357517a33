// Stands in for the framework's process (RaldaVia.Common.Process), its data values: values the server's
// handlers keep on a process by key while it runs (never sent to the client), e.g. on the head process
// so that several handlers of one run share them.
using System.Collections.Generic;

namespace RaldaVia.Common
{
    public partial class Process
    {
        [System.NonSerialized]
        private Dictionary<string, object> dataValues;

        /// <summary>The value kept under the key, null when none.</summary>
        public object GetDataValue(string key)
        {
            object value = null;
            dataValues?.TryGetValue(key, out value);
            return value;
        }

        /// <summary>Keeps the value under the key; the process itself, for building it in one expression.</summary>
        public Process SetDataValue(string key, object value)
        {
            (dataValues ??= new Dictionary<string, object>())[key] = value;
            return this;
        }
    }
}
