// Stands in for the framework's RaldaVia.Common.ProcessOutput, the member IES.Server's handlers use: a
// result kept under any key (an object's ID), beside those kept by process and by name.
namespace RaldaVia.Common
{
    public partial class ProcessOutput
    {
        public object this[object key]
        {
            get { object value; return values.TryGetValue(key, out value) ? value : null; }
            set { values[key] = value; }
        }
    }
}
